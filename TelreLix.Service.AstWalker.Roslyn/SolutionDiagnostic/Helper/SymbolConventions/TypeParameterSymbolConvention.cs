/*
 * Names type parameters; the full name prefixes the declaring type's or method's display string,
 * for example 'NS.Foo<T>.T'.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.Helper.SymbolConventions
{
    internal class TypeParameterSymbolConvention
    {
        public string GetName(ITypeParameterSymbol symbol) => symbol.Name;

        public string GetFullQualifiedName(ITypeParameterSymbol symbol) => symbol.ContainingSymbol.ToDisplayString() + "." + symbol.Name;
    }
}
