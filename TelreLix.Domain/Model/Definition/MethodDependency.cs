/*
 * Records one call from CallingMethod to CalledMethod, together with the file and line where it
 * occurs. The MethodDependency layer makes the base constructor preload that layer's metric
 * values, and AllMetrics returns an empty list.
 */
namespace TelreLix.Domain.Model.Definition {
	using TelreLix.Domain.CodeModel;
	using System.Collections.Generic;

	public class MethodDependency : AbstractCodeModelElement, IMethodDependency {
		private long id;

		public virtual IMethodDefinition CallingMethod { get; set; }
		public virtual IMethodDefinition CalledMethod { get; set; }
		public virtual int LineOfCode { get; set; }
		public virtual string FileName { get; set; }
		public override void Accept(ICodeModelVisitor visitor) {
		}

		public override IList<MetricDetail> AllMetrics() {
			return new List<MetricDetail>();
		}

		public override MetricLayer Layer {
			get {
				return MetricLayer.MethodDependency;
			}
		}
	}
}
