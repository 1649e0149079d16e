/*
 * Joins two inputs: a FAMIX model read from an MSE file and a Gallio XML coverage report. Each
 * parsed module visits the model with the enhancer, which writes line (LC) and branch (BC)
 * coverage onto the matching types and methods. The test then checks the module totals and the
 * values written into the model.
 */
using System;
using System.IO;
using System.Linq;
using TelreLix.Domain.Model;
using TelreLix.Service.ImportExport.Importer.Famix;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using TelreLix.Tools.CoverageReportParser;
using Xunit;

namespace TelreLix.Tests.Coverage
{
    [Collection("CodeModel")]
    public class CoverageReportTest
    {
        private static readonly string DataDir = Path.Combine(AppContext.BaseDirectory, "Coverage", "Data");

        [Fact]
        public void CoverageReportIsSetOnTypesAndOverloadedMethods()
        {
            IMseParser parser = ParserFactory.CreateParser("Demo", new StreamReader(Path.Combine(DataDir, "Circle.mse")));
            // Wire runs after Parse, as in every S3 import in these tests, before the code model
            // is read.
            parser.Parse();
            parser.Wire();
            ICodeModel model = parser.CodeModel;

            var modules = new GallioReportParser().ParseXmlCoverageReport(File.OpenRead(Path.Combine(DataDir, "coverage.xml")));
            foreach (var module in modules)
            {
                module.Accept(new CodeModelCoverageEnhancerVisitor(model));
            }

            var module0 = modules.Single();
            Assert.Equal(50f, module0.LineCoverage);
            Assert.Equal(30f, module0.BranchCoverage);

            var circle = model.TypeGroup.Single(t => t.FullQualifiedName == "Demo.Core.Circle");
            Assert.Equal(75.5f, circle.GetFloatMetricValue("LC"));
            Assert.Equal(50f, circle.GetFloatMetricValue("BC"));
            // The same figure is read through the metric value and through the Metrics property,
            // so the two views must agree.
            Assert.Equal(75.5f, circle.Metrics.LineCoverage);

            // Area is overloaded, so each overload is picked by the type name of its single
            // parameter. Int32 gets 80/50 and Double gets 60/25, which shows that coverage lands
            // on the right overload.
            Func<string, IMethodDefinition> method = paramType => circle.Methods.Single(m => m.Name == "Area" && m.Parameters.Single().Type.Name == paramType);
            Assert.Equal(80f, method("Int32").GetFloatMetricValue("LC"));
            Assert.Equal(50f, method("Int32").GetFloatMetricValue("BC"));
            Assert.Equal(60f, method("Double").GetFloatMetricValue("LC"));
            Assert.Equal(25f, method("Double").Metrics.BranchCoverage);
            Assert.Equal(100f, circle.Methods.Single(m => m.Name == "Scale").GetFloatMetricValue("LC"));
            Assert.Equal(0f, circle.Methods.Single(m => m.Name == "ScaleAll").Metrics.LineCoverage);
            // a method read without declaredType has no return type to compare
            Assert.Equal(90f, circle.Methods.Single(m => m.Name == "Draw").GetFloatMetricValue("LC"));
        }
    }
}
