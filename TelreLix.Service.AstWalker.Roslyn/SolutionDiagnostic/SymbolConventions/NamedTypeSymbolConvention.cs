/*
 * Names named types; the full name joins containing types with '+' and uses MetadataName, so arity
 * suffixes such as `1 stay.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.SymbolConventions
{
    internal class NamedTypeSymbolConvention
    {
        public string GetName(INamedTypeSymbol symbol) => symbol.Name;

        /// <summary>
        /// Reflection style, as the other walkers: "Namespace.Outer+Inner`1".
        /// </summary>
        public string GetFullQualifiedName(INamedTypeSymbol symbol)
        {
            // Nested types recurse through their containers: List<T>.Enumerator gives
            // 'System.Collections.Generic.List`1+Enumerator'.
            if (symbol.ContainingType != null)
            {
                return GetFullQualifiedName(symbol.ContainingType) + "+" + symbol.MetadataName;
            }
            // Types in the global namespace get no prefix, for example 'Program'.
            if (symbol.ContainingNamespace == null || symbol.ContainingNamespace.IsGlobalNamespace)
            {
                return symbol.MetadataName;
            }
            return symbol.ContainingNamespace.ToDisplayString() + "." + symbol.MetadataName;
        }
    }
}
