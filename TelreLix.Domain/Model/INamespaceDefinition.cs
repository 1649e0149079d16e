/*
 * A namespace node with a fully qualified name and an owning system. Its parent and nested
 * namespaces form a tree, and it also holds its types, totals, metrics and a stub flag.
 */
using System.Collections.Generic;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    public interface INamespaceDefinition : IFullQualifiedNameCodeModelElement
    {
        ISystemDefinition System { get; set; }
        INamespaceDefinition ParentNameSpace { get; set; }
        ICollection<INamespaceDefinition> NestedNamespaces { get; }
        void AddNameSpaceDefinition(INamespaceDefinition nameSpaceDefinition);

        ICollection<ITypeDefinition> Types { get; }
        void AddTypeDefinition(ITypeDefinition typeDefinition);

        INamespaceTotals Totals { get; }
        INamespaceMetrics Metrics { get; }

        bool IsStub { get; set; }
    }
}
