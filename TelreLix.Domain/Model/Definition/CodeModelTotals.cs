/*
 * Exposes a CodeModel's TotalComplexityOfCodeModel through ICodeModelTotals, reading and writing
 * the wrapped model's property directly.
 */
namespace TelreLix.Domain.Model.Definition {
	public class CodeModelTotals : ICodeModelTotals {
		private readonly CodeModel codeModel;

		public CodeModelTotals(CodeModel codeModel) {
			this.codeModel = codeModel;
		}

		public int TotalComplexityOfCodeModel {
			get { return codeModel.TotalComplexityOfCodeModel; }
			set { codeModel.TotalComplexityOfCodeModel = value; }
		}
	}
}
