using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace SolutionDiagnostic.Helper
{
    /// <summary>
    /// Brings a symbol to the one kept in the code model: constructed generics and their members to their definition.
    /// </summary>
    internal static class SymbolConverter<T> where T : class, ISymbol
    {
        public static T GetSymbol(T symbol)
        {
            // OriginalDefinition of a symbol that is not constructed is the symbol itself, so
            // definitions pass through unchanged and null stays null.
            return symbol?.OriginalDefinition as T ?? symbol;
        }

        public static T GetSymbol(Compilation compilation, InvocationExpressionSyntax invocation)
        {
            var symbolInfo = compilation.GetSemanticModel(invocation.SyntaxTree).GetSymbolInfo(invocation);
            // Falls back to the first candidate when binding is ambiguous or fails. The result is
            // null if neither is a T.
            return GetSymbol((symbolInfo.Symbol ?? symbolInfo.CandidateSymbols.FirstOrDefault()) as T);
        }
    }
}
