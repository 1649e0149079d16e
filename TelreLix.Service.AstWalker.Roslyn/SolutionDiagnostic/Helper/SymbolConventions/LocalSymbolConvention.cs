/*
 * Names a local variable by its plain symbol name, without any qualifier.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.Helper.SymbolConventions
{
    internal class LocalSymbolConvention
    {
        public string GetName(ILocalSymbol symbol) => symbol.Name;
    }
}
