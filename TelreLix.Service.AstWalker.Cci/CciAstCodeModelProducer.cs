using Microsoft.Cci;
using Microsoft.Cci.ILToCodeModel;
using Microsoft.Cci.MutableCodeModel;
using Microsoft.Cci.PeReader;
using TelreLix.Domain.CalculatedMetrics;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.CodeModel.Config;
using TelreLix.Domain.CodeModel.Visitor;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci.Definition;
using TelreLix.Service.AstWalker.Cci.MetricProfile;
using System;
using System.IO;

namespace TelreLix.Service.AstWalker.Cci;

/// <summary>
/// Represents a definitions visitor, that traverses the overall AST and creates a concrete metrics CodeModel from the AST nodes.
/// </summary>
public class CciAstCodeModelProducer : ICodeModelProducer
{
    private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(CciAstCodeModelProducer));
    private bool generateSource;
    private bool portableAssemblies;
    private string portableAssemblyPath;
    /// <summary>
    /// Defaults to no source generation and the default host rather than a portable one.
    /// </summary>
    public CciAstCodeModelProducer() : this(false, false, null) { }

    public CciAstCodeModelProducer(bool generateSource, bool portableAssemblies, string portableAssemblyPath)
    {
        // The lookup tables are static and shared by the creators, so clearing them here keeps
        // keys from an earlier run from returning old definitions.
        TypeTable.Clear();
        NamespaceTable.Clear();
        MethodTable.Clear();
        FieldTable.Clear();

        this.generateSource = generateSource;
        this.portableAssemblies = portableAssemblies;
        this.portableAssemblyPath = portableAssemblyPath;
    }

    /// <summary>
    /// Creates a CodeModel from the given AST definition.
    /// </summary>
    /// <param name="model">To use for parsing</param>
    /// <param name="systemName">Name of the system to add</param>
    /// <param name="language">Language, that uses the system</param>
    /// <param name="assemblyContainer">Parsing target</param>
    /// <returns>CodeModel</returns>
    public ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language, AssemblyContainer assemblyContainer)
    {
        // Passes null for every informer, so this run reports progress only to the log.
        return CreateCodeModel(model, systemName, language, assemblyContainer, null, null, null, null, null);
    }
    
    public ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language,
        AssemblyContainer assemblyContainer, ParseCodeModelInformer codeModelInformer, 
        ParseSystemDefinitionInformer systemInformer,
        ParseNamespaceDefinitionInformer namespaceInformer,
        ParseTypeDefinitionInformer typeInformer,
        ParseMethodDefinitionInformer methodInformer)
    {
        DateTime startzeit = DateTime.Now;
        LOGGER.Info("Create CodeModel, starting at "+startzeit.ToString());

        if (codeModelInformer != null)
        {
            codeModelInformer(this, "Start anlysis at " + startzeit.ToShortTimeString() + " ...");
        }

        // Clears the metric definition factory before a CciMetricDefinitions object is
        // constructed; the new object is not kept, so only the effects of its constructor matter.
        MetricDefinitionFactory.GetFactory().ClearFactory();
        new CciMetricDefinitions();

        MetadataReaderHost host = null;
        // With portableAssemblies set, a PortableHost built from portableAssemblyPath loads the
        // units; otherwise a DefaultHost does.
        if (this.portableAssemblies)
        {
            host = new PortableHost(this.portableAssemblyPath);
        }
        else
        {
            host = new DefaultHost();
        }
        // One Walker serves all assemblies, so every assembly is added to the same model.
        var astConverter = new Walker(model,systemName, language, namespaceInformer, typeInformer, methodInformer, this.generateSource);

        // traverse assembly
        foreach (var assemblyPath in assemblyContainer.AssemblyPaths)
        {
            Microsoft.Cci.IAssembly assembly = host.LoadUnitFrom(assemblyPath) as Microsoft.Cci.IAssembly;
            // A unit that is not an assembly, or Cci's Dummy.Assembly placeholder for a failed
            // load, ends the whole run with an ArgumentException after the informer is told, and
            // later paths are not processed.
            if (assembly == null || assembly == Dummy.Assembly)
            {
                if (codeModelInformer != null)
                {
                    codeModelInformer(this, "The file '" + assemblyPath + "' is not a PE file containing a CLR assembly, or an error occurred when loading it. File will be not analysed");
                }
                throw new ArgumentException("Assembly '" + assemblyPath + "' not found or is not an .NET assembly. File will be ignored.");
            }

            DateTime startAssembly = DateTime.Now;
            if (codeModelInformer != null)
            {
                codeModelInformer(this, "Parsing Assembly '"+assembly.Name.Value+"' started at "+startAssembly.ToShortTimeString());
            }
            LOGGER.Debug("Parsing Assembly " + assembly.Name.Value);

            PdbReader pdbReader  = null;
            Stream pdbStream = null;
            if (assemblyContainer.UsePDB)
            {
                string pdbPath =  System.IO.Path.ChangeExtension(assembly.Location, "pdb");
                if (File.Exists(pdbPath))
                {
                    pdbStream = File.OpenRead(pdbPath);
                    pdbReader = new PdbReader(pdbStream, host);
                    LOGGER.Debug("PDB Stream found for "+pdbPath);
                }
            }
            
            try
            {
                var module = Decompiler.GetCodeModelFromMetadataModel(host, assembly, pdbReader, DecompilerOptions.None);
                astConverter.TraverseIntoMethodBodies = true;
                astConverter.Traverse(module.NamespaceRoot);

                // Reader and stream are released only after the traversal of the module built with
                // this reader has finished.
                if (pdbReader != null)
                {
                    pdbReader.Dispose();
                    pdbStream.Dispose();
                }
                DateTime endAssembly = DateTime.Now;
                if (codeModelInformer != null)
                {
                    codeModelInformer(this, "Parsing Assembly '" + assembly.Name.Value + "' finished at " + endAssembly.ToShortTimeString() + ". Analysis took  "+(endAssembly-startAssembly).ToString());
                }
            }
            catch(Exception e)
            {
                LOGGER.Error("Exception caught while analyzing Assembly '"+assemblyPath+"': "+e.Message,e);
                // Any failure is logged with the assembly path and rethrown, so later assemblies
                // are never reached.
                throw;
            }
           
        }
        // The host is disposed only after every assembly has been walked.
        host.Dispose();

        astConverter.Model.CreationTime = DateTime.Now;

        // Metrics are calculated first and then transferred; the disharmony visitor runs last over
        // the model they leave.
        ICodeModelVisitor metricsCalculator = new CalculateMetricsVisitor();
        metricsCalculator.Visit(astConverter.Model);

        ICodeModelVisitor metricsTransformer = new TransferMetricsVisitor();
        metricsTransformer.Visit(astConverter.Model);

        // Thresholds are fixed here rather than read from configuration.
        var confi = new DisharmonyConfig() { ClassHighThreshold = 130, CyclomaticComplexityPerMethodHigh = 3, Few = 4, Serveral = 5, Many = 12, High = 122 };
        ICodeModelVisitor disharmonyVisitor = new DisharmonyVisitor(confi);
        disharmonyVisitor.Visit(astConverter.Model);

        DateTime ende = DateTime.Now;
        LOGGER.Info(String.Format("Filling CodeModel finished at {0}. Creation took {1}",ende,(ende-startzeit)));
        if (codeModelInformer != null)
        {
            //Inform about finished creation, if somebody is interessted...
            codeModelInformer(this,String.Format("Create CodeModel finished at {0}. Creation took {1}",ende,(ende-startzeit)));
        }
        // Returns the model held by the walker, now carrying data from all assemblies and the
        // three visitor passes.
        return astConverter.Model;
    }
}
