/*
 * Names a method by its plain symbol name, so a constructor gets '.ctor'.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.SymbolConventions
{
    internal class MethodSymbolConvention
    {
        public string GetName(IMethodSymbol symbol) => symbol.Name;
    }
}
