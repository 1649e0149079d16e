/*
 * Builds a code model from compiled assemblies. CreateCodeModel resets the shared type, namespace
 * and metric tables and adds one system definition. It then walks each assembly's metadata
 * namespace tree from its root, using a NamespaceCreator and TypeCreator that are rebuilt for
 * every assembly because both hold that assembly's MetadataReader. CreateNamespaceDefinition
 * recurses through nested namespaces and hands every type handle to the TypeCreator, which fills
 * the model. Once all assemblies are read, three visitors run over the whole model, and progress
 * goes to the debug log and to the optional informer callbacks, each of which may be null.
 */
using ICSharpCode.Decompiler.CSharp.Syntax;
using ICSharpCode.Decompiler.CSharp.Syntax.PatternMatching;
using ICSharpCode.Decompiler.CSharp;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using ICSharpCode.Decompiler.Metadata;
using System.Reflection;
using System;
using log4net;
using log4net.Layout;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using log4net.Repository;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Service.AstWalker.MetricProfile;
using TelreLix.Service.AstWalker.Utility;

namespace TelreLix.Service.AstWalker.ICSharpCode {
    public class AstCodeModelProducer : ICodeModelProducer {

		private static readonly ILog LOGGER = LogManager.GetLogger(typeof(AstCodeModelProducer));

        private bool generateSource = false;
        private bool portableAssemblies = false;
        private string portableAssemblyPath = null;

        /// <summary>
        /// Set at the start of every CreateCodeModel call; may be null, so every use is guarded.
        /// </summary>
        private ParseTypeDefinitionInformer typeInformer;
        private ParseNamespaceDefinitionInformer namespaceInformer;
        private ParseMethodDefinitionInformer methodInformer;

        /// <summary>
        /// Per-assembly state, replaced inside the assembly loop; CreateNamespaceDefinition reads
        /// all three, so it can only run after they are set for the current assembly.
        /// </summary>
        private MetadataReader currentMetadatReader = null;
        private NamespaceCreator namespaceCreator = null;
        private TypeCreator typeCreator = null;

        /// <summary>
        /// Debug-log helpers whose fixed prefixes let entering and leaving a namespace be paired up
        /// in the log.
        /// </summary>
        private void EnterDefinition(string message) {
            LOGGER.Debug("Enter  --> " + message);
        }

        private void LeaveDefinition(string message) {
            LOGGER.Debug("Leave  --> " + message);
        }

        private void PrintMessageInDefinition(string message) {
            LOGGER.Debug("During --> " + message);
        }

        /// <summary>
        /// Defaults to no source generation and no portable assemblies.
        /// </summary>
        public AstCodeModelProducer() : this(false, false, null) {
        }

        public AstCodeModelProducer(bool generateSource, bool portableAssemblies, string portableAssemblyPath) {
            this.generateSource = generateSource;
            this.portableAssemblies = portableAssemblies;
            this.portableAssemblyPath = portableAssemblyPath;
        }

        /// <summary>
        /// Same as the full overload with every informer null.
        /// </summary>
        public ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language, AssemblyContainer assemblyContainer) {
            return CreateCodeModel(model, systemName, language, assemblyContainer, null, null, null, null, null);
        }

        public ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language, AssemblyContainer assemblyContainer,
                                          ParseCodeModelInformer codeModelInformer,
                                          ParseSystemDefinitionInformer systemInformer,
                                          ParseNamespaceDefinitionInformer namespaceInformer,
                                          ParseTypeDefinitionInformer typeInformer,
                                          ParseMethodDefinitionInformer methodInformer) {
            // Taken before the resets, so the reported duration includes them.
            DateTime startTime = DateTime.Now;
            this.namespaceInformer = namespaceInformer;
            this.typeInformer = typeInformer;
            this.methodInformer = methodInformer;
            // The type and namespace tables are reached statically and outlive a single call, so
            // they are cleared first; otherwise lookups by full name would hand back definitions
            // from an earlier model.
            MetricDefinitionFactory.GetFactory().ClearFactory();
            new MetricDefinitions();
            TypeTable.Clear();
            NamespaceTable.Clear();

            SystemDefinition system = new SystemDefinition(model);
            system.Name = systemName;
            system.Language = language;
            system.CreationTime = DateTime.Now;

            // Added before any assembly is read, so the NamespaceCreator can attach the root
            // namespace to it.
            model.AddSystemDefinition(system);

            LOGGER.Info("Create CodeModel, starting at " + startTime);
            if (codeModelInformer != null) {
                codeModelInformer(this, "Start anlysis at " + startTime.ToShortTimeString() + " ...");
            }

            // A failure in one assembly is logged and reported, and the loop goes on with the next
            // one; whatever that assembly added to the model before failing stays in it.
            foreach (var assemblyPath in assemblyContainer.AssemblyPaths) {
                try {
                    // The using declaration disposes the PEFile at the end of each iteration, and
                    // the MetadataReader taken from it below must not be used after that; it is
                    // replaced before the next use.
                    using var modulDefinition = new PEFile(assemblyPath, PEStreamOptions.Default, MetadataReaderOptions.Default);

                    // A second reader over the same file; the TypeCreator uses it to regenerate C#
                    // source text for each type.
                    var decompiler = new CSharpDecompiler(assemblyPath, new global::ICSharpCode.Decompiler.DecompilerSettings());

                    var assemblyStart = DateTime.Now;
                    if (codeModelInformer != null) {
                        codeModelInformer(this, "Parsing Assembly '" + assemblyPath + "' started at " + assemblyStart.ToShortTimeString());
                    }

                    LOGGER.Debug("Parsing Assembly " + assemblyPath);
                    currentMetadatReader = modulDefinition.Metadata;
                    // New creators per assembly, because their handles and strings only resolve
                    // against this assembly's reader.
                    namespaceCreator = new NamespaceCreator(model, system, currentMetadatReader);
                    typeCreator = new TypeCreator(model, system, namespaceCreator, currentMetadatReader, decompiler);

                    // The metadata tree starts at a root namespace with an empty name, which the
                    // NamespaceCreator maps to "RootNamespace".
                    CreateNamespaceDefinition(currentMetadatReader.GetNamespaceDefinitionRoot());

                } catch (Exception ex) {
                    LOGGER.Warn("Failed to analyse Assembly '" + assemblyPath + "': " + ex.Message, ex);
                    if (codeModelInformer != null) {
                        codeModelInformer(this, "Failed to analyse Assembly '" + assemblyPath + "': " + ex.Message);
                    }
                }
            }

            // The visitors run after the loop, so they see the types gathered from every assembly.
            ICodeModelVisitor metricsVisitor = new TelreLix.Domain.CalculatedMetrics.CalculateMetricsVisitor();
            metricsVisitor.Visit(model);

            ICodeModelVisitor transferVisitor = new TelreLix.Domain.CalculatedMetrics.TransferMetricsVisitor();
            transferVisitor.Visit(model);

            // The thresholds are fixed here rather than supplied by the caller, and are passed to
            // the visitor as they stand.
            var config = new TelreLix.Domain.CodeModel.Config.DisharmonyConfig() {
                ClassHighThreshold = 130,
                CyclomaticComplexityPerMethodHigh = 3f,
                Few = 4,
                Serveral = 5,
                Many = 12,
                High = 122
            };

            ICodeModelVisitor dispharmonyVisitor = new TelreLix.Domain.CodeModel.Visitor.DisharmonyVisitor(config);
            dispharmonyVisitor.Visit(model);

            var endTime = DateTime.Now;
            LOGGER.Info(string.Format("Filling CodeModel finished at {0}. Creation took {1}", endTime, (endTime - startTime)));
            if (codeModelInformer != null) {
                codeModelInformer(this, string.Format("Create CodeModel finished at {0}. Creation took {1}", endTime, (endTime - startTime)));
            }

            return model;
        }

        /// <summary>
        /// Depth-first: nested namespaces are processed before this namespace's own types, so the
        /// duration reported at the end covers the whole subtree.
        /// </summary>
        private void CreateNamespaceDefinition(System.Reflection.Metadata.NamespaceDefinition namespaceDefinition) {
            var startTime = DateTime.Now;

            var namespaceName = currentMetadatReader.GetString(namespaceDefinition.Name);
            if (namespaceInformer != null) {
                namespaceInformer(this, namespaceName + " start anlysis at " + startTime.ToShortTimeString() + " ...");
            }

            EnterDefinition("Visit(NamespaceDefinition), Namespace '" + namespaceName + "'");
            // This may return a stub created earlier from a type reference or from a child
            // namespace's parent lookup; clearing IsStub marks the namespace as defined in a read
            // assembly.
            var astNamespaceDefinition = namespaceCreator.FindOrCreateNamespaceAsStub(namespaceDefinition);
            astNamespaceDefinition.IsStub = false;
            foreach (var nestedNamespaceHandle in namespaceDefinition.NamespaceDefinitions) {
                var nestedNamespace = currentMetadatReader.GetNamespaceDefinition(nestedNamespaceHandle);
                CreateNamespaceDefinition(nestedNamespace);
            }
            foreach (var typeDefinitionHandle in namespaceDefinition.TypeDefinitions) {
                var typeDefinition = currentMetadatReader.GetTypeDefinition(typeDefinitionHandle);
                // FindOrCreateType recurses into declaring, nested and base types, so one call may
                // put several types into the model.
                var astTypeDefinition = typeCreator.FindOrCreateType(typeDefinition);
                if (typeInformer != null) {
                    typeInformer(this, astTypeDefinition.FullQualifiedName + " finished anlysis at " + DateTime.Now.ToShortTimeString());
                }
            }
            // This uses the model's name rather than the metadata name, so the root shows up as
            // "RootNamespace".
            LeaveDefinition("Visit(INamespaceDefinition), Namespace ' " + astNamespaceDefinition.Name);
            if (namespaceInformer != null) {
                var endTime = DateTime.Now;
                namespaceInformer(this, namespaceName + " finished anlysis at " + endTime.ToShortTimeString() + " Duration" + (endTime - startTime).ToString());
            }
        }

		private class MySyntaxVisitor : DepthFirstAstVisitor
		{
			public override void VisitBlockStatement(BlockStatement blockStatement)
			{
               System.Console.WriteLine(string.Format("Block Statement: {0}", blockStatement));
               base.VisitBlockStatement(blockStatement);
            }
        }
    }
}
