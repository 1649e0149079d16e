using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    /// <summary>
    /// Records, per interface, one signature text for each method it declares.
    /// </summary>
    class InterfaceAccess : Access
    {
        public override void InitDictionary(SemanticModel sem, SyntaxTree tree)
        {
            tree.GetRoot().DescendantNodes().OfType<InterfaceDeclarationSyntax>()                               //we decode all syntax nodes in the tree root and we search for InterfaceDeclarationSyntax objects with which we work
                .ToList<InterfaceDeclarationSyntax>()
                .ForEach(@interface =>
                {
                    List<string> names = new List<string>();

                    string intfName = sem.GetDeclaredSymbol(@interface)?.ToDisplayString();                     //take the name of the interface (symbol name)
                        // Only method declarations are kept; properties, events and indexers of
                        // the interface are not listed.
                        @interface.DescendantNodes().OfType<MethodDeclarationSyntax>()                          //we decode all syntax nodes of the interface and we search for MethodDeclarationSyntax objects with which we work
                        .ToList<MethodDeclarationSyntax>()
                        .ForEach(method =>
                        {

                            // Entry format is modifiers, return type, name and parameter text:
                            // "void Run(int count);" with no modifiers gives " void Run (int
                            // count)", leading space included. Unlike the field and property
                            // entries, line breaks are not removed here.
                            StringBuilder sb = new StringBuilder();                                             //the structure of the objects that we'll add to names list
                            sb.Append(method.Modifiers.ToString() + " ");
                            sb.Append(method.ReturnType.ToString() + " ");
                            sb.Append(method.Identifier.ToString() + " ");
                            sb.Append("(" + method.ParameterList.Parameters.ToString() + ")");
                            string name = sb.ToString();

                            names.Add(name);

                        });

                    AddToDictionary(intfName, names);                                                           //we add in dictionary the key (name of the interface) and the value (accesses of the interface)
                });
        }
    }
}
