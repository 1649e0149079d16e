/*
 * A C# syntax-tree visitor that, on construction, adds a new system definition with the given
 * name, language and creation time to the model it is handed. As the tree is walked depth-first,
 * it brackets each namespace declaration with debug log lines and with optional start and finish
 * messages to the namespace informer. Type declarations are passed straight on to the base
 * traversal, so the visitor itself adds nothing to the model beyond the system definition. Model
 * returns the same model object it was given.
 */
using ICSharpCode.Decompiler.CSharp.Syntax;
using ICSharpCode.Decompiler.CSharp.Syntax.PatternMatching;
using ICSharpCode.Decompiler;
using ICSharpCode.Decompiler.TypeSystem;
using ICSharpCode.Decompiler.CSharp;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using ICSharpCode.Decompiler.Metadata;
using System.Diagnostics;
using log4net;
using System;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.ICSharpCode {
	public class AstVisitor : DepthFirstAstVisitor
    {
        private ParseTypeDefinitionInformer typeInformer;
        private ParseNamespaceDefinitionInformer namespaceInformer;
        private ParseMethodDefinitionInformer methodInformer;

        bool generateSource = false;

        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(AstVisitor));

        private ICodeModel model;

        private NamespaceCreator namespaceCreator = null;

        private void EnterDefinition(string message) {
            LOGGER.Debug("Enter  --> " + message);
        }

        private void LeaveDefinition(string message) {
            LOGGER.Debug("Leave  --> " + message);
        }

        private void PrintMessageInDefinition(string message) {
            LOGGER.Debug("During --> " + message);
        }

        public ICodeModel Model {
            get { return model; }
        }

        /// <summary>
        /// Each informer is stored only when non-null; otherwise the field stays null, and the
        /// namespace informer is null-checked at each use.
        /// </summary>
        public AstVisitor(ICodeModel model, string systemName, string language, 
                          ParseNamespaceDefinitionInformer namespaceInformer,
                          ParseTypeDefinitionInformer typeInformer,
                          ParseMethodDefinitionInformer methodInformer,
                          bool generateSource) {
            this.model = model;
            this.generateSource = generateSource;
            var system = new SystemDefinition(model);
            system.Name = systemName;
            system.Language = language;
            system.CreationTime = DateTime.Now;

            model.AddSystemDefinition(system);

            if (namespaceInformer != null) {
                this.namespaceInformer = namespaceInformer;
            }
            if (typeInformer != null) {
                this.typeInformer = typeInformer;
            }
            if (methodInformer != null) {
                this.methodInformer = methodInformer;
            }
        }

        public override void VisitNamespaceDeclaration(NamespaceDeclaration namespaceDeclaration) {
            // Taken before the base traversal, so the reported duration covers every declaration
            // nested inside this namespace.
            var startTime = DateTime.Now;

            if (namespaceInformer != null) {
                namespaceInformer(this, namespaceDeclaration.Name + " start anlysis at " + startTime.ToShortTimeString() + " ...");
            }

            EnterDefinition("Visit(INamespaceDefinition), Namespace '" + namespaceDeclaration.Name + "'");
            // The base call visits the children; leaving it out would stop the walk at the first
            // namespace.
            base.VisitNamespaceDeclaration(namespaceDeclaration);
            LeaveDefinition("Visit(INamespaceDefinition), Namespace ' " + namespaceDeclaration.Name);

            if (namespaceInformer != null) {
                var endTime = DateTime.Now;
                namespaceInformer(this, namespaceDeclaration.Name + " finished anlysis at " + endTime.ToShortTimeString() + " Duration" + (endTime - startTime).ToString());
            }
        }

        public override void VisitTypeDeclaration(TypeDeclaration typeDeclaration) {
            base.VisitTypeDeclaration(typeDeclaration);
        }
    }
}
