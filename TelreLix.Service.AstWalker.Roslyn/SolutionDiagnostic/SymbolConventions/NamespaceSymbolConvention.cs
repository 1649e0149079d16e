/*
 * Returns a Roslyn namespace symbol's simple name, or its dotted qualified name through
 * ToDisplayString.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.SymbolConventions
{
    internal class NamespaceSymbolConvention
    {
        public string GetName(INamespaceSymbol symbol) => symbol.Name;

        public string GetFullQualifiedName(INamespaceSymbol symbol) => symbol.ToDisplayString();
    }
}
