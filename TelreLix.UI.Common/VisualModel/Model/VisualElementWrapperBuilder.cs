/*
 * Picks the wrapper by the element's interface, testing code model, system, namespace and type in
 * that order.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System;
    using TelreLix.Domain.Model;

    /// <summary>Wraps a code model, system, namespace or type for the views.</summary>
    public static class VisualElementWrapperBuilder
    {
        public static IVisualElement BuildWrapperForElement(ICodeModelElement element, VisualModelConfiguration configuration)
        {
            // The first matching test wins, so an element that implements more than one of these
            // interfaces gets the earliest wrapper.
            if (element is ICodeModel)
            {
                return new CodeModelWrapper((ICodeModel)element, configuration);
            }
            if (element is ISystemDefinition)
            {
                return new SystemDefinitionWrapper((ISystemDefinition)element, configuration);
            }
            if (element is INamespaceDefinition)
            {
                return new NamespaceDefinitionWrapper((INamespaceDefinition)element, configuration);
            }
            if (element is ITypeDefinition)
            {
                return new TypeDefinitionWrapper((ITypeDefinition)element, configuration);
            }
            // Also reached for null, since is-tests are false for null; the message then ends
            // after "for ".
            throw new ArgumentException("No visual element for " + element);
        }
    }
}
