/*
 * Visitor base whose Visit overloads all do nothing, so a subclass overrides only the element
 * kinds it handles. Elements call visitor.Visit(this) in Accept, and the compiler picks the
 * overload from the static type of this.
 */
namespace TelreLix.Domain.Model.Definition {
	using TelreLix.Domain.CodeModel;

	public class AbstractCodeModelVisitor : ICodeModelVisitor {

		#region ICodeModelVisitor Members

		public virtual void Visit(ICodeModel codeModel) {
		}

		public virtual void Visit(ISystemDefinition systemDefinition) {
		}

		public virtual void Visit(INamespaceDefinition nameSpaceDefinition) {
		}

		public virtual void Visit(ITypeDefinition classDefinition) {
		}

		public virtual void Visit(IMethodDefinition methodDefinition) {
		}

		public virtual void Visit(IParameterDefinition parameterDefinition) {
		}

		public virtual void Visit(IFieldDefinition memberDefinition) {
		}

		public virtual void Visit(ILocalVariableDefinition localVariableDefinition) {
		}

		#endregion
	}
}
