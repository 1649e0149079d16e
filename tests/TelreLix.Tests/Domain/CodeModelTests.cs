/*
 * Tests the domain model: metric definitions registered by the profile, per-layer metric values on
 * elements, the definition factory's layer rules, counting of namespace and type members, language
 * naming and serialization, and inheritance-based metrics. The factory is reached through
 * GetFactory as shared state. Tests that need definitions therefore clear it and register the
 * profile again first, and the shared collection keeps them from running alongside other tests
 * that use it.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.MetricProfile;
using Xunit;

namespace TelreLix.Tests.Domain
{
    [Collection("CodeModel")]
    public class CodeModelTests
    {
        /// <summary>
        /// Clearing the factory and then constructing MetricDefinitions registers the profile into
        /// the factory. Only that side effect matters here, and the constructed object itself is
        /// dropped.
        /// </summary>
        private static MetricDefinitionFactory RegisterProfile()
        {
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();
            factory.ClearFactory();
            new MetricDefinitions();
            return factory;
        }

        [Fact]
        public void ProfileMapsItsNamedArgumentsOntoTheDefinition()
        {
            MetricDefinition nos = RegisterProfile().GetDefinitionsOfLayer(MetricLayer.Method)["NOS"];

            Assert.Equal("NOS", nos.Abbreviation);
            Assert.Equal("Number of Statements", nos.Name);
            Assert.Equal("TODO", nos.Description);
            Assert.Equal(MetricLayer.Method, nos.Layer);
            // A separate GetFactory call also sees the profile's CodeModel-layer definitions.
            Assert.Contains("TC", MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(MetricLayer.CodeModel).Keys);
        }

        [Fact]
        public void MetricValuesAreStoredPerLayerAndUnknownAbbreviationsThrow()
        {
            MetricDefinitionFactory factory = RegisterProfile();
            var type = new TypeDefinition("A");
            var method = new MethodDefinition();
            // a definition registered after the element was made is still served
            factory.CreateDefinition("LATE", "Late", "", MetricLayer.Type, MetricType.Boolean, MetricDimension.Other, "0");

            type.SetMetricValue("WMC", 7);
            method.SetMetricValue("CC", 3);
            type.SetMetricValue("LATE", true);

            Assert.Equal(7, type.GetFloatMetricValue("WMC"));
            Assert.Equal(3, method.GetFloatMetricValue("CC"));
            Assert.True(type.GetBoolMetricValue("LATE"));
            Assert.Equal("7", type.MetricValues.Single(v => v.Definition.Abbreviation == "WMC").ValueAsString);
            // WMC is served for types but not for methods, so asking a method for it throws
            // instead of returning a value.
            Assert.Throws<MetricValueException>(() => method.GetFloatMetricValue("WMC"));
            Assert.Throws<MetricValueException>(() => type.SetMetricValue("XYZ", 1));
            Assert.Throws<MetricValueException>(() => type.GetBoolMetricValue("XYZ"));
            // When a default is given, an abbreviation unknown at the element's layer yields that
            // default instead of throwing.
            Assert.Equal(-1, method.GetFloatMetricValue("WMC", -1));
            Assert.True(type.GetBoolMetricValue("XYZ", true));
            // NOM is known at the type layer but never set, so the stored 0 wins over the default
            // -1. The default covers only unknown abbreviations.
            Assert.Equal(0, type.GetFloatMetricValue("NOM", -1));
        }

        [Fact]
        public void FactoryRegistersUnspecifiedOnEveryLayerAndRefusesDoubles()
        {
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();
            factory.ClearFactory();
            MetricLayer[] layers = { MetricLayer.CodeModel, MetricLayer.System, MetricLayer.Namespace, MetricLayer.Type };

            factory.CreateDefinition("U", "u", "", MetricLayer.Unspecified, MetricType.Float, MetricDimension.Other, "0");
            // An Unspecified definition is registered on the CodeModel, System, Namespace and Type
            // layers, but not on the Method layer.
            Assert.All(layers, layer => Assert.True(factory.GetDefinitionsOfLayer(layer).ContainsKey("U")));
            Assert.False(factory.GetDefinitionsOfLayer(MetricLayer.Method).ContainsKey("U"));

            // A second definition with an abbreviation that is already registered is refused.
            Assert.ThrowsAny<Exception>(() => factory.CreateDefinition("U", "u", "", MetricLayer.System, MetricType.Float, MetricDimension.Other, "0"));

            // without exception: an abbreviation known at one layer only is completed on the others
            MetricDefinition known = factory.CreateDefinition("N", "n", "", MetricLayer.Namespace, MetricType.Float, MetricDimension.Other, "0");
            // With the same abbreviation and layer, the existing definition is returned instead of
            // an exception.
            Assert.Same(known, factory.CreateDefinitionWithoutException("N", "n", "", MetricLayer.Namespace, MetricType.Float, MetricDimension.Other, "0"));
            factory.CreateDefinitionWithoutException("N", "n", "", MetricLayer.Unspecified, MetricType.Float, MetricDimension.Other, "0");
            Assert.All(layers, layer => Assert.True(factory.GetDefinitionsOfLayer(layer).ContainsKey("N")));
            // The Namespace layer keeps its original instance, so completing the other layers does
            // not replace it.
            Assert.Same(known, factory.GetDefinitionsOfLayer(MetricLayer.Namespace)["N"]);
        }

        [Fact]
        public void AssemblingAModelCountsItsElements()
        {
            RegisterProfile();
            var model = new CodeModel();
            var system = new SystemDefinition(model);
            var ns = new NamespaceDefinition { Name = "A", FullQualifiedName = "A" };
            system.AddBidirectional(ns);
            // Adding both ways also sets the namespace's System back-reference.
            Assert.Same(system, ns.System);
            // A system accepts namespaces this way, but a type is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => system.AddBidirectional(new TypeDefinition()));

            foreach (TypeType kind in new[] { TypeType.Class, TypeType.Class, TypeType.Interface, TypeType.Enum, TypeType.Delegate, TypeType.Struct })
            {
                ns.AddTypeDefinition(new TypeDefinition { Type = kind });
            }
            // Six types go in: two classes and one each of interface, enum, delegate and struct.
            // NumberOfTypes counts all six.
            Assert.Equal(new[] { 6, 2, 1, 1, 1, 1 }, new[] { ns.NumberOfTypes, ns.NumberOfClasses, ns.NumberOfInterfaces, ns.NumberOfEnums, ns.NumberOfDelegates, ns.NumberOfStructs });
            var shortNames = ns.AllMetrics().Select(d => d.ShortName).ToList();
            // NOC and NOOC are each listed once among the namespace's metrics.
            Assert.Equal(1, shortNames.Count(n => n == "NOC"));
            Assert.Equal(1, shortNames.Count(n => n == "NOOC"));
            Assert.Contains("TNOST", shortNames);

            var type = new TypeDefinition("T") { Type = TypeType.Class };
            type.AddMethodDefinition(new MethodDefinition { Visibility = MemberVisibility.Public });
            type.AddMethodDefinition(new MethodDefinition { Visibility = MemberVisibility.Public, IsPropertyGetter = true });
            var setter = new MethodDefinition { Visibility = MemberVisibility.Private, IsPropertySetter = true };
            type.AddMethodDefinition(setter);
            // The setter is added a second time.
            type.AddMethodDefinition(setter);
            // Four adds give 3 methods, so the repeated setter counts once. The accessors are the
            // getter and the setter (2), only the getter is a public accessor (1), and the plain
            // method plus the getter are public (2).
            Assert.Equal(new[] { 3, 2, 1, 2 }, new[] { type.NumberOfMethods, type.NumberOfAccessorMethods, type.NumberOfPublicAccessorMethods, type.NumberOfPublicMethods });

            var intType = new TypeDefinition("Int32");
            // Adding a field together with its type also links the two types both ways, as the
            // AccessedTypes and AccessingTypes checks show.
            type.AddFieldDefinitionWithTypeDependency(new FieldDefinition { Type = intType, Visibility = MemberVisibility.Public });
            type.AddFieldDefinitionWithTypeDependency(new FieldDefinition { Type = intType, Visibility = MemberVisibility.Private });
            Assert.Equal(1, type.NumberOfPublicAttributes);
            Assert.Equal(1, type.NumberOfPrivateAttributes);
            Assert.Contains(intType, type.AccessedTypes);
            Assert.Contains(type, intType.AccessingTypes);
            Assert.Contains(type.AllMetrics(), d => d.ShortName == "NOPRA" && d.LongName == "Number Of Private Attributes");
        }

        [Fact]
        public void ModelNamesItsLanguageAndANamespaceSerializes()
        {
            RegisterProfile();
            var model = new CodeModel();
            model.AddSystemDefinition(new SystemDefinition(model) { Language = "C#" });
            model.AddSystemDefinition(new SystemDefinition(model));
            // The systems' languages differ (C# against the second system's default), and the
            // model then reports "heterogenous".
            Assert.Equal("heterogenous", model.SourceLanguage);

            var stream = new MemoryStream();
            // DataContractSerializer writes FullQualifiedName as its own element, so the data
            // contract includes that member.
            new DataContractSerializer(typeof(NamespaceDefinition)).WriteObject(stream, new NamespaceDefinition { FullQualifiedName = "A" });
            Assert.Contains("<FullQualifiedName>A</FullQualifiedName>", Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void DerivedTypeMetricsFollowTheModel()
        {
            RegisterProfile();
            var root = new TypeDefinition("Root") { Type = TypeType.Class };
            var middle = new TypeDefinition("Middle") { Type = TypeType.Class };
            var leaf = new TypeDefinition("Leaf") { Type = TypeType.Class };
            root.AddDerivedType(middle);
            middle.AddDerivedType(leaf);
            middle.AddMethodDefinition(new MethodDefinition { CyclomaticComplexity = 4 });
            middle.AddMethodDefinition(new MethodDefinition { CyclomaticComplexity = 3 });
            // middle accesses root and leaf, and these two links give its coupling of 2.
            middle.AddAccessedTypeBidirectional(root);
            middle.AddAccessedTypeBidirectional(leaf);

            // WMC sums the complexities, 4 + 3 = 7, and AMW divides that by the two methods, 7 / 2
            // = 3.5.
            Assert.Equal(7, middle.WeightedMethodCount);
            Assert.Equal(3.5f, middle.AverageMethodWeight);
            // Depth counts ancestors from the root down (0, 1, 2), and height counts the longest
            // chain of descendants (2, 1, 0).
            Assert.Equal(new[] { 0, 1, 2 }, new[] { root.DepthOfInheritanceTree, middle.DepthOfInheritanceTree, leaf.DepthOfInheritanceTree });
            Assert.Equal(new[] { 2, 1, 0 }, new[] { root.HeightOfInheritanceTree, middle.HeightOfInheritanceTree, leaf.HeightOfInheritanceTree });
            Assert.Equal(2, middle.CouplingBetweenObjectClasses);
        }
    }
}
