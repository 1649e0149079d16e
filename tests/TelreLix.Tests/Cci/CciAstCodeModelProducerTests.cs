/*
 * Checks the CCI-based producer in two ways: building a model from a real assembly on disk, and
 * mapping CCI member visibilities onto the model's own visibility enum. Both tests sit in the
 * shared "CodeModel" collection, so xUnit runs them one after another with the other tests that
 * use the same static tables.
 */
using System;
using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker;
using TelreLix.Service.AstWalker.Cci;
using Xunit;

namespace TelreLix.Tests.Cci
{
    [Collection("CodeModel")]
    public class CciAstCodeModelProducerTests
    {
        [Fact]
        public void CreateCodeModelOnAnAssemblyGivesTheModelWithItsSystem()
        {
            // Reads the assembly that contains the producer itself, so the test needs no separate
            // input file.
            var assemblies = new AssemblyContainer { AssemblyPaths = new[] { typeof(CciAstCodeModelProducer).Assembly.Location } };

            ICodeModel model = new CciAstCodeModelProducer().CreateCodeModel(new CodeModel(), "Cci", "C#", assemblies);

            ISystemDefinition system = Assert.Single(model.Systems);
            Assert.Equal("Cci", system.Name);
            Assert.Equal("RootNamespace", Assert.Single(system.Namespaces).FullQualifiedName);
        }

        [Fact]
        public void MapVisibilityKeepsEachCciVisibility()
        {
            var model = new CodeModel();
            var creator = new NamespaceCreator(model, new SystemDefinition(model));

            foreach (TypeMemberVisibility visibility in Enum.GetValues<TypeMemberVisibility>())
            {
                // Enum.Parse throws when MemberVisibility has no member of the same name, so the
                // loop also proves that every CCI visibility has a namesake.
                Assert.Equal(Enum.Parse<MemberVisibility>(visibility.ToString()), creator.MapVisibility(visibility));
            }
        }
    }
}
