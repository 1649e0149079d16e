/*
 * Checks the access classes that fill a Dictionary from a semantic model and a syntax tree, keyed
 * by full namespace or type name. The inputs are the sample files under Roslyn/Sample in the test
 * output folder plus the inline Paint source. A final test checks that ReferenceFinder returns the
 * type that encloses a type argument list.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using SolutionDiagnostic.Helper;
using SolutionDiagnostic.TestAnalyzer.Accessors;
using Xunit;

namespace TelreLix.Tests.Roslyn
{
    public class AccessorsTest
    {
        /// <summary>
        /// Declares a second Color enum in another namespace and a generic field, whose
        /// &lt;Color&gt; is the one type argument list in this source.
        /// </summary>
        private const string Paint = "namespace Sample.Paint { public enum Color { Black } public class Palette { System.Collections.Generic.List<Color> colors; } }";

        private static SyntaxTree Sample(string file)
        {
            // Reads from AppContext.BaseDirectory, so the sample .cs files must be copied to the
            // test output folder.
            return CSharpSyntaxTree.ParseText(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Roslyn", "Sample", file)));
        }

        private static CSharpCompilation Compile(params SyntaxTree[] trees)
        {
            // Nothing is emitted; the compilation only supplies semantic models.
            return CSharpCompilation.Create("Sample", trees, new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) });
        }

        [Fact]
        public void InitDictionary_DescribesTheDeclarationsOfTheTree()
        {
            var tree = Sample("Shapes.cs");
            var semanticModel = Compile(tree).GetSemanticModel(tree);
            // Runs InitDictionary on the single tree and returns the same access object, so its
            // Dictionary can be read inline.
            Access Init(Access access)
            {
                access.InitDictionary(semanticModel, tree);
                return access;
            }

            var declarations = Init(new DeclarationAccess()).Dictionary["Sample.Shapes"].ToList();
            Assert.Equal(3, declarations.Count);
            // In Shapes.cs, Square has three members: the side field, the constructor and Area.
            Assert.StartsWith("Square is a class and has 3 members", declarations[2]);
            Assert.Equal(new[] { "Red", "Green" }, Init(new EnumAccess()).Dictionary["Sample.Shapes.Color"]);
            Assert.Equal(new[] { "private double side" }, Init(new FieldAccess()).Dictionary["Sample.Shapes.Square"]);
            var inheritance = Init(new ClassInheritanceAccess()).Dictionary;
            Assert.Equal(new[] { "Sample.Shapes.IShape" }, inheritance["Sample.Shapes.Shape"]);
            Assert.Equal(new[] { "Sample.Shapes.Shape" }, inheritance["Sample.Shapes.Square"]);
            // The interface entry keeps a leading space and a space before the parentheses, as the
            // access class formats it.
            Assert.Equal(new[] { " double Area ()" }, Init(new InterfaceAccess()).Dictionary["Sample.Shapes.IShape"]);
            Assert.StartsWith("public override double Area ()", Init(new ClassMethodsAccess()).Dictionary["Sample.Shapes.Square"].Single());
            Assert.StartsWith("public string Name { get", Init(new PropertyAccess()).Dictionary["Sample.Shapes.Shape"].Single());
        }

        [Fact]
        public void InitDictionary_KeepsSameNamedTypesApartAndJoinsPartialOnesOverSeveralTrees()
        {
            var compilation = Compile(Sample("Shapes.cs"), Sample("Canvas.cs"), CSharpSyntaxTree.ParseText(Paint));
            // Feeds every tree of one compilation into the same access object, so a partial type
            // split across files ends up under one key.
            Access Init(Access access)
            {
                foreach (var tree in compilation.SyntaxTrees)
                {
                    access.InitDictionary(compilation.GetSemanticModel(tree), tree);
                }
                return access;
            }

            var enums = Init(new EnumAccess()).Dictionary;
            // The same simple name, Color, stays under two keys because the keys are full
            // qualified names.
            Assert.Equal(new[] { "Red", "Green" }, enums["Sample.Shapes.Color"]);
            Assert.Equal(new[] { "Black" }, enums["Sample.Paint.Color"]);
            // TotalArea and Describe come from the first partial declaration of Canvas, and Format
            // from the second, so three methods in total.
            Assert.Equal(3, Init(new ClassMethodsAccess()).Dictionary["Sample.Drawing.Canvas"].Count());
            Assert.Single(Init(new FieldAccess()).Dictionary["Sample.Drawing.Canvas"]);
            Assert.Single(Init(new PropertyAccess()).Dictionary["Sample.Drawing.Canvas"]);
            // Canvas declares no base type but still gets a key.
            Assert.Contains("Sample.Drawing.Canvas", Init(new ClassInheritanceAccess()).Dictionary.Keys);
        }

        [Fact]
        public void ReferenceFinder_GivesTheTypeThatEnclosesATypeArgumentList()
        {
            var tree = CSharpSyntaxTree.ParseText(Paint);
            // Paint contains exactly one type argument list, <Color>, so Single finds it. The
            // symbol enclosing it is the class Palette, which holds the field.
            var typeArguments = tree.GetRoot().DescendantNodes().OfType<TypeArgumentListSyntax>().Single();

            Assert.Equal("Palette", ReferenceFinder.GetArgumentsEnclosingSymbol(Compile(tree), typeArguments).Name);
        }
    }
}
