/*
 * Imports the shapes model and builds a dependency graph starting from one type. Whether the graph
 * starts at the base class or at the derived one, it holds the same two vertices and one
 * inheritance edge, and it asks for the tree layout.
 */
using System.Linq;
using TelreLix.Domain.Model;
using TelreLix.Tests.Famix;
using TelreLix.UI.Control.DependencyView.Graph;
using Xunit;

namespace TelreLix.Tests.DependencyView
{
    [Collection("CodeModel")]
    public class DependencyGraphTests
    {
        [Fact]
        public void TypeGraphHoldsTheTypeItsBaseClassesAndItsDerivedTypes()
        {
            ICodeModel model = FamixImportExportTest.ImportS3("Shapes.S3.mse");
            ITypeDefinition shape = model.TypeGroup.Single(t => t.FullQualifiedName == "Demo.Core.Shape");
            ITypeDefinition circle = model.TypeGroup.Single(t => t.FullQualifiedName == "Demo.Core.Circle");

            foreach (ITypeDefinition type in new[] { shape, circle })
            {
                // A fresh builder is made per type, so the second graph carries nothing over from
                // the first.
                var builder = new DependencyGraphFromTypeDefinitionBuilder();
                CodeModelGraph graph = builder.BuildGraph(type);

                Assert.Equal(new[] { "Circle", "Shape" }, graph.Vertices.Select(v => v.TypeName).OrderBy(n => n));
                Assert.Equal("Circle extends Shape", graph.Edges.Single().ID);
                Assert.Equal("Tree", builder.LayoutAlgorithmType);
            }
        }
    }
}
