/*
 * A model type definition that also keeps the metadata TypeDefinition it was read from.
 */
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.ICSharpCode.Definition {
    public class ICSharpCodeTypeDefinition : TypeDefinition {

        public System.Reflection.Metadata.TypeDefinition OriginalTypeDefinition { get; set; }
    }
}
