/*
 * Internal adapter that exposes a MethodDefinition's metrics through IMethodMetrics by forwarding
 * every property to the wrapped definition. No values are cached, so reads always reflect the
 * definition. Most properties also write through. NumberOfConditionals, NumberofOperationCalls and
 * MethodCoupling are read-only here, so they change only on the definition itself.
 */
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model.Definition {
	class MethodMetrics: IMethodMetrics {

		/// <summary>
		/// Assigned once in the constructor without a null check, so a null definition fails on the
		/// first property access.
		/// </summary>
		private MethodDefinition source;
		public MethodMetrics(MethodDefinition source) {
			this.source = source;
		}


		public int NumberOfStatements {
			get { return source.NumberOfStatements; }
			set { source.NumberOfStatements = value; }
		}

		public int MaximumNesting {
			get { return source.MaximumNesting; }
			set { source.MaximumNesting = value; }
		}

		public int NumberOfBlocks {
			get { return source.NumberOfBlocks; }
			set { source.NumberOfBlocks = value; }
		}

		public int NumberOfConditionals {
			get { return source.NumberOfConditionals; }
		}

		public int CyclomaticComplexity {
			get { return source.CyclomaticComplexity; }
			set { source.CyclomaticComplexity = value; }
		}

		public int NumberofOperationCalls {
			get { return source.NumberofOperationCalls; }
		}

		public int MethodCoupling {
			get { return source.MethodCoupling; }
		}

		/// <summary>
		/// FanOut and the two coverage values are floats; the other properties are integer counts.
		/// </summary>
		public float FanOut {
			get { return source.FanOut; }
			set { source.FanOut = value; }
		}

		public int NumberOfLinesOfCodeDuplicatedInternally {
			get { return source.NumberOfLinesOfCodeDuplicatedInternally; }
			set { source.NumberOfLinesOfCodeDuplicatedInternally = value; }
		}

		public int NumberOfLinesOfCodeDuplicatedExternally {
			get { return source.NumberOfLinesOfCodeDuplicatedExternally; }
			set { source.NumberOfLinesOfCodeDuplicatedExternally = value; }
		}

		public float LineCoverage {
			get { return source.LineCoverage; }
			set { source.LineCoverage = value; }
		}

		public float BranchCoverage {
			get { return source.BranchCoverage; }
			set { source.BranchCoverage = value; }
		}
	}
}
