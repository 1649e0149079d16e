/*
 * Holds one settable complexity total for a whole code model.
 */
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model
{
    public interface ICodeModelTotals
    {
        int TotalComplexityOfCodeModel { get; set; }
    }
}
