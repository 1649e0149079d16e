/*
 * For every type declaration in a tree, including nested ones, builds one text line with the
 * type's name, keyword and member count, followed by an indented line for each member's symbol.
 * The lines are grouped under the display string of the type's containing namespace, so types from
 * the same namespace share one key.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Linq;
using System.Collections.Generic;
using SemanticModel = Microsoft.CodeAnalysis.SemanticModel;
using SyntaxTree = Microsoft.CodeAnalysis.SyntaxTree;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    class DeclarationAccess : Access
    {
        public override void InitDictionary(SemanticModel semanticModel, SyntaxTree tree)
        {
            tree.GetRoot()
                .DescendantNodes()
                .OfType<TypeDeclarationSyntax>()
                .ToList()
                .ForEach(d =>
                {
                    var names = new List<string>();
                    ISymbol symbol = semanticModel.GetDeclaredSymbol(d);
                    int numberOfMembers = d.Members.Count;
                    // A field declaration can declare several variables, so each variable's symbol
                    // is resolved and the results are joined with commas. Every other member
                    // resolves to one symbol. Each item starts with a newline and an arrow, so the
                    // joined text prints one member per line.
                    var membersSignatures = d.Members.Select(m => $" \n       -> {(m is BaseFieldDeclarationSyntax field ? string.Join(", ", field.Declaration.Variables.Select(v => semanticModel.GetDeclaredSymbol(v))) : semanticModel.GetDeclaredSymbol(m))}");
                    var concatedMembers = string.Join("", membersSignatures.ToArray());
                    var finalString = $"{symbol?.MetadataName} is a {d.Keyword} and has {numberOfMembers} members: {concatedMembers}";
                    names.Add(finalString);

                    var key = symbol?.ContainingNamespace.ToDisplayString();
                    // The existing list for this namespace is copied and extended rather than
                    // replaced, so a namespace with two types ends with two lines under one key.
                    if (Dictionary.ContainsKey(key))
                    {
                        List<string> temp = Dictionary[key].ToList();
                        temp.AddRange(names);
                        Dictionary[key] = temp;
                    }
                    else
                    {
                        Dictionary.Add(key, names);
                    }
                });
        }    
    }
}
