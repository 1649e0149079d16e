/*
 * System mouse-over channel: publishers pass a system definition, which subscribers read from
 * ISystemDefinitionEventArgs.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.EventArgs;

    public interface ISystemDefinitionMouseOverEvent
    {
        void Subscribe(Action<ISystemDefinitionEventArgs> action);

        void Publish(object sender, ISystemDefinition systemDefinition);
    }
}
