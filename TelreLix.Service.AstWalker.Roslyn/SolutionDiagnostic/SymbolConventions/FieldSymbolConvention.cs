/*
 * Names a field by its plain symbol name, without type or namespace.
 */
using Microsoft.CodeAnalysis;

namespace SolutionDiagnostic.SymbolConventions
{
    internal class FieldSymbolConvention
    {
        public string GetName(IFieldSymbol symbol) => symbol.Name;
    }
}
