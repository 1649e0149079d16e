/*
 * Event data carrying a system definition, used by the system mouse-over event.
 */
namespace TelreLix.UI.Common.EventArgs
{
    using TelreLix.Domain.Model;

    public interface ISystemDefinitionEventArgs : IApplicationEventArgs
    {
        ISystemDefinition SystemDefinition { get; }
    }
}
