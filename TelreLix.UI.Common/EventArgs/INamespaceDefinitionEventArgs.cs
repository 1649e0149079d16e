/*
 * Event data carrying a namespace definition, used by the namespace selection event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    using TelreLix.Domain.Model;

    public interface INamespaceDefinitionEventArgs : IApplicationEventArgs
    {
        INamespaceDefinition NamespaceDefinition { get; }
    }
}
