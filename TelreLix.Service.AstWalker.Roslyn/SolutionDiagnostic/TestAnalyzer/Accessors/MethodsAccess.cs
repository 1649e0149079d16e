/*
 * For each class declared in a tree, builds one text block per method found inside it. A block
 * holds the modifiers, return type, name and parameter list, then one indented line per invocation
 * expression in that method. The blocks are keyed by the class's display name and merged through
 * AddToDictionary.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using SemanticModel = Microsoft.CodeAnalysis.SemanticModel;
using SyntaxTree = Microsoft.CodeAnalysis.SyntaxTree;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    internal class ClassMethodsAccess : Access
    {
        public override void InitDictionary(SemanticModel sem, SyntaxTree tree)
        {
            tree.GetRoot().DescendantNodes().Where(x => x is ClassDeclarationSyntax).ToList().ForEach(@class =>
            {
                var names = new List<string>();

                ISymbol symbol = sem.GetDeclaredSymbol(@class);
                string key = symbol.ToDisplayString();
                // The key is created with a null value before any method is read. AddToDictionary
                // treats a null entry as absent and replaces it with the collected list.
                this.Dictionary.TryAdd(key, null);

                // DescendantNodes also reaches methods of nested classes, so those methods are
                // listed under the outer class as well as under their own class.
                var classChildren = @class.DescendantNodes().OfType<MethodDeclarationSyntax>().ToList();
                classChildren.ForEach(method => {
                    StringBuilder methodSB = new StringBuilder();
                    methodSB.Append(method.Modifiers.ToString() + " ");
                    methodSB.Append(method.ReturnType.ToString() + " ");
                    methodSB.Append(method.Identifier.ToString() + " ");
                    methodSB.Append("(" + method.ParameterList.Parameters.ToString()
                        + ") \n" + "      It invokes the following methods:\n");

                    var invocations = method.DescendantNodes().OfType<InvocationExpressionSyntax>().ToList();
                    invocations.ForEach(invocation => {
                        // Only the invoked expression is printed, such as Console.WriteLine,
                        // without its arguments.
                        methodSB.Append("         -> " + invocation?.Expression + "\n");
                    });
                    string methodSig = methodSB.ToString();
                    names.Add(methodSig);
                });
                AddToDictionary(key, names);
            });
        }
    }
}
