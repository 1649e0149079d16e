/*
 * Loads the sample project with the Roslyn producer after a path to a project that does not exist.
 * It then checks namespaces, inheritance, parameter types, call dependencies, visibilities, source
 * spans and counting metrics. It also checks that the system totals match the model's groups and
 * that the model exports to both Famix formats.
 */
using System;
using System.IO;
using System.Linq;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker;
using TelreLix.Service.AstWalker.Roslyn;
using TelreLix.Service.ImportExport.Famix;
using Xunit;

namespace TelreLix.Tests.Roslyn
{
    [Collection("CodeModel")]
    public class RoslynCodeModelProducerTest
    {
        private static readonly string SamplePath = Path.Combine(AppContext.BaseDirectory, "Roslyn", "Sample", "Sample.csproj");

        [Fact]
        public void CreateCodeModel_ReadsTheSampleProject_AfterSkippingAMissingOne()
        {
            var model = new CodeModel();
            // The missing project comes first, so loading must go on to the real project after the
            // failure.
            var paths = new[] { Path.Combine(AppContext.BaseDirectory, "Missing.csproj"), SamplePath };

            new RoslynCodeModelProducer().CreateCodeModel(model, "Sample", "C#", new AssemblyContainer { AssemblyPaths = paths });

            var sample = (NamespaceDefinition)model.NamespaceGroup.Single(n => n.FullQualifiedName == "Sample");
            var shapes = model.NamespaceGroup.Single(n => n.FullQualifiedName == "Sample.Shapes");
            Assert.False(shapes.IsStub);
            Assert.Same(sample, shapes.ParentNameSpace);

            ITypeDefinition Type(string name) => model.TypeGroup.Single(t => t.FullQualifiedName == name);
            var shape = Type("Sample.Shapes.Shape");
            var square = Type("Sample.Shapes.Square");
            var canvas = (TypeDefinition)Type("Sample.Drawing.Canvas");
            Assert.Same(shape, square.BaseClass);
            Assert.Contains(Type("Sample.Shapes.IShape"), shape.ImplementedInterfaces);
            Assert.False(square.IsStub);
            // System.Object is not declared in the sample, so it appears only as a stub.
            Assert.True(Type("System.Object").IsStub);

            // an array parameter has its element type
            var totalArea = canvas.Methods.Single(m => m.Name == "TotalArea");
            Assert.Same(shape, totalArea.Parameters.Single(p => p.Name == "shapes").Type);
            var describe = canvas.Methods.Single(m => m.Name == "Describe");
            // Describe calls shape.Area() through IShape and calls Format, so both show up as
            // dependencies.
            Assert.Equal(new[] { "Area", "Format" }, describe.MethodDependencies.Select(d => d.CalledMethod.Name).OrderBy(n => n));

            // Each visibility follows the declared modifier: side is private and name is
            // protected.
            Assert.Equal(MemberVisibility.Private, square.Members.Single(f => f.Name == "side").Visibility);
            Assert.Equal(MemberVisibility.Protected, shape.Members.Single(f => f.Name == "name").Visibility);
            // Canvas has two properties, Count and the indexer.
            Assert.Equal(2, canvas.Properties.Count);

            // a type's source and lines; a partial type's code holds each of its declarations
            Assert.Equal(("Canvas.cs", 5, 25), (Path.GetFileName(canvas.FileName), canvas.StartLine, canvas.EndLine));
            Assert.StartsWith("public partial class Canvas", canvas.SourceCode.Code);
            Assert.Contains("private static string Format", canvas.SourceCode.Code);

            // Count get/set and the indexer's get, each counted once
            Assert.Equal(6, canvas.GetFloatMetricValue("NOM"));
            Assert.Equal(3, canvas.GetFloatMetricValue("NOAM"));
            Assert.Equal(2, canvas.GetFloatMetricValue("NOPAM"));
            // Sample declares no types itself, so these totals include Sample.Shapes and
            // Sample.Drawing: five types, three classes, one interface and one enum. TNOM is 12:
            // IShape 1, Shape 3 (Name get/set and Area), Square 2 (the constructor and Area), and
            // Canvas 6.
            Assert.Equal(new float[] { 5, 3, 1, 1, 12 }, new[] { "TNOT", "TNOC", "TNOI", "TNOE", "TNOM" }.Select(a => sample.GetFloatMetricValue(a)));

            // each derived type counted once; each element counted once in the system's totals
            Assert.Equal(1, shape.GetFloatMetricValue("NOC"));
            var system = model.Systems.Single();
            Assert.Equal(model.TypeGroup.Count, system.TotalNumberOfTypes);
            Assert.Equal(model.TypeGroup.Count(t => t.Type == TypeType.Class), system.TotalNumberOfClasses);
            Assert.Equal(model.MethodGroup.Count, system.TotalNumberOfMethods);
            // The root namespace has no parent, so it is left out of the namespace total.
            Assert.Equal(model.NamespaceGroup.Count(n => n.ParentNameSpace != null), system.TotalNumberOfNamespaces);

            // the model exports to Famix 2 and 3, methods with their signatures
            Assert.Equal("TotalArea(Shape[])", totalArea.Signature);
            // Both exports write to the same temporary file, and it is read after each export
            // before being overwritten.
            var file = Path.Combine(Path.GetTempPath(), "telrelix-roslyn-" + Guid.NewGuid() + ".mse");
            try
            {
                new ModelExporter(file, model).ExportCodeModelToFamix2(false);
                // In Famix 2, an invocation names the called method by its signature.
                Assert.Contains("(invokes 'Format(double)')", File.ReadAllText(file));
                new ModelExporter(file, model).ExportCodeModelToFamix3(false, false);
                Assert.Contains("(signature 'TotalArea(Shape[])')", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
