/*
 * Extends MethodDefinition with a uint InternalKey; MethodTable uses this key to find and store
 * the definition.
 */
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    public class CciMethodDefinition : MethodDefinition
    {
       public uint InternalKey { get; set; }
    }
}
