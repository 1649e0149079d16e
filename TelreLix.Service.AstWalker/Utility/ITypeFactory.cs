/*
 * Lets callers choose the ITypeDefinition implementation that TypeTable creates for an unknown
 * name.
 */
using TelreLix.Domain.Model;

namespace TelreLix.Service.AstWalker.Utility
{
    public interface ITypeFactory
    {
        ITypeDefinition Create();
    }
}
