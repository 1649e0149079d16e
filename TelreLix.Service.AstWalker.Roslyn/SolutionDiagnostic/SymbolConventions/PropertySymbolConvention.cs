/*
 * Returns a Roslyn property symbol's name, unchanged.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.SymbolConventions
{
    internal class PropertySymbolConvention
    {
        public string GetName(IPropertySymbol symbol) => symbol.Name;
    }
}
