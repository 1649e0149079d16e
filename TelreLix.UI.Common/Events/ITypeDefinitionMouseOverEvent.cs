/*
 * Type mouse-over channel: publishers pass a type definition, which subscribers read from
 * ITypeDefinitionEventArgs.
 */
namespace TelreLix.UI.Common.Events
{
    using System;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.EventArgs;

    public interface ITypeDefinitionMouseOverEvent
    {
        void Subscribe(Action<ITypeDefinitionEventArgs> action);

        void Publish(object sender, ITypeDefinition typeDefinition);
    }
}
