using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Stores the location where one method is actually used by another - i.e., the line of code where the dependency takes place, the file name.
    /// </summary>
    public interface IMethodDependency : ICodeModelElement
    {
        /// <summary>
        /// Id has no setter, so only the implementation can assign it.
        /// </summary>
        long Id { get; }
        IMethodDefinition CallingMethod { get; set; }
        IMethodDefinition CalledMethod { get; set; }
        int LineOfCode { get; set; }
        string FileName { get; set; }
    }
}
