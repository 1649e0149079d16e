using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    /// <summary>
    /// Records, per class, one flattened text line for each field declaration.
    /// </summary>
    class FieldAccess : Access
    {
        public override void InitDictionary(SemanticModel sem, SyntaxTree tree)
        {
            // Every node is tested by cast, so nested classes also get their own entries.
            tree.GetRoot().DescendantNodes().ToList<SyntaxNode>().ForEach(c =>                                           //iterate between each syntax node descendant of the tree root
            {
                ClassDeclarationSyntax cls = c as ClassDeclarationSyntax;                                               //if the syntax node with which we work is a ClassDeclarationSyntax object, we continue with the cast to the above object

                if (cls != null)
                {
                    List<string> names = new List<string>();

                    // DescendantNodes also reaches nested classes, so a nested class's fields
                    // appear under the outer class key as well as under its own.
                    cls.DescendantNodes().OfType<FieldDeclarationSyntax>()                                              //we decode all syntax nodes of the class and we search for FieldDeclarationSyntax objects
                        .ToList<FieldDeclarationSyntax>()
                        .ForEach(field =>                                                                            //iterate between each field with which we work
                        {
                            StringBuilder sb = new StringBuilder();
                            // Each entry is modifiers, then declaration, then attributes, e.g.
                            // "private int x" for a field without attributes.
                            sb.Append(field.Modifiers.ToString() + " ");                                             //constructing the text of the field - containing the modifiers, the declaration and the attributes of the field
                            sb.Append(field.Declaration.ToString() + " ");
                            sb.Append(field.AttributeLists.ToString() + " ");
                            // Line breaks become spaces so a multi-line declaration fits on one
                            // line; removing double spaces then drops the padding left by an empty
                            // part, as "private int x  " becomes "private int x".
                            string name = sb.ToString().Replace(System.Environment.NewLine, " ");
                            name = name.Replace("  ", "");
                            names.Add(name);                                                                           //add to the names list the name of the field
                        });

                    //Semantic structure of a class
                    ISymbol type = sem.GetDeclaredSymbol(cls);

                    string key = type.ToDisplayString();

                    AddToDictionary(key, names);                                                                //add to the dictionary the name and accesses of the class to which the node belongs
                }
            });
        }
    }
}
