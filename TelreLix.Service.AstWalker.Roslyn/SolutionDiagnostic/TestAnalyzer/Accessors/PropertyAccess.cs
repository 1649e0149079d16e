/*
 * For every class declared in the syntax tree, builds one flattened text line per property from
 * its modifiers, type, name and accessor list. It then passes that list to AddToDictionary, keyed
 * by the class's display name from the semantic model. DescendantNodes is used at both levels, so
 * a nested class gets its own entry and its properties also appear in the enclosing class's list.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    class PropertyAccess : Access
    {
        public override void InitDictionary(SemanticModel sem, SyntaxTree tree)
        {
            tree.GetRoot().DescendantNodes().Where(x => x is ClassDeclarationSyntax).ToList<SyntaxNode>().ForEach(class_ =>           //we decode the tree and take the class declaration objects
            {
                List<string> names = new List<string>();

                class_.DescendantNodes().OfType<PropertyDeclarationSyntax>()                                                       //within the current class we are working on, we will look for property objects
                    .ToList<PropertyDeclarationSyntax>()
                    .ForEach(property => {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(property.Modifiers.ToString() + " ");
                        sb.Append(property.Type + " ");
                        sb.Append(property.Identifier.ToString() + " ");
                        // AccessorList is null for expression-bodied properties, so nothing is
                        // appended here and the double space that results is removed below.
                        sb.Append(property.AccessorList?.ToString() + " ");
                        string name = sb.ToString().Replace(System.Environment.NewLine, " ");
                        name = name.Replace("  ", "");
                        names.Add(name);
                    });

                string key = sem.GetDeclaredSymbol(class_)?.ToDisplayString();

                AddToDictionary(key, names);
            });
        }
    }
}
