/*
 * For each class declared in a tree, records the namespace-qualified names of the types in its
 * base list, keyed by the class's display name. The base list can hold the base class and any
 * interfaces. A class with no base list gets the single entry "none".
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using SemanticModel = Microsoft.CodeAnalysis.SemanticModel;
using SyntaxTree = Microsoft.CodeAnalysis.SyntaxTree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    internal class ClassInheritanceAccess : Access
    {
        public override void InitDictionary(SemanticModel sem, SyntaxTree tree)
        {
            tree.GetRoot().DescendantNodes().OfType<ClassDeclarationSyntax>().ToList().ForEach(@class =>
            {
                List<string> names = new List<string>();
                ISymbol symbol = sem.GetDeclaredSymbol(@class);
                string key = symbol.ToDisplayString();

                if (@class.BaseList == null)
                {
                    names.Add("none");
                    AddToDictionary(key, names);
                }
                else
                {
                    foreach (var baseType in @class.BaseList.Types)
                    {
                        // Each base list entry is cast to SimpleBaseTypeSyntax so its written type
                        // can be resolved through the semantic model.
                        SimpleBaseTypeSyntax simpleBase = (SimpleBaseTypeSyntax)baseType;
                        TypeInfo typeInfo = sem.GetTypeInfo(simpleBase.Type);
                        // Types without a containing namespace are skipped. The name is the
                        // namespace plus the simple name without type arguments, so a base of
                        // List<int> is recorded as System.Collections.Generic.List.
                        if (typeInfo.Type.ContainingNamespace != null)
                        {
                            string name = typeInfo.Type.ContainingNamespace.ToDisplayString() + "." + typeInfo.Type.Name;
                            names.Add(name);                               
                        }
                    }
                    AddToDictionary(key, names);
                }                
            });
        }
    }
}
