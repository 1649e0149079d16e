/*
 * Extends FieldDefinition with a uint InternalKey that FieldTable can use alongside its id.
 */
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    public class CciFieldDefinition : FieldDefinition
    {
        public uint InternalKey { get; set; }
     }
}
