/*
 * Turns metadata type definitions, type references and generic instantiations into entries of the
 * shared TypeTable, keyed by reflection name. It attaches each entry to the model, to its
 * namespace or declaring type, and to its base class. Types defined in the current assembly are
 * filled once with their flags, kind, base type, C# source text and a LOC metric. A type that is
 * only referenced gets a stub marked as a class, which is filled in if its definition with the
 * same name is met later. The overloads call each other recursively for declaring, nested and base
 * types, and the NamespaceCreator supplies the namespaces.
 */
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System.Reflection.Metadata;
using TelreLix.Service.AstWalker.ICSharpCode.Definition;
using ICSharpCode.Decompiler.Solution;
using ICSharpCode.Decompiler.CSharp;
using ICSharpCode.Decompiler;
using TelreLix.Service.AstWalker.Utility;
using System.Reflection;
using log4net;
using TelreLix.Domain.CodeModel;
using TypeDefinition = System.Reflection.Metadata.TypeDefinition;

namespace TelreLix.Service.AstWalker.ICSharpCode {
    public class TypeCreator : AbstractModelArtifactCreator {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(TypeCreator));
        private NamespaceCreator namespaceCreator = null;
        private MetadataReader currentMetadataReader = null;
        /// <summary>
        /// The factory is built over the same reader and handed to TypeTable, which uses it to
        /// create entries it does not yet hold.
        /// </summary>
        private ITypeFactory typeFactory;

        global::ICSharpCode.Decompiler.CSharp.CSharpDecompiler decompiler;

        public TypeCreator(ICodeModel model, SystemDefinition system, NamespaceCreator namespaceCreator, MetadataReader metadataReader, global::ICSharpCode.Decompiler.CSharp.CSharpDecompiler decompiler) : base(model, system) {
            this.namespaceCreator = namespaceCreator;
            this.currentMetadataReader = metadataReader;
            this.typeFactory = new TelreLix.Service.AstWalker.ICSharpCode.Definition.TypeFactory(metadataReader);
            this.decompiler = decompiler;
        }

        /// <summary>
        /// Nested types come out as "Outer+Inner" and generic ones with a backtick arity such as
        /// "List`1", matching the names the TypeReference overload builds, so a definition and the
        /// references to it share one entry.
        /// </summary>
        public ITypeDefinition FindOrCreateType(TypeDefinition astTypeDefinition) {
            var fqName = astTypeDefinition.GetFullTypeName(currentMetadataReader);
            var reflectionName = fqName.ReflectionName;
            LOGGER.Debug(string.Format("FindOrCreateType Type is '{0}  generic? {1}", reflectionName, (astTypeDefinition.GetGenericParameters().Count > 0)));
            var typeDef = TypeTable.FindOrCreateTypeByFullQualifiedName(reflectionName, typeFactory);
            // The body runs only for a new entry or for a stub left by a reference; a type that is
            // already filled goes straight to the nested-type loop.
            if (typeDef.Owner == null || typeDef.IsStub) {

                typeDef.Owner = model;
                // IsStub is cleared before any recursion, so when a nested type resolves its
                // declaring type and that type loops back over its nested types, the repeat call
                // skips this block and the recursion ends.
                typeDef.IsStub = false;
                (typeDef as ICSharpCodeTypeDefinition).OriginalTypeDefinition = astTypeDefinition;
                StoreSourceCode(fqName, typeDef);
                typeDef.Name = fqName.Name;

                typeDef.IsAbstract = IsAbstract(astTypeDefinition);
                typeDef.IsGeneric = (astTypeDefinition.GetGenericParameters().Count > 0);
                typeDef.IsSealed = IsSealed(astTypeDefinition);
                typeDef.IsStatic = IsStatic(astTypeDefinition);

                SetTypeType(astTypeDefinition, typeDef);

                SetSuperType(astTypeDefinition, typeDef);

                // A nested type is attached to its declaring type, and only a top-level type to
                // its namespace.
                var decalringTypeHandle = astTypeDefinition.GetDeclaringType();
                if (!decalringTypeHandle.IsNil) {
                    var outerTypeDef = FindOrCreateType(currentMetadataReader.GetTypeDefinition(decalringTypeHandle));
                    outerTypeDef.AddNestedTypeDefinition(typeDef);
                } else {
                    var ns = namespaceCreator.FindOrCreateNamespaceAsStub(currentMetadataReader.GetNamespaceDefinition(astTypeDefinition.NamespaceDefinition));
                    ns.AddTypeDefinition(typeDef);
                }
                // Only System.Exception itself is flagged here; derived exception types are not
                // marked in this method.
                if (typeDef.FullQualifiedName.Equals("System.Exception")) {
                    typeDef.IsException = true;
                }
                model.AddTypeToTypeGroup(typeDef);
            }

            // This loop runs even when the type was already filled.
            foreach (var nestedTypeHandle in astTypeDefinition.GetNestedTypes()) {
                var nestedTypeDef = FindOrCreateType(currentMetadataReader.GetTypeDefinition(nestedTypeHandle));
                typeDef.AddNestedTypeDefinition(nestedTypeDef);
            }

            return typeDef;
        }

        /// <summary>
        /// If generating the text fails, the error message is stored as the code, so the type still
        /// gets source text and a line count.
        /// </summary>
        private void StoreSourceCode(global::ICSharpCode.Decompiler.TypeSystem.FullTypeName fullQualifiedName, ITypeDefinition typeDefinition) {
            var source = new SourceCode();
            source.CodeLanguage = Language.CSharp;
            source.SourceOfCode = Source.Decompiled;

            try {
                source.Code = decompiler.DecompileType(fullQualifiedName).ToString();
            } catch (System.Exception ex) {
                LOGGER.Warn($"Decompiling IL to C# Source for type '{typeDefinition.FullQualifiedName}' failed: {ex.Message}", ex);
                source.Code = $"Decompiling IL to C# Source for type '{typeDefinition.FullQualifiedName}' failed: {ex.Message}";
            }
            typeDefinition.SourceCode = source;
            // The lines are those of the generated text; for example, code containing two newlines
            // gives EndLine 3 and LOC 3.
            typeDefinition.StartLine = 1;
            typeDefinition.EndLine = GetNumberOfLines(source.Code);
            typeDefinition.SetMetricValue("LOC", typeDefinition.EndLine);

        }

        /// <summary>
        /// Resolves a generic instantiation to its generic type and drops the type arguments; for
        /// example, a base class Base&lt;int&gt; maps to the Base`1 entry. A specification with no
        /// generic type, or one pointing to any other handle kind, throws.
        /// </summary>
        public ITypeDefinition FindOrCreateType(TypeSpecification astTypeDef) {
            var genericType = astTypeDef.GetGenericType(currentMetadataReader);
            if (!genericType.IsNil) {
                ITypeDefinition typeDef = null;
                if (genericType.Kind == HandleKind.TypeReference) {
                    var handle = (TypeReferenceHandle)genericType;
                    var typeReference = currentMetadataReader.GetTypeReference(handle);
                    typeDef = FindOrCreateType(typeReference);
                } else if (genericType.Kind == HandleKind.TypeDefinition) {
                    var handle = (TypeDefinitionHandle)genericType;
                    var typeDefinition = currentMetadataReader.GetTypeDefinition(handle);
                    typeDef = FindOrCreateType(typeDefinition);
                } else {
                    throw new System.Exception("geht nicht");
                }
                return typeDef;
            }
            throw new System.Exception("geht nicht");
        }

        /// <summary>
        /// Nested references build their name from the resolution scope, for example "Outer" plus
        /// "Inner" gives "Outer+Inner"; otherwise the name is namespace-dot-name, or the bare name
        /// when the namespace is empty.
        /// </summary>
        public ITypeDefinition FindOrCreateType(TypeReference astTypeDef) {
            var astTypeName = currentMetadataReader.GetString(astTypeDef.Name);
            var namepaceName = currentMetadataReader.GetString(astTypeDef.Namespace);
            var typeName = astTypeDef.ResolutionScope.Kind == HandleKind.TypeReference
                ? ((TypeReferenceHandle)astTypeDef.ResolutionScope).GetFullTypeName(currentMetadataReader).ReflectionName + "+" + astTypeName
                : (namepaceName.Length == 0 ? astTypeName : namepaceName + "." + astTypeName);

            LOGGER.Debug("FindOrCreateType Type is '" + typeName);
            var typeDef = TypeTable.FindOrCreateTypeByFullQualifiedName(typeName, typeFactory);
            // Only a brand-new entry is touched, so a reference to a type that is already defined
            // or already stubbed leaves it as it is.
            if (typeDef.Owner == null) {

                typeDef.Owner = model;
                typeDef.IsStub = true;
                typeDef.Name = astTypeName;
                // just stub
                typeDef.Type = TypeType.Class;
                // just stub

                var ns = namespaceCreator.FindOrCreateNamespaceAsStub(namepaceName);
                ns.AddTypeDefinition(typeDef);

                model.AddTypeToTypeGroup(typeDef);
            }
            return typeDef;
        }

        /// <summary>
        /// The checks run in this order and the first match wins; anything unmatched falls back to
        /// Class.
        /// </summary>
        private void SetTypeType(TypeDefinition astTypeDefinition, ITypeDefinition typeDefinition) {
            if (IsClass(astTypeDefinition)) {
                typeDefinition.Type = TypeType.Class;
            } else if (IsInterface(astTypeDefinition)) {
                typeDefinition.Type = TypeType.Interface;
            } else if (IsEnum(astTypeDefinition)) {
                typeDefinition.Type = TypeType.Enum;
            } else if (IsDelegate(astTypeDefinition)) {
                typeDefinition.Type = TypeType.Delegate;
            } else if (IsStruct(astTypeDefinition)) {
                typeDefinition.Type = TypeType.Struct;
            } else if (IsValueType(astTypeDefinition)) {
                typeDefinition.Type = TypeType.ValueType;
            } else {
                typeDefinition.Type = TypeType.Class;
            }
        }

        private bool IsClass(TypeDefinition typeDefinition) {
            return ((typeDefinition.Attributes & TypeAttributes.NotPublic) != 0);
        }

        private bool IsInterface(TypeDefinition typeDefinition) {
            return ((typeDefinition.Attributes & TypeAttributes.ClassSemanticsMask) != 0);
        }

        private bool IsEnum(TypeDefinition typeDefinition) {
            return typeDefinition.IsEnum(currentMetadataReader);
        }

        private bool IsDelegate(TypeDefinition typeDefinition) {
            return typeDefinition.IsDelegate(currentMetadataReader);
        }

        private bool IsValueType(TypeDefinition typeDefinition) {
            return typeDefinition.IsValueType(currentMetadataReader);
        }

        public bool IsStruct(TypeDefinition typeDefinition) {
            return IsValueType(typeDefinition) && !IsEnum(typeDefinition);
        }

        private bool IsAbstract(TypeDefinition typeDefinition) {
            return ((typeDefinition.Attributes & TypeAttributes.Abstract) != 0);
        }

        private bool IsSealed(TypeDefinition typeDefinition) {
            return ((typeDefinition.Attributes & TypeAttributes.Sealed) != 0);
        }

        /// <summary>
        /// C# static classes appear in metadata as both abstract and sealed.
        /// </summary>
        private bool IsStatic(TypeDefinition typeDefinition) {
            return IsAbstract(typeDefinition) && IsSealed(typeDefinition);
        }

        /// <summary>
        /// A type without a base type, such as an interface, has a nil handle and gets no
        /// superclass link.
        /// </summary>
        private void SetSuperType(TypeDefinition typeDefinition, ITypeDefinition currentTypeDefinition) {
            EntityHandle baseType = typeDefinition.BaseType;
            if (!baseType.IsNil) {
                ITypeDefinition superClass = null;
                if (baseType.Kind == HandleKind.TypeReference) {
                    var handle = (TypeReferenceHandle)baseType;
                    var typeReference = currentMetadataReader.GetTypeReference(handle);
                    superClass = FindOrCreateType(typeReference);
                } else if (baseType.Kind == HandleKind.TypeDefinition) {
                    var handle = (TypeDefinitionHandle)baseType;
                    var baseTypeDefinition = currentMetadataReader.GetTypeDefinition(handle);
                    superClass = FindOrCreateType(baseTypeDefinition);
                } else {
                    var typeSpec = currentMetadataReader.GetTypeSpecification((TypeSpecificationHandle)baseType);
                    superClass = FindOrCreateType(typeSpec);
                }
                LOGGER.Debug("Type '" + currentTypeDefinition.FullQualifiedName + "' is derived from '" + superClass?.FullQualifiedName + "'");
                // This runs once per filled derived type, so NumberOfChildren counts the direct
                // subclasses seen across all assemblies.
                superClass.Metrics.NumberOfChildren++;
                currentTypeDefinition.BaseClass = superClass;
                superClass.AddDerivedType(currentTypeDefinition);
            }
        }

        /// <summary>
        /// Counts newline characters plus one: "a\nb" gives 2, an empty string gives 1, and a
        /// trailing newline adds a line, so "a\n" gives 2.
        /// </summary>
        private static int GetNumberOfLines(string s) {
            int numberOfLines = 0;
            foreach (char c in s) {
                if (c == '\n')
                    numberOfLines++;
            }
            return numberOfLines + 1;
        }
    }
}
