/*
 * Finds the symbol a syntax node belongs to by climbing its parent chain and querying the semantic
 * model of the node's tree. Each method returns the first suitable symbol it meets. The climb
 * stops at a namespace declaration or at the tree root, and the method throws
 * InvalidOperationException if nothing suitable was found.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace SolutionDiagnostic.Helper
{
    internal class ReferenceFinder
    {
        /// <summary>
        /// Moves to the parent before each query, so the base list itself is never queried; for
        /// class C : B the first parent is C's declaration, and C's symbol is returned.
        /// </summary>
        public static ISymbol GetBaseListsContainingTypeSymbol(Compilation compilation, BaseListSyntax node)
        {
            var currentNode = (SyntaxNode)node;
            var semModel = compilation.GetSemanticModel(currentNode.SyntaxTree);
            while (!(currentNode is BaseNamespaceDeclarationSyntax) && currentNode.Parent != null)
            {
                currentNode = currentNode.Parent;
                var symbol = semModel?.GetDeclaredSymbol(currentNode);
                if (symbol is ITypeSymbol)
                {
                    return symbol;
                }
            }
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Unlike the base-list walk, this queries the current node before moving up and tries the
        /// bound symbol before the declared one, returning the first result that is a type.
        /// </summary>
        public static ISymbol GetArgumentsEnclosingSymbol(Compilation compilation, ArgumentSyntax node)
        {
            var currentNode = (SyntaxNode)node;
            var semModel = compilation.GetSemanticModel(currentNode.SyntaxTree);
            while (!(currentNode is BaseNamespaceDeclarationSyntax) && currentNode != null)
            {
                var symbol = semModel?.GetSymbolInfo(currentNode).Symbol ?? semModel?.GetDeclaredSymbol(currentNode);
                if (symbol is ITypeSymbol)
                {
                    return symbol;
                }
                currentNode = currentNode.Parent;
            }
            throw new InvalidOperationException();
        }
        public static ISymbol GetArgumentsEnclosingSymbol(Compilation compilation, TypeArgumentListSyntax node)
        {
            var currentNode = (SyntaxNode)node;
            var semModel = compilation.GetSemanticModel(currentNode.SyntaxTree);
            while (!(currentNode is BaseNamespaceDeclarationSyntax) && currentNode.Parent != null)
            {
                currentNode = currentNode.Parent;
                var symbol = semModel.GetDeclaredSymbol(currentNode);
                if (symbol is ITypeSymbol)
                {
                    return symbol;
                }
            }
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Accepts a symbol of any kind, not only a type. For List&lt;int&gt; in a declaration, the
        /// GenericNameSyntax parent binds to the constructed List&lt;int&gt; type, while
        /// invocations are resolved through SymbolConverter.
        /// </summary>
        public static ISymbol GetArgumentsUsingSymbol(Compilation compilation, TypeArgumentListSyntax node)
        {
            var currentNode = (SyntaxNode)node;
            var semModel = compilation.GetSemanticModel(currentNode.SyntaxTree);
            while (!(currentNode is BaseNamespaceDeclarationSyntax) && currentNode.Parent != null)
            {
                currentNode = currentNode.Parent;
                ISymbol symbol;
                if (currentNode is InvocationExpressionSyntax invocation)
                {
                    symbol = SymbolConverter<IMethodSymbol>.GetSymbol(compilation, invocation);
                }
                else
                {
                    symbol = semModel.GetSymbolInfo(currentNode).Symbol ?? semModel.GetDeclaredSymbol(currentNode);
                }

                if (symbol != null)
                    return symbol;
            }
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Finds the member that contains the invocation. A method, accessor or field declarator
        /// yields its own symbol, and an expression-bodied property such as int P =&gt; F(); yields
        /// the property's getter.
        /// </summary>
        public static ISymbol GetMethodsDependencySymbol(Compilation compilation, InvocationExpressionSyntax node)
        {
            var currentNode = (SyntaxNode)node;
            // With a null compilation the semantic model is null, so no node matches and the climb
            // ends in InvalidOperationException.
            var semModel = compilation?.GetSemanticModel(currentNode.SyntaxTree);
            while (!(currentNode is BaseNamespaceDeclarationSyntax) && currentNode.Parent != null)
            {
                currentNode = currentNode.Parent;
                var symbol = semModel?.GetDeclaredSymbol(currentNode);
                if (symbol is IMethodSymbol || symbol is IFieldSymbol)
                {
                    return symbol;
                }
                else if (symbol is IPropertySymbol property)
                {
                    return property.GetMethod;
                }
            }
            throw new InvalidOperationException();
        }
    }
}
