/*
 * Supplies ICSharpCode type definitions through ITypeFactory; each Create call returns a new,
 * unfilled object rather than a shared one.
 */
using System.Reflection.Metadata;
using TelreLix.Domain.Model;
using TelreLix.Service.AstWalker.Utility;

namespace TelreLix.Service.AstWalker.ICSharpCode.Definition {
    public class TypeFactory : ITypeFactory {
        private MetadataReader metadataReader;

        public TypeFactory(MetadataReader metadataReader) {
            this.metadataReader = metadataReader;
        }

        public ITypeDefinition Create() {
            return new ICSharpCodeTypeDefinition();
        }
    }
}
