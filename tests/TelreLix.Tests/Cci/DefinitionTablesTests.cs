/*
 * Exercises the static lookup tables that the CCI walker fills. Methods are keyed by internal key
 * and named by signature, types are created on demand as stubs, and namespaces are keyed by full
 * qualified name. The tables are static and shared, so each test starts from the state the
 * constructor leaves behind.
 */
using System;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci;
using TelreLix.Service.AstWalker.Cci.Definition;
using Xunit;

namespace TelreLix.Tests.Cci
{
    [Collection("CodeModel")]
    public class DefinitionTablesTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so this constructor runs before each test.
        /// </summary>
        public DefinitionTablesTests()
        {
            new CciAstCodeModelProducer(); // clears the CCI tables, as each run of the program does
        }

        [Fact]
        public void MethodTableNamesAndKeepsMethodsWithParameters()
        {
            var type = new CciTypeDefinition { Name = "Calc", FullQualifiedName = "N.Calc" };
            var int32 = new CciTypeDefinition { Name = "Int32", FullQualifiedName = "System.Int32" };
            var method = new CciMethodDefinition { Name = "Add", InternalKey = 7 };
            type.AddMethodDefinition(method);
            method.AddParameterDefinitionWithTypeDependency(new ParameterDefinition { Name = "a", Type = int32 });
            method.AddParameterDefinitionWithTypeDependency(new ParameterDefinition { Name = "b", Type = int32 });
            method.AddReturnTypeDefinitionWithTypeDependency(int32);

            MethodTable.AddMethodDefinition(method);

            // The name is the method name, then the parameter type full names in parentheses
            // separated by spaces, then a colon and the return type, then two colons and the
            // declaring type.
            Assert.Equal("Add( System.Int32 System.Int32 ):System.Int32::N.Calc", MethodTable.GetMethodFullQualifiedName(method));
            Assert.Same(method, MethodTable.FindOrCreateMethodDefinitionByInternalKey(7));
            // A method that is already registered is refused rather than replaced.
            Assert.Throws<ArgumentException>(() => MethodTable.AddMethodDefinition(method));
        }

        [Fact]
        public void TypeTableFindsOrCreatesStubTypesByKey()
        {
            // Key 42 is unknown here, so a new type is made and flagged as both stub and new.
            CciTypeDefinition type = TypeTable.FindOrCreateTypeByInternalKey(42);

            Assert.True(type.IsStub && type.IsNew);
            Assert.Equal(42u, type.InternalKey);
            Assert.Same(type, TypeTable.FindOrCreateTypeByInternalKey(42));
            Assert.Contains(type, TypeTable.GetAllStubTypes());
            type.IsStub = false;
            // The stub list follows the flag's current value, while the type stays in the full
            // list.
            Assert.DoesNotContain(type, TypeTable.GetAllStubTypes());
            Assert.Contains(type, TypeTable.GetAllTypes());
        }

        [Fact]
        public void NamespaceTableKeepsOneNamespacePerFullQualifiedName()
        {
            var ns = new NamespaceDefinition { Name = "B", FullQualifiedName = "A.B" };
            NamespaceTable.AddNamespaceDefinition(ns);

            Assert.Same(ns, NamespaceTable.FindNamespaceByFullQualifiedName("A.B"));
            // Adding "A.B" makes no entry for its parent "A", because lookup is by exact full name
            // only.
            Assert.Null(NamespaceTable.FindNamespaceByFullQualifiedName("A"));
            Assert.Throws<ArgumentException>(() => NamespaceTable.AddNamespaceDefinition(new NamespaceDefinition { FullQualifiedName = "A.B" }));
            Assert.Throws<ArgumentNullException>(() => NamespaceTable.AddNamespaceDefinition(null));
        }
    }
}
