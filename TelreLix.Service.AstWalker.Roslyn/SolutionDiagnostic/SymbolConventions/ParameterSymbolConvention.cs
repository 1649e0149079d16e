/*
 * Returns a Roslyn parameter symbol's name, unchanged.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.SymbolConventions
{
    internal class ParameterSymbolConvention
    {
        public string GetName(IParameterSymbol symbol) => symbol.Name;
    }
}
