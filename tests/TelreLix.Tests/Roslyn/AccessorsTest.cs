using System;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using SolutionDiagnostic.TestAnalyzer.Accessors;
using Xunit;

namespace TelreLix.Tests.Roslyn
{
    public class AccessorsTest
    {
        [Fact]
        public void InitDictionary_DescribesTheDeclarationsOfTheTree()
        {
            var tree = CSharpSyntaxTree.ParseText(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Roslyn", "Sample", "Shapes.cs")));
            var compilation = CSharpCompilation.Create("Sample", new[] { tree }, new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) });
            var semanticModel = compilation.GetSemanticModel(tree);
            Access Init(Access access)
            {
                access.InitDictionary(semanticModel, tree);
                return access;
            }

            var declarations = Init(new DeclarationAccess()).Dictionary["Shapes"].ToList();
            Assert.Equal(3, declarations.Count);
            Assert.StartsWith("Square is a class and has 3 members", declarations[2]);
            Assert.Equal(new[] { "Red", "Green" }, Init(new EnumAccess()).Dictionary["Color"]);
            Assert.Equal(new[] { "private double side" }, Init(new FieldAccess()).Dictionary["Square"]);
            var inheritance = Init(new ClassInheritanceAccess()).Dictionary;
            Assert.Equal(new[] { "Shapes.IShape" }, inheritance["Shape"]);
            Assert.Equal(new[] { "Shapes.Shape" }, inheritance["Square"]);
            Assert.Equal(new[] { " double Area ()" }, Init(new InterfaceAccess()).Dictionary["IShape"]);
            Assert.StartsWith("public override double Area ()", Init(new ClassMethodsAccess()).Dictionary["Square"].Single());
            Assert.StartsWith("public string Name { get", Init(new PropertyAccess()).Dictionary["Shape"].Single());
        }
    }
}
