/*
 * Namespace selection channel: Publish takes a sender and a namespace definition, and subscribers
 * receive both in one event data object.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.EventArgs;

    public interface INamespaceDefinitionSelectionEvent
    {
        void Subscribe(Action<INamespaceDefinitionEventArgs> action);

        void Publish(object sender, INamespaceDefinition namespaceDefinition);
    }
}
