/*
 * Code model element that reports the Namespace layer, so the base constructor preloads the metric
 * values defined for namespaces into each instance.
 */
namespace TelreLix.Domain.Model.Definition {
	using TelreLix.Domain.CodeModel;
	using System.Collections.Generic;
	using System;

	public class PackageDefinition : AbstractCodeModelElement {
		public override void Accept(ICodeModelVisitor visitor) {
			throw new NotImplementedException();
		}

		public override IList<MetricDetail> AllMetrics() {
			throw new NotImplementedException();
		}

		public override MetricLayer Layer {
			get { return MetricLayer.Namespace; }
		}
	}
}
