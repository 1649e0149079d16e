/*
 * Adds a settable fully qualified name string to a named element.
 */
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model
{
    public interface IFullQualifiedNameCodeModelElement : INamedCodeModelElement
    {
        string FullQualifiedName { get; set; }
    }
}
