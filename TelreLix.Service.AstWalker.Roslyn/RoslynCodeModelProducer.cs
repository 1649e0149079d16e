/*
 * Builds a code model from C# solutions and projects. It resets the metric definitions, adds one
 * new system to the model, opens each path in an MSBuild workspace and walks every document of
 * each C# project with DeclarationWalker. The walker hands declared symbols, implemented
 * interfaces and method calls to one ConnectionHandler shared by all paths. Once every path is
 * read, three visitors run in order: metric calculation, metric transfer and disharmony detection.
 * A path or document that fails is logged and skipped, and the model keeps what was read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.MSBuild;
using SolutionDiagnostic.Helper;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.MetricProfile;
using TelreLix.Service.AstWalker.Roslyn.Visitor;

namespace TelreLix.Service.AstWalker.Roslyn
{
    /// <summary>
    /// Reads C# solutions and projects into the code model; the paths of the AssemblyContainer are .sln or .csproj files.
    /// </summary>
    public class RoslynCodeModelProducer : ICodeModelProducer
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(RoslynCodeModelProducer));

        public ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language, AssemblyContainer assemblyContainer)
        {
            // Passes null for every informer; each report below goes through ?.Invoke, so running
            // without progress callbacks works.
            return CreateCodeModel(model, systemName, language, assemblyContainer, null, null, null, null, null);
        }

        public ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language, AssemblyContainer assemblyContainer,
                                          ParseCodeModelInformer codeModelInformer,
                                          ParseSystemDefinitionInformer systemInformer,
                                          ParseNamespaceDefinitionInformer namespaceInformer,
                                          ParseTypeDefinitionInformer typeInformer,
                                          ParseMethodDefinitionInformer methodInformer)
        {
            DateTime startTime = DateTime.Now;

            // Clears the shared factory before the MetricDefinitions constructor runs; that object
            // is then discarded, so only its constructor's effect counts.
            MetricDefinitionFactory.GetFactory().ClearFactory();
            new MetricDefinitions();

            SystemDefinition system = new SystemDefinition(model);
            system.Name = systemName;
            system.Language = language;
            system.CreationTime = DateTime.Now;

            // The system is in the model before parsing starts, and the handler below is bound to
            // it.
            model.AddSystemDefinition(system);
            var connectionHandler = new ConnectionHandler(system);

            LOGGER.Info("Create CodeModel, starting at " + startTime);
            codeModelInformer?.Invoke(this, "Start anlysis at " + startTime.ToShortTimeString() + " ...");

            using (var workspace = MSBuildWorkspace.Create())
            {
                // Workspace load diagnostics are only logged as warnings; they don't stop loading.
                workspace.WorkspaceFailed += (sender, e) => LOGGER.Warn("Loading workspace: " + e.Diagnostic.Message);
                foreach (var path in assemblyContainer.AssemblyPaths)
                {
                    try
                    {
                        codeModelInformer?.Invoke(this, "Parsing '" + path + "' started at " + DateTime.Now.ToShortTimeString());
                        // A path ending in .csproj, in any letter case, opens one project; any
                        // other path, for example 'App.sln', is opened as a solution. .Result
                        // blocks until loading ends.
                        IEnumerable<Project> projects = path.EndsWith(".csproj", StringComparison.OrdinalIgnoreCase)
                            ? new[] { workspace.OpenProjectAsync(path).Result }
                            : workspace.OpenSolutionAsync(path).Result.Projects;
                        // Projects of other languages in a solution, such as Visual Basic, are
                        // skipped.
                        foreach (var project in projects.Where(p => p.Language == LanguageNames.CSharp))
                        {
                            CreateProjectDefinitions(project, connectionHandler);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure ends only this path: projects after the failing one in the
                        // same solution are skipped, but later paths are still read.
                        LOGGER.Warn("Failed to analyse '" + path + "': " + ex.Message, ex);
                        codeModelInformer?.Invoke(this, "Failed to analyse '" + path + "': " + ex.Message);
                    }
                }
            }

            // The order is fixed: metrics are calculated, then transferred, and the disharmony
            // visitor, which reads metrics such as lines of code and complexity, runs after both.
            ICodeModelVisitor metricsVisitor = new RoslynCalculateMetricsVisitor();
            metricsVisitor.Visit(model);

            ICodeModelVisitor transferVisitor = new TelreLix.Domain.CalculatedMetrics.TransferMetricsVisitor();
            transferVisitor.Visit(model);

            // Fixed thresholds for DisharmonyVisitor. A brain method needs over 65 lines (130 /
            // 2), complexity of at least 3, nesting of at least 5 and over 12 accessed variables.
            // A data class needs WMC under 122 and more than 4 public attributes plus accessors.
            var config = new TelreLix.Domain.CodeModel.Config.DisharmonyConfig()
            {
                ClassHighThreshold = 130,
                CyclomaticComplexityPerMethodHigh = 3f,
                Few = 4,
                Serveral = 5,
                Many = 12,
                High = 122
            };

            ICodeModelVisitor disharmonyVisitor = new TelreLix.Domain.CodeModel.Visitor.DisharmonyVisitor(config);
            disharmonyVisitor.Visit(model);

            var endTime = DateTime.Now;
            LOGGER.Info(string.Format("Filling CodeModel finished at {0}. Creation took {1}", endTime, (endTime - startTime)));
            codeModelInformer?.Invoke(this, string.Format("Create CodeModel finished at {0}. Creation took {1}", endTime, (endTime - startTime)));

            return model;
        }

        /// <summary>
        /// One compilation per project is shared by all its documents; a document that throws is
        /// logged and skipped while the rest go on.
        /// </summary>
        private void CreateProjectDefinitions(Project project, ConnectionHandler connectionHandler)
        {
            LOGGER.Debug("Parsing project " + project.FilePath + " with " + project.Documents.Count() + " documents");
            var compilation = project.GetCompilationAsync().Result;
            foreach (var document in project.Documents)
            {
                try
                {
                    var tree = document.GetSyntaxTreeAsync().Result;
                    // A new walker per tree, as its semantic model belongs to that tree only.
                    new DeclarationWalker(compilation, tree, connectionHandler).Visit(tree.GetRoot());
                }
                catch (Exception ex)
                {
                    LOGGER.Warn("Failed to analyse document '" + document.FilePath + "': " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Hands every declared symbol, base list and invocation of a syntax tree to the ConnectionHandler.
        /// </summary>
        private class DeclarationWalker : CSharpSyntaxWalker
        {
            private readonly Compilation compilation;
            private readonly SemanticModel semanticModel;
            private readonly ConnectionHandler connectionHandler;

            public DeclarationWalker(Compilation compilation, SyntaxTree tree, ConnectionHandler connectionHandler)
            {
                this.compilation = compilation;
                this.semanticModel = compilation.GetSemanticModel(tree);
                this.connectionHandler = connectionHandler;
            }

            public override void Visit(SyntaxNode node)
            {
                // Only these nodes have declared symbols. Field and local declarations have none
                // of their own, so fields and locals are reached through their
                // VariableDeclaratorSyntax. Connecting before the base call connects outer
                // declarations before those inside them.
                if (node is MemberDeclarationSyntax || node is VariableDeclaratorSyntax || node is ParameterSyntax || node is TypeParameterSyntax)
                {
                    // GetDeclaredSymbol may give null, which matches no case below and is ignored.
                    ConnectDeclaredSymbol(semanticModel.GetDeclaredSymbol(node), node);
                }
                base.Visit(node);
            }

            /// <summary>
            /// Only namespaces and types are marked as declared in source (IsStub false), and only
            /// types get source code stored.
            /// </summary>
            private void ConnectDeclaredSymbol(ISymbol symbol, SyntaxNode node)
            {
                switch (symbol)
                {
                    case INamespaceSymbol namespaceSymbol:
                        connectionHandler.ConnectNamespaceToSystem(namespaceSymbol).IsStub = false;
                        break;
                    case ITypeParameterSymbol typeParameterSymbol:
                        connectionHandler.ConnectTypeParameterToSystem(typeParameterSymbol);
                        break;
                    case INamedTypeSymbol typeSymbol:
                        var typeDefinition = connectionHandler.ConnectTypeToSystem(typeSymbol);
                        typeDefinition.IsStub = false;
                        StoreSourceCode(typeDefinition, node);
                        break;
                    case IMethodSymbol methodSymbol:
                        connectionHandler.ConnectMethodToSystem(methodSymbol);
                        break;
                    case IPropertySymbol propertySymbol:
                        connectionHandler.ConnectPropertyToSystem(propertySymbol);
                        break;
                    case IFieldSymbol fieldSymbol:
                        connectionHandler.ConnectFieldToSystem(fieldSymbol);
                        break;
                    // parameters and locals of lambdas are left to the enclosing member
                    case IParameterSymbol parameterSymbol when !IsAnonymousFunction(parameterSymbol.ContainingSymbol):
                        connectionHandler.ConnectParameterToSystem(parameterSymbol);
                        break;
                    // A local whose containing symbol is not a method, or is a lambda or anonymous
                    // method, is not connected.
                    case ILocalSymbol localSymbol when localSymbol.ContainingSymbol is IMethodSymbol && !IsAnonymousFunction(localSymbol.ContainingSymbol):
                        connectionHandler.ConnectLocalVariableToSystem(localSymbol);
                        break;
                }
            }

            // the file and lines of a type's first declaration; a partial type's code holds all its declarations
            private static void StoreSourceCode(ITypeDefinition typeDefinition, SyntaxNode declaration)
            {
                // A later declaration of a partial type is appended after a blank line; file name
                // and lines stay those of the first declaration walked.
                if (typeDefinition.SourceCode != null)
                {
                    typeDefinition.SourceCode.Code += Environment.NewLine + Environment.NewLine + declaration;
                    return;
                }
                var lineSpan = declaration.GetLocation().GetLineSpan();
                typeDefinition.SourceCode = new SourceCode { Code = declaration.ToString(), CodeLanguage = Language.CSharp, SourceOfCode = Source.AstVisitor };
                typeDefinition.FileName = lineSpan.Path;
                // Roslyn lines are zero-based, so a declaration starting on the first line of its
                // file gets StartLine 1.
                typeDefinition.StartLine = lineSpan.StartLinePosition.Line + 1;
                typeDefinition.EndLine = lineSpan.EndLinePosition.Line + 1;
            }

            private static bool IsAnonymousFunction(ISymbol symbol)
            {
                // True only for lambdas and anonymous methods.
                return symbol is IMethodSymbol methodSymbol && methodSymbol.MethodKind == MethodKind.AnonymousFunction;
            }

            public override void VisitBaseList(BaseListSyntax node)
            {
                // The base list belongs to the type that declares it; a non-type result makes the
                // cast throw, and the document loop logs it and skips the rest of that document.
                var typeSymbol = (ITypeSymbol)ReferenceFinder.GetBaseListsContainingTypeSymbol(compilation, node);
                var typeDefinition = connectionHandler.ConnectTypeToSystem(typeSymbol);
                foreach (var baseType in node.Types)
                {
                    var baseTypeSymbol = semanticModel.GetTypeInfo(baseType.Type).Type;
                    // Only interfaces are linked: for 'class A : B, IC' only IC gets A as
                    // implementing type, while base classes and unresolved types are passed over.
                    if (baseTypeSymbol != null && baseTypeSymbol.TypeKind == TypeKind.Interface)
                    {
                        connectionHandler.ConnectTypeToSystem(baseTypeSymbol).AddImplementingTypeBidirectional(typeDefinition);
                    }
                }
                base.VisitBaseList(node);
            }

            public override void VisitInvocationExpression(InvocationExpressionSyntax node)
            {
                // The calling method comes from ReferenceFinder. SymbolConverter brings the called
                // one to its original definition, so calls to List<int>.Add and List<string>.Add
                // both connect to List<T>.Add.
                var callingSymbol = ReferenceFinder.GetMethodsDependencySymbol(compilation, node) as IMethodSymbol;
                var calledSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(compilation, node);
                // If either side is missing, no dependency is recorded.
                if (callingSymbol != null && calledSymbol != null)
                {
                    var callingMethod = connectionHandler.ConnectMethodToSystem(callingSymbol);
                    var calledMethod = connectionHandler.ConnectMethodToSystem(calledSymbol);
                    callingMethod.AddMethodDependencyAndTypeDependency(new MethodDependency
                    {
                        CallingMethod = callingMethod,
                        CalledMethod = calledMethod,
                        LineOfCode = node.GetLocation().GetLineSpan().StartLinePosition.Line + 1,
                        FileName = node.SyntaxTree.FilePath
                    });
                }
                // Recursing after recording means calls in arguments are found too: f(g()) records
                // f, then g.
                base.VisitInvocationExpression(node);
            }
        }
    }
}
