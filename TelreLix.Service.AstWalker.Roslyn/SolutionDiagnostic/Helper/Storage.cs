/*
 * Maps each Roslyn symbol to the model definition made for it, in one dictionary for all kinds.
 * Namespace symbols are keyed by their display string, so the same namespace from two assemblies
 * shares one entry; every other symbol is its own key. Each typed getter returns null both when
 * there is no entry and when the stored object is not of the asked type.
 */
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using TelreLix.Domain.Model;

namespace SolutionDiagnostic.Helper
{
    /// <summary>
    /// Keeps the code model definition created for each symbol.
    /// Namespaces are kept by name, as every assembly brings its own symbol of the same namespace.
    /// </summary>
    internal class Storage
    {
        private readonly Dictionary<object, object> definitions = new Dictionary<object, object>();

        public bool ContainsDefinition(ISymbol symbol) => definitions.ContainsKey(GetKey(symbol));

        /// <summary>
        /// Writes through the indexer, so adding a key again replaces the earlier definition
        /// instead of throwing.
        /// </summary>
        public void AddDefinition(ISymbol symbol, object definition) => definitions[GetKey(symbol)] = definition;

        public INamespaceDefinition TryGetDefinition(INamespaceSymbol symbol) => GetDefinition<INamespaceDefinition>(symbol);

        public ITypeDefinition TryGetDefinition(ITypeSymbol symbol) => GetDefinition<ITypeDefinition>(symbol);

        public IMethodDefinition TryGetDefinition(IMethodSymbol symbol) => GetDefinition<IMethodDefinition>(symbol);

        public IParameterDefinition TryGetDefinition(IParameterSymbol symbol) => GetDefinition<IParameterDefinition>(symbol);

        public IPropertyDefinition TryGetDefinition(IPropertySymbol symbol) => GetDefinition<IPropertyDefinition>(symbol);

        public IFieldDefinition TryGetDefinition(IFieldSymbol symbol) => GetDefinition<IFieldDefinition>(symbol);

        public ILocalVariableDefinition TryGetDefinition(ILocalSymbol symbol) => GetDefinition<ILocalVariableDefinition>(symbol);

        private T GetDefinition<T>(ISymbol symbol) where T : class
        {
            return definitions.TryGetValue(GetKey(symbol), out object definition) ? definition as T : null;
        }

        private static object GetKey(ISymbol symbol)
        {
            return symbol is INamespaceSymbol ? symbol.ToDisplayString() : symbol;
        }
    }
}
