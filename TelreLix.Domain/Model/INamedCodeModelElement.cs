/*
 * Adds a settable name to any code model element.
 */
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model
{
    public interface INamedCodeModelElement : ICodeModelElement
    {
        string Name { get; set; }
    }
}
