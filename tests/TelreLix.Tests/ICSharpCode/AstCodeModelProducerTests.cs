using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker;
using TelreLix.Service.AstWalker.ICSharpCode;
using Xunit;

namespace TelreLix.Tests.ICSharpCode
{
    [Collection("CodeModel")]
    public class AstCodeModelProducerTests : IDisposable
    {
        /// <summary>
        /// Holds one of each kind of type: an interface, an abstract class with a nested class, a
        /// derived class, a struct, an enum and a static class. The namespace counts asserted below
        /// come from this mix, for example three classes (Shape, Circle, Util).
        /// </summary>
        private const string Sample = @"
namespace Sample.Shapes {
    public interface IShape { double Area(); }
    public abstract class Shape : IShape {
        public abstract double Area();
        public class Inner { }
    }
    public class Circle : Shape {
        private double radius = 1;
        public override double Area() { return 3.14 * radius * radius; }
    }
    public struct Point { public int X; public int Y; }
    public enum Color { Red, Green }
    public static class Util { public static int Twice(int x) { return 2 * x; } }
}";

        /// <summary>
        /// The Guid keeps the paths of separate instances from colliding. The text path gets a .dll
        /// name but is only written by the test that feeds in a non-assembly. File.Delete does not
        /// throw when that file was never created.
        /// </summary>
        private readonly string assemblyPath = Path.Combine(Path.GetTempPath(), "TelreLixSample-" + Guid.NewGuid() + ".dll");
        private readonly string textPath = Path.Combine(Path.GetTempPath(), "TelreLixNoAssembly-" + Guid.NewGuid() + ".dll");
        private readonly List<string> messages = new List<string>();
        private readonly List<string> namespaceMessages = new List<string>();

        public AstCodeModelProducerTests()
        {
            // Only the core library is referenced, because the sample uses nothing but primitive
            // types.
            var compilation = CSharpCompilation.Create("Sample", new[] { CSharpSyntaxTree.ParseText(Sample) },
                new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) },
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            var result = compilation.Emit(assemblyPath);
            // An assertion in the constructor fails every test and prints the compiler diagnostics
            // if the sample does not build.
            Assert.True(result.Success, string.Join("\n", result.Diagnostics));
        }

        public void Dispose()
        {
            File.Delete(assemblyPath);
            File.Delete(textPath);
        }

        /// <summary>
        /// Each call starts from a new CodeModel under the system name "Sample". The two lambdas
        /// append producer messages to the instance lists, so messages from more than one Load in
        /// the same test accumulate.
        /// </summary>
        private ICodeModel Load(params string[] paths)
        {
            return new AstCodeModelProducer().CreateCodeModel(new CodeModel(), "Sample", "C#",
                new AssemblyContainer { AssemblyPaths = paths },
                (sender, message) => messages.Add(message), null,
                (sender, message) => namespaceMessages.Add(message), null, null);
        }

        /// <summary>
        /// Single also asserts uniqueness: it throws when no type, or more than one type, has the
        /// full name.
        /// </summary>
        private static ITypeDefinition Type(ICodeModel model, string fullQualifiedName)
        {
            return model.TypeGroup.Single(t => t.FullQualifiedName == fullQualifiedName);
        }

        [Fact]
        public void AssemblyIsLoadedIntoSystemNamespacesAndTypesWithSourceAndMetrics()
        {
            var model = Load(assemblyPath);

            var system = Assert.Single(model.Systems);
            Assert.Equal("Sample", system.Name);
            var root = Assert.Single(system.Namespaces);
            // A predicate is used rather than Assert.Single because the root can nest more than
            // the Sample namespace.
            var sample = root.NestedNamespaces.Single(n => n.FullQualifiedName == "Sample");
            var shapes = Assert.Single(sample.NestedNamespaces);
            Assert.Equal("Sample.Shapes", shapes.FullQualifiedName);
            Assert.False(shapes.IsStub);
            // Inner is absent because nested types sit under their enclosing type, not the
            // namespace. The names are ordered so the check does not depend on load order.
            Assert.Equal(new[] { "Circle", "Color", "IShape", "Point", "Shape", "Util" }, shapes.Types.Select(t => t.Name).OrderBy(n => n));

            Assert.Equal(TypeType.Interface, Type(model, "Sample.Shapes.IShape").Type);
            Assert.Equal(TypeType.Struct, Type(model, "Sample.Shapes.Point").Type);
            Assert.Equal(TypeType.Enum, Type(model, "Sample.Shapes.Color").Type);
            var util = Type(model, "Sample.Shapes.Util");
            Assert.True(util.IsClass && util.IsStatic);
            var shape = Type(model, "Sample.Shapes.Shape");
            Assert.True(shape.IsClass && shape.IsAbstract && !shape.IsStatic);

            var circle = Type(model, "Sample.Shapes.Circle");
            // Assert.Same checks that the base class resolves to the very object held in the
            // model.
            Assert.Same(shape, circle.BaseClass);
            Assert.Contains(circle, shape.DerivedTypes);
            Assert.Equal(1, shape.GetFloatMetricValue("NOC"));
            // System.Object is not defined in the loaded assembly, so it is represented by a stub.
            Assert.True(shape.BaseClass.IsStub);
            Assert.Equal("System.Object", shape.BaseClass.FullQualifiedName);

            // Nested types are named with '+' between the outer and inner type names.
            var inner = Type(model, "Sample.Shapes.Shape+Inner");
            Assert.Same(shape, inner.EnclosingType);
            Assert.Equal(new[] { inner }, shape.NestedTypes);

            Assert.Equal(Source.Decompiled, circle.SourceCode.SourceOfCode);
            Assert.Equal(Language.CSharp, circle.SourceCode.CodeLanguage);
            Assert.Contains("public class Circle : Shape", circle.SourceCode.Code);
            Assert.Equal(circle.SourceCode.Code.Split('\n').Length, circle.EndLine);
            Assert.Equal(circle.EndLine, circle.GetFloatMetricValue("LOC"));

            // For Sample.Shapes: one struct (Point), three classes (Shape, Circle, Util), one
            // interface (IShape), and NODC of 1.
            Assert.Equal(1, shapes.GetFloatMetricValue("NOST"));
            Assert.Equal(3, shapes.GetFloatMetricValue("NOC"));
            Assert.Equal(1, shapes.GetFloatMetricValue("NOI"));
            Assert.Equal(1, shapes.GetFloatMetricValue("NODC"));
            Assert.Contains(circle.MetricValues, v => v.Definition.Abbreviation == "DataClass");
            Assert.Contains(circle.MetricValues, v => v.Definition.Abbreviation == "NOBM");

            Assert.Contains(messages, m => m.StartsWith("Parsing Assembly '" + assemblyPath));
            // Namespace messages use the short name "Shapes", not the full qualified name.
            Assert.Contains(namespaceMessages, m => m.StartsWith("Shapes start"));
        }

        [Fact]
        public void SecondLoadInSameProcessGivesSameModel()
        {
            // Loading twice checks that nothing from the first load leaks into the second. Every
            // type must be owned by the second model, and NOC must stay 1; it would read 2 if
            // Circle were registered as a derived type of Shape twice.
            var first = Load(assemblyPath);
            var second = Load(assemblyPath);

            Assert.Equal(first.TypeGroup.Select(t => t.FullQualifiedName).OrderBy(n => n),
                second.TypeGroup.Select(t => t.FullQualifiedName).OrderBy(n => n));
            Assert.All(second.TypeGroup, t => Assert.Same(second, t.Owner));
            Assert.Equal(first.NamespaceGroup.Count, second.NamespaceGroup.Count);
            Assert.Single(second.Systems.Single().Namespaces);
            Assert.Equal(1, Type(second, "Sample.Shapes.Shape").GetFloatMetricValue("NOC"));
        }

        [Fact]
        public void ReferencedTypesAreNamedAsTheirDefinitions()
        {
            // Two assemblies are emitted into one temporary folder, and User references Other.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "TelreLixReferences-" + Guid.NewGuid())).FullName;
            string otherPath = Path.Combine(folder, "Other.dll");
            string userPath = Path.Combine(folder, "User.dll");
            var references = new List<MetadataReference> { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) };
            var options = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary);
            // Other declares Top in the global namespace and two nested classes that share the
            // simple name Inner under different outer types, so lookup by simple name alone would
            // be ambiguous.
            var other = CSharpCompilation.Create("Other", new[] { CSharpSyntaxTree.ParseText(
                "public class Top { } namespace Lib { public class A { public class Inner { } } public class B { public class Inner { } } }") }, references, options);
            // ToMetadataReference links User to Other in memory so that User compiles. Both are
            // still emitted to files for loading.
            references.Add(other.ToMetadataReference());
            var user = CSharpCompilation.Create("User", new[] { CSharpSyntaxTree.ParseText(
                "namespace Use { public class X : Top { } public class Y : Lib.A.Inner { } public class Z : Lib.B.Inner { } }") }, references, options);
            try
            {
                Assert.True(other.Emit(otherPath).Success && user.Emit(userPath).Success);

                var model = Load(userPath, otherPath);

                // Top comes from the global namespace, so its full name has no prefix. Each base
                // class must be the same object as the definition loaded from Other.dll.
                Assert.Same(Type(model, "Top"), Type(model, "Use.X").BaseClass);
                Assert.Same(Type(model, "Lib.A+Inner"), Type(model, "Use.Y").BaseClass);
                Assert.Same(Type(model, "Lib.B+Inner"), Type(model, "Use.Z").BaseClass);
            }
            finally
            {
                // The recursive delete removes both DLLs even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PathThatIsNotAnAssemblyIsSkipped()
        {
            // Plain text written under a .dll name.
            File.WriteAllText(textPath, "no assembly");

            // The invalid path is given first, so the real assembly must still load after the
            // failure is reported.
            var model = Load(textPath, assemblyPath);

            Assert.Contains(messages, m => m.StartsWith("Failed to analyse Assembly '" + textPath));
            Assert.Contains(model.TypeGroup, t => t.FullQualifiedName == "Sample.Shapes.Circle");
        }
    }
}
