/*
 * Event data carrying a type definition, used by the type mouse-over event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    using TelreLix.Domain.Model;

    public interface ITypeDefinitionEventArgs : IApplicationEventArgs
    {
        ITypeDefinition TypeDefinition { get; }
    }
}
