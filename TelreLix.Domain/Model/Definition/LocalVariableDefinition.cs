/*
 * Code model element for a local variable, linked to its type and enclosing method. Its LocalField
 * layer selects which metric definitions the base constructor preloads. Accept calls the
 * ILocalVariableDefinition overload of Visit, and AllMetrics returns a new empty list.
 */
namespace TelreLix.Domain.Model.Definition {
	using TelreLix.Domain.CodeModel;
	using System.Collections.Generic;

	public class LocalVariableDefinition : AbstractCodeModelElement, ILocalVariableDefinition {
		public virtual ITypeDefinition Type {
			get; set;
		}
		public virtual IMethodDefinition EnclosingMethod {
			get; set;
		}
		public virtual bool IsConstant {
			get; set;
		}
		public virtual bool IsModified {
			get; set;
		}
		
		public void AddType(ITypeDefinition type) {
			Type = type;
		}


		public override void Accept(ICodeModelVisitor visitor) {
			visitor.Visit(this);
		}

		public override IList<MetricDetail> AllMetrics() {
			return new List<MetricDetail>();
		}

		public override MetricLayer Layer {
			get { return MetricLayer.LocalField; }
		}
	}
}
