/*
 * A system wrapped for the views; each SubItems read makes new namespace wrappers sharing this
 * wrapper's configuration.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using TelreLix.Domain.Model;

    /// <summary>A system; its sub-items are its namespaces.</summary>
    public class SystemDefinitionWrapper : AbstractVisualElementWrapper
    {
        private readonly ISystemDefinition systemDefinition;

        public SystemDefinitionWrapper(ISystemDefinition systemDefinition, VisualModelConfiguration configuration)
            : base(systemDefinition, configuration)
        {
            this.systemDefinition = systemDefinition;
        }

        public override IEnumerable<IVisualElement> SubItems
        {
            // Only the system's namespaces appear; ToList fixes the sequence so enumerating the
            // result twice does not build wrappers twice.
            get { return systemDefinition.Namespaces.Select(n => new NamespaceDefinitionWrapper(n, Configuration)).ToList(); }
        }
    }
}
