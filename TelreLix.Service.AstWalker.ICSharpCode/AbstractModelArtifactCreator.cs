/*
 * Base for the creators that add namespaces and types to a code model, holding the model and the
 * system definition they attach to.
 */
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.ICSharpCode {
    public abstract class AbstractModelArtifactCreator {
		protected ICodeModel model;
		protected SystemDefinition system;

		public AbstractModelArtifactCreator(ICodeModel model, SystemDefinition currentSystem) {
            this.model = model;
            this.system = currentSystem; 
        }
    }
}
