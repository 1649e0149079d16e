/*
 * Covers the FAMIX import and export paths. Two importers are used: the specification-3 parser
 * (ImportS3), which parses and then wires a model, and the regex-based Famix3Parser (ImportRx).
 * Both read from the Famix/Data folder beside the test binary. Export tests write Famix 3 or Famix
 * 2 MSE text to a uniquely named temporary file, check its text, and in one case read it back with
 * the regex parser, removing their files in a finally block. Other test classes reuse ImportS3.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.ImportExport.Famix;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.Model;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser;
using TelreLix.Service.ImportExport.Importer.Famix;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using Xunit;

namespace TelreLix.Tests.Famix
{
    [Collection("CodeModel")]
    public class FamixImportExportTest
    {
        /// <summary>
        /// Test data is resolved against the test binary's folder rather than the working
        /// directory.
        /// </summary>
        private static readonly string DataDir = Path.Combine(AppContext.BaseDirectory, "Famix", "Data");

        internal static ICodeModel ImportS3(string file)
        {
            IMseParser parser = ParserFactory.CreateParser("Demo", new StreamReader(Path.Combine(DataDir, file)));
            parser.Parse();
            parser.Wire();
            // This only checks that a status object exists after wiring; its content is not
            // examined.
            Assert.NotNull(parser.ParserStatus);
            return parser.CodeModel;
        }

        /// <summary>
        /// The regex parser reads a whole file by path in a single call.
        /// </summary>
        internal static ICodeModel ImportRx(string file)
        {
            return new Famix3Parser().ParseFile(Path.Combine(DataDir, file));
        }

        /// <summary>
        /// Single throws unless exactly one type has this full name, so a duplicate or a missing
        /// type fails the test here.
        /// </summary>
        private static ITypeDefinition Type(ICodeModel model, string fqn)
        {
            return model.TypeGroup.Single(t => t.FullQualifiedName == fqn);
        }

        [Fact]
        public void S3ParserThroughInterfaceBuildsModel()
        {
            var model = ImportS3("Shapes.S3.mse");

            var demo = model.Systems[0].Namespaces.Single(n => n.FullQualifiedName == "Demo");
            // Demo holds exactly one nested namespace, and its Name is the last segment of its
            // full name.
            var core = demo.NestedNamespaces.Single();
            Assert.Equal("Demo.Core", core.FullQualifiedName);
            Assert.Equal("Core", core.Name);
            Assert.Equal(new[] { "Circle", "Shape" }, core.Types.Select(t => t.Name).OrderBy(n => n));

            var shape = Type(model, "Demo.Core.Shape");
            var circle = Type(model, "Demo.Core.Circle");
            // After wiring, Circle's base class is the very Shape object held in the model.
            Assert.Same(shape, circle.BaseClass);
            Assert.Equal("src/Shape.cs", shape.FileName);
            Assert.Equal(2f, shape.GetFloatMetricValue("NOPA"));
            Assert.Equal(0.5f, shape.GetFloatMetricValue("TCC"));
            Assert.Equal(2f, circle.GetFloatMetricValue("WMC"));

            Assert.Equal(MemberVisibility.Private, circle.Members.Single(f => f.Name == "radius").Visibility);
            var area = circle.Methods.Single();
            Assert.Equal("x", area.Parameters.Single().Name);
            Assert.Equal("r2", area.LocalVariables.Single().Name);
            Assert.Equal("radius", area.AccessedMembers.Single().Name);
            Assert.Equal(4, area.Metrics.NumberOfStatements);
            Assert.Equal(2, area.Metrics.CyclomaticComplexity);
            Assert.Equal(6f, area.GetFloatMetricValue("LOC"));
        }

        [Fact]
        public void S3LexerKeepsTheLineBreakInsideAString()
        {
            // The string literal spans a line break, and the lexer yields it as one token with the
            // break kept.
            var lexer = new Lexer { TextReader = new StringReader("(FAMIX.Comment (content 'first line\nsecond line'))") };
            Assert.Contains("first line\nsecond line", lexer.Cast<object>());
        }

        [Fact]
        public void S3ParameterizedTypeIsTheGenericInstanceOfItsClassAndExports()
        {
            var model = ImportS3("Generic.S3.mse");
            var box = model.NamespaceGroup.Single(n => n.FullQualifiedName == "Demo").Types.Single(t => t.Name == "Box");
            var field = Type(model, "Demo.Shelf").Members.Single();
            // The field's type is the same object as Box's only generic instance.
            Assert.Same(field.Type, box.GenericInstances.Single());
            Assert.True(field.Type.IsGenericTypeInstance);

            // A GUID in the name keeps concurrent runs from sharing a file.
            var file = Path.Combine(Path.GetTempPath(), "telrelix-famix3-" + Guid.NewGuid() + ".mse");
            try
            {
                new ModelExporter(file, model).ExportCodeModelToFamix3(false, false);
                Assert.Contains("(FAMIX.ParameterizedType", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportedCodeModelsCompareEverySystem()
        {
            // Builds a model with one system per name, each system holding a single namespace of
            // that name.
            Func<string[], FamixImportCodeModel> model = namespaceNames =>
            {
                var codeModel = new FamixImportCodeModel();
                foreach (var name in namespaceNames)
                {
                    var system = new FamixImportSystemDefinition(codeModel);
                    system.AddNamespace(new FamixImportNamespaceDefinition(name, name[0]));
                    codeModel.AddSystemDefinition(system);
                }
                return codeModel;
            };

            Assert.False(model(new[] { "A", "B" }).Equals(model(new[] { "A", "C" })));
            // Equality compares the systems regardless of their order. Swapping A and B still
            // matches, while replacing B with C does not.
            Assert.True(model(new[] { "A", "B" }).Equals(model(new[] { "B", "A" })));
        }

        [Fact]
        public void RegexParserBuildsModelWithTotalsAndDisharmonies()
        {
            var model = ImportRx("Shapes.RX.mse");

            var demo = model.Systems[0].Namespaces.Single();
            var core = demo.NestedNamespaces.Single();
            Assert.Equal("Demo.Core", core.FullQualifiedName);

            var shape = Type(model, "Demo.Core.Shape");
            var circle = Type(model, "Demo.Core.Circle");
            Assert.Same(shape, circle.BaseClass);
            Assert.Equal(1f, shape.GetFloatMetricValue("NOC"));
            Assert.True(shape.IsAbstract);
            Assert.Equal(7f, shape.GetFloatMetricValue("WNOS"));
            Assert.Equal(0.5f, shape.GetFloatMetricValue("TCC"));
            Assert.Equal(2f, circle.GetFloatMetricValue("NOM"));
            Assert.Equal(1f, circle.GetFloatMetricValue("NOAM"));
            Assert.Equal(7f, circle.GetFloatMetricValue("LOC"));
            Assert.False(circle.GetBoolMetricValue("DataClass"));
            Assert.Equal(0f, circle.GetFloatMetricValue("NOBM"));

            var area = circle.Methods.Single(m => m.Name == "Area");
            Assert.True(area.IsConstructor);
            Assert.Equal(2f, area.GetFloatMetricValue("CC"));
            Assert.Equal(4f, area.GetFloatMetricValue("NOS"));
            Assert.False(area.GetBoolMetricValue("BM"));
            Assert.True(circle.Methods.Single(m => m.Name == "rename").IsPropertyGetter);

            Assert.Equal(4f, demo.GetFloatMetricValue("TNOM"));
            Assert.Equal(2f, core.GetFloatMetricValue("NOT"));
            Assert.Equal(7f, model.Systems[0].GetFloatMetricValue("TNOS"));
        }

        [Fact]
        public void RegexParserBuildsMissingParentNamespaceAndReadsNamesHoldingAttributeKeywords()
        {
            // Namespace names use :: in the input. The class 'containerList' has no container, and
            // the method 'declaredTypeChanged' has no declared type.
            var model = new Famix3Parser().Parse(
                "(\n(FAMIX.Namespace (id: 2) (name 'Demo::Core'))\n" +
                "(FAMIX.Class (id: 10) (name 'Shape') (container (ref: 2)))\n" +
                "(FAMIX.Class (id: 11) (name 'containerList'))\n" +
                "(FAMIX.Method (id: 30) (name 'declaredTypeChanged') (parentType (ref: 10)))\n)");

            var core = model.NamespaceGroup.Single(n => n.FullQualifiedName == "Demo.Core");
            // Only Demo::Core was declared, so its parent Demo was created, and a namespace named
            // DummyNamespace sits above Demo.
            Assert.Equal("Demo", core.ParentNameSpace.FullQualifiedName);
            Assert.Equal("DummyNamespace", core.ParentNameSpace.ParentNameSpace.Name);
            // A class without a container lands in DummyNamespace, and its name is read whole even
            // though it begins with the word container.
            Assert.Equal("containerList", Type(model, "DummyNamespace.containerList").Name);
            var method = Type(model, "Demo.Core.Shape").Methods.Single();
            Assert.Equal("declaredTypeChanged", method.Name);
            // A method name that holds declaredType did not set a return type.
            Assert.Null(method.ReturnType);
        }

        [Fact]
        public void Famix3ExportIsReadBackByRegexParser()
        {
            var file = Path.Combine(Path.GetTempPath(), "telrelix-famix3-" + Guid.NewGuid() + ".mse");
            try
            {
                var s3Model = ImportS3("Shapes.S3.mse");
                Type(s3Model, "Demo.Core.Circle").Methods.Single().SetMetricValue("LOC", 6.5f);
                new ModelExporter(file, s3Model).ExportCodeModelToFamix3(false, false);
                var text = File.ReadAllText(file);
                // The private visibility is written as a modifiers entry.
                Assert.Contains("(modifiers 'private')", text);

                // The exported file is read back by the other parser, so the exporter and the
                // regex parser must agree on the format.
                var model = ImportRx(file);
                var core = model.Systems[0].Namespaces.Single(n => n.Name == "Demo").NestedNamespaces.Single();
                Assert.Equal("Demo.Core", core.FullQualifiedName);
                var circle = Type(model, "Demo.Core.Circle");
                // Inheritance survives the round trip: Circle's base is again the Shape object,
                // this time of the new model.
                Assert.Same(Type(model, "Demo.Core.Shape"), circle.BaseClass);
                var area = circle.Methods.Single();
                Assert.Equal("Area", area.Name);
                Assert.Equal(4f, area.GetFloatMetricValue("NOS"));
                Assert.Equal(2f, area.GetFloatMetricValue("CC"));
                Assert.Equal(6f, circle.GetFloatMetricValue("LOC"));
                Assert.Equal(2f, circle.GetFloatMetricValue("WMC"));

                // the regex parser's model (a system without a name) exports again
                new ModelExporter(file, model).ExportCodeModelToFamix3(false, false);
                // The nested namespace is written back with :: between its parts.
                Assert.Contains("(name 'Demo::Core')", File.ReadAllText(file));

                // a constructor read without declaredType exports again
                new ModelExporter(file, ImportRx("Shapes.RX.mse")).ExportCodeModelToFamix3(false, false);
                // The constructor flag read by the regex parser is written back as a lowercase
                // boolean.
                Assert.Contains("(isConstructor true)", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Famix3ExportWritesGeneratedSourceOfATypeInTheGlobalNamespace()
        {
            var model = ImportS3("Shapes.S3.mse");
            var program = new TypeDefinition("Program") { FullQualifiedName = "Program", SourceCode = new SourceCode { Code = "class Program { }" } };
            // The program type goes into the _DEFAULT_ namespace provided by the S3 import, with
            // source text attached.
            model.Systems[0].Namespaces.Single(n => n.FullQualifiedName == "_DEFAULT_").AddTypeDefinition(program);

            var dir = Path.Combine(Path.GetTempPath(), "telrelix-famix3-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                new ModelExporter(Path.Combine(dir, "model.mse"), model).ExportCodeModelToFamix3(false, false);
                // the exporter joins the paths with a backslash
                var exported = Regex.Match(File.ReadAllText(Path.Combine(dir, "model.mse")), @"\(fileName '(GeneratedSource[^']*Program\.cs)'\)").Groups[1].Value;
                // The written file must hold exactly the attached source, apart from surrounding
                // whitespace.
                Assert.Equal("class Program { }", File.ReadAllText(dir + "\\" + exported).Trim());
            }
            finally
            {
                // Deletes every temp entry whose name starts with the folder's name. Where
                // backslash is not a path separator, the joined paths name sibling entries of that
                // kind rather than items inside the folder.
                foreach (var entry in Directory.GetFileSystemEntries(Path.GetTempPath(), Path.GetFileName(dir) + "*"))
                {
                    if (Directory.Exists(entry)) Directory.Delete(entry, true); else File.Delete(entry);
                }
            }
        }

        [Fact]
        public void Famix2ExportWritesElementsWithWellFormedNumbersFlagsAndBooleans()
        {
            var model = ImportS3("Shapes.S3.mse");
            var circle = Type(model, "Demo.Core.Circle");
            circle.IsDataClass = true;
            circle.SetMetricValue("LOC", 12.5f);
            circle.Methods.Single().SetMetricValue("LOC", 6.5f);
            circle.Metrics.AverageMethodWeight = 1.5f;

            var file = Path.Combine(Path.GetTempPath(), "telrelix-famix2-" + Guid.NewGuid() + ".mse");
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // German formatting uses a comma as the decimal separator, so the checks below
                // show that numbers are written independently of the current culture.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                new ModelExporter(file, model).ExportCodeModelToFamix2(false);
                var text = File.ReadAllText(file);

                Assert.StartsWith("(Moose.Model", text);
                Assert.Contains("(FAMIX.Class", text);
                Assert.Contains("(FAMIX.Method", text);
                Assert.Contains("(FAMIX.InheritanceDefinition", text);
                // The type's LOC comes out under the name WLOC, and each value is written with two
                // decimals after a point.
                Assert.Contains("(WLOC 12.50)", text);
                Assert.Contains("(LOC 6.50)", text);
                Assert.Contains("(AMW 1.50)", text);
                // Neither a second point inside a number nor a comma between digits may appear
                // anywhere.
                Assert.DoesNotMatch(new Regex(@"\d+\.\d+\.\d|\d,\d"), text);
                Assert.Contains("(DataClass true)", text);
                // Only DataClass was set, so none of the other class disharmony flags may read
                // true.
                Assert.DoesNotMatch(new Regex(@"(GodClass|BrainClass|RefusedParentBequest|TraditionBreaker) true"), text);
                Assert.Contains("(hasClassScope false)", text);
                Assert.Contains("(isConstructor false)", text);
                // Booleans are written lowercase, so .NET's True or False must not appear.
                Assert.DoesNotMatch(new Regex(@" (True|False)\)"), text);
            }
            finally
            {
                // The original culture is restored even when an assertion fails, so later tests
                // format as before.
                CultureInfo.CurrentCulture = culture;
                File.Delete(file);
            }
        }
    }
}
