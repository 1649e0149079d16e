/*
 * Flattens the namespace tree under a code model, system or namespace into one list, walking it
 * depth first with each namespace placed before its nested ones.
 */
namespace TelreLix.UI.Control
{
    using System.Collections.Generic;
    using TelreLix.Domain.Model;

    /// <summary>
    /// The namespaces, nested ones included, of a loaded code model, system or namespace.
    /// </summary>
    internal static class LoadedNamespaces
    {
        /// <summary>
        /// Any other element kind, null included, gives an empty list; a namespace argument is
        /// included itself, so namespace A with nested A.B, which holds A.B.C, yields A, A.B,
        /// A.B.C.
        /// </summary>
        internal static IList<INamespaceDefinition> Of(ICodeModelElement codeModelElement)
        {
            var namespaces = new List<INamespaceDefinition>();

            if (codeModelElement is ICodeModel)
            {
                foreach (var system in ((ICodeModel)codeModelElement).Systems)
                {
                    AddWithNested(system.Namespaces, namespaces);
                }
            }
            else if (codeModelElement is ISystemDefinition)
            {
                AddWithNested(((ISystemDefinition)codeModelElement).Namespaces, namespaces);
            }
            else if (codeModelElement is INamespaceDefinition)
            {
                AddWithNested(new[] { (INamespaceDefinition)codeModelElement }, namespaces);
            }

            return namespaces;
        }

        /// <summary>
        /// The recursion goes as deep as the namespaces are nested.
        /// </summary>
        private static void AddWithNested(IEnumerable<INamespaceDefinition> source, IList<INamespaceDefinition> namespaces)
        {
            foreach (var namespaceDefinition in source)
            {
                namespaces.Add(namespaceDefinition);
                AddWithNested(namespaceDefinition.NestedNamespaces, namespaces);
            }
        }
    }
}
