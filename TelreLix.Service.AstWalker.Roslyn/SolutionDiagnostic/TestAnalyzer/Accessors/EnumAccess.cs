/*
 * Maps each enum declared in a tree, keyed by its fully qualified display name, to its member
 * identifiers in declaration order. Repeated keys are merged through AddToDictionary.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Linq;
using System.Collections.Generic;
using SemanticModel = Microsoft.CodeAnalysis.SemanticModel;
using SyntaxTree = Microsoft.CodeAnalysis.SyntaxTree;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    internal class EnumAccess : Access
    {

        public override void InitDictionary(SemanticModel sem, SyntaxTree tree)
        {
            tree.GetRoot().DescendantNodes().OfType<EnumDeclarationSyntax>().ToList().ForEach(@enum => {
                var names = new List<string>();
                ISymbol symbol = sem.GetDeclaredSymbol(@enum);
                string key = symbol.ToDisplayString();

                @enum.Members.ToList().ForEach(member => {
                    // Only identifiers are kept, so a member written as A = 5 is recorded as A and
                    // its value is dropped.
                    names.Add(member.Identifier.Text);
                });
                AddToDictionary(key, names);
            });

        }
    }
}
