/*
 * Finds or creates namespace definitions in the model, keyed by full qualified name in the shared
 * NamespaceTable, so that a namespace mentioned by several assemblies or type references gets one
 * entry. One overload works from metadata namespace handles and the other from a dotted name
 * string. Both create a missing namespace as a stub and recursively create its parents, ending at
 * a single entry named "RootNamespace". GetNamespaceName builds the dotted full name the metadata
 * overload uses as its key.
 */
using ICSharpCode.Decompiler;
using ICSharpCode.Decompiler.TypeSystem;
using log4net;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Utility;

namespace TelreLix.Service.AstWalker.ICSharpCode {

    public class NamespaceCreator : AbstractModelArtifactCreator {

        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(NamespaceCreator));

        /// <summary>
        /// Handles passed to this class must come from this reader's assembly, because it resolves
        /// both names and parent handles.
        /// </summary>
        private System.Reflection.Metadata.MetadataReader currentMetadatReader = null;

        public NamespaceCreator(ICodeModel model, SystemDefinition currentSystem, System.Reflection.Metadata.MetadataReader currentMetadatReader) : base(model, currentSystem) {
            this.currentMetadatReader = currentMetadatReader;
        }

        /// <summary>
        /// New entries start as stubs; it is up to the caller to clear IsStub when the namespace is
        /// actually defined.
        /// </summary>
        public NamespaceDefinition FindOrCreateNamespaceAsStub(System.Reflection.Metadata.NamespaceDefinition namespaceDeclaration) {
            var fullQualifiedName = GetNamespaceName(namespaceDeclaration);
            var namespaceName = currentMetadatReader.GetString((namespaceDeclaration.Name));
            NamespaceDefinition nsDef = null;
            // The metadata root has an empty name, and every assembly's root maps to the one
            // shared "RootNamespace" entry; only this root is added to the system directly, while
            // the others hang beneath it.
            if (namespaceName.Equals("")) {
                nsDef = NamespaceTable.FindNamespaceByFullQualifiedName("RootNamespace");
                if (nsDef == null) {
                    nsDef = new NamespaceDefinition() {
                        Name = "RootNamespace",
                        FullQualifiedName = "RootNamespace",
                        IsStub = true,
                        Owner = model
                    };
                    NamespaceTable.AddNamespaceDefinition(nsDef);
                    system.AddNamespace(nsDef);
                    model.AddNamespaceToNamespaceGroup(nsDef);
                }
            } else {
                nsDef = NamespaceTable.FindNamespaceByFullQualifiedName(fullQualifiedName);
                if (nsDef == null) {
                    nsDef = new NamespaceDefinition() {
                        Name = namespaceName,
                        FullQualifiedName = fullQualifiedName,
                        IsStub = true,
                        Owner = model
                    };
                    // It is registered before its parent is resolved; the recursion climbs the
                    // Parent handles and stops at the first ancestor already in the table or at
                    // the root.
                    NamespaceTable.AddNamespaceDefinition(nsDef);
                    var outerNamespace = FindOrCreateNamespaceAsStub(currentMetadatReader.GetNamespaceDefinition(namespaceDeclaration.Parent));
                    // The link is set in both directions, child to parent and parent to child.
                    nsDef.ParentNameSpace = outerNamespace;
                    outerNamespace.AddNameSpaceDefinition(nsDef);
                    model.AddNamespaceToNamespaceGroup(nsDef);
                }
            }
            return nsDef;
        }

        /// <summary>
        /// Used for type references, which carry only a namespace string. For example,
        /// "Foo.Bar.Baz" becomes Name "Baz" under "Foo.Bar", which becomes "Bar" under "Foo", which
        /// sits under "RootNamespace".
        /// </summary>
        public NamespaceDefinition FindOrCreateNamespaceAsStub(string namespaceFullQualifiedName) {
            NamespaceDefinition nsDef = null;
            string namespaceName = namespaceFullQualifiedName;
            if (namespaceName.Contains(".")) {
                namespaceName = namespaceName.Substring(namespaceName.LastIndexOf(".") + 1);
                nsDef = NamespaceTable.FindNamespaceByFullQualifiedName(namespaceFullQualifiedName);
                if (nsDef == null) {
                    nsDef = new NamespaceDefinition() {
                        Name = namespaceName,
                        FullQualifiedName = namespaceFullQualifiedName,
                        IsStub = true,
                        Owner = model
                    };
                    NamespaceTable.AddNamespaceDefinition(nsDef);
                    model.AddNamespaceToNamespaceGroup(nsDef);
                    // The last segment is stripped, and the recursion continues until no dot is
                    // left.
                    var outerNamespace = FindOrCreateNamespaceAsStub(namespaceFullQualifiedName.Substring(0,
                                                                                                         namespaceFullQualifiedName.LastIndexOf(".")));
                    outerNamespace.AddNameSpaceDefinition(nsDef);
                }
            } else {
                // With no dot the name is top-level, so its parent is the "RootNamespace" entry,
                // which is created if absent.
                nsDef = NamespaceTable.FindNamespaceByFullQualifiedName(namespaceFullQualifiedName);
                if (nsDef == null) {
                    nsDef = new NamespaceDefinition() {
                        Name = namespaceName,
                        FullQualifiedName = namespaceFullQualifiedName,
                        IsStub = true,
                        Owner = model
                    };
                    NamespaceTable.AddNamespaceDefinition(nsDef);
                    var outerNamespace = FindOrCreateNamespaceAsStub("RootNamespace");
                    nsDef.ParentNameSpace = outerNamespace;
                    outerNamespace.AddNameSpaceDefinition(nsDef);
                    model.AddNamespaceToNamespaceGroup(nsDef);
                }
            }
            return nsDef;
        }

        /// <summary>
        /// Joins the names up the parent chain; for example, Bar inside Foo gives "Foo.Bar", and
        /// the root itself gives its empty name.
        /// </summary>
        public string GetNamespaceName(System.Reflection.Metadata.NamespaceDefinition unitNamespace) {
            if (unitNamespace.Parent.IsNil) {
                return currentMetadatReader.GetString(unitNamespace.Name);
            } else {
                var parentName = GetNamespaceName(currentMetadatReader.GetNamespaceDefinition(unitNamespace.Parent));
                // A top-level namespace's parent is the root with its empty name, so only the
                // namespace's own name is returned; without this check, every full name would
                // start with a dot.
                if (parentName.Equals("")) {
                    return currentMetadatReader.GetString(unitNamespace.Name);
                }
                return parentName +
                       "." +
                       currentMetadatReader.GetString(unitNamespace.Name);
            }
        }
    }
}
