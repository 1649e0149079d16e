/*
 * Root of the wrapper tree: one SystemDefinitionWrapper per system, each sharing this wrapper's
 * configuration.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using TelreLix.Domain.Model;

    /// <summary>A code model; its sub-items are its systems.</summary>
    public class CodeModelWrapper : AbstractVisualElementWrapper
    {
        private readonly ICodeModel codeModel;

        public CodeModelWrapper(ICodeModel codeModel, VisualModelConfiguration configuration)
            : base(codeModel, configuration)
        {
            this.codeModel = codeModel;
        }

        public override IEnumerable<IVisualElement> SubItems
        {
            // Each read builds new wrappers and a new list, so two reads never return the same
            // wrapper objects.
            get { return codeModel.Systems.Select(s => new SystemDefinitionWrapper(s, Configuration)).ToList(); }
        }
    }
}
