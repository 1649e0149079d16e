/*
 * Registers the catalogue of metric definitions with the MetricDefinitionFactory; all the work
 * happens in the constructor, so constructing an instance is what makes the definitions available.
 * Each call passes a short code, a display name, a description, a MetricLayer, a MetricType, a
 * MetricDimension and the string "0". Sections follow the layers Method, Type, Namespace, Root and
 * Global. The same literal code often appears in several layers, but within any one layer no
 * literal code repeats, so code and layer together pick out one definition.
 */
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Linq;

namespace TelreLix.Service.AstWalker.Cci.MetricProfile
{
    /// <summary>
    /// The class holds no fields. Its only effect is what the constructor registers with the
    /// factory.
    /// </summary>
    public class CciMetricDefinitions
    {
        /// <summary>
        /// Each construction repeats every CreateDefinition call on the factory that GetFactory
        /// returns, in the order Method, Type, Namespace, Root, Global.
        /// </summary>
        public CciMetricDefinitions()
        {
            //define all metrics that are intended to be used by cci metric provider
            MetricDefinitionFactory mdf = MetricDefinitionFactory.GetFactory();

            #region Method metric definitions
            // Method layer. NOS is registered again for the Type and Namespace layers, so the code
            // alone does not identify this entry.
            mdf.CreateDefinition("NOS", "Number of Statements", "TODO", MetricLayer.Method, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");

            mdf.CreateDefinition("MN", "Maximum Nesting", "TODO",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NOB", "Number of Blocks", "TODO", MetricLayer.Method, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NOCOND", "Number of Conditionals", "TODO", MetricLayer.Method, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // CC appears only at method level; the namespace and root complexity totals use the
            // separate codes CON, TCON and TC.
            mdf.CreateDefinition("CC", "Cyclomatic Complexity", "TODO",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // NOOC is PATHANALYSING here, while the Type and Namespace entries with the same code
            // are ARITHMETICAL.
            mdf.CreateDefinition("NOOC", "Number of operation calls", "TODO",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.PATHANALYSING, "0");
            // MC, FANOUT and FANIN exist only in the Method layer.
            mdf.CreateDefinition("MC", "Method Coupling", "TODO", MetricLayer.Method, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("FANOUT", "Fanout", "TODO",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("FANIN", "Fanin", "TODO", MetricLayer.Method, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            // At method level the duplication codes are NODUPLI and NODUPLE. The Type layer uses
            // NODUPLIN and NODUPLEX for the same names, so anything reading duplication metrics
            // must use the code of the right layer. All four are SETANALYSING.
            mdf.CreateDefinition("NODUPLI", "Number Of Lines Of Code Duplicated Internally", "TODO",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.SETANALYSING, "0");
            mdf.CreateDefinition("NODUPLE", "Number Of Lines Of Code Duplicated Externally", "TODO",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.SETANALYSING, "0");
            // LC and BC are the only MetricRatio entries in the Method layer and the only ones
            // with QUALITYANALYSIS. The Type layer repeats the same pair with the same type and
            // dimension.
            mdf.CreateDefinition("LC", "Line Coverage", "TODO", MetricLayer.Method, MetricType.MetricRatio,MetricDimension.QUALITYANALYSIS, "0");
            mdf.CreateDefinition("BC", "Branch Coverage", "TODO",  MetricLayer.Method, MetricType.MetricRatio, MetricDimension.QUALITYANALYSIS, "0");

            //special metrics of the CCI implementation
            mdf.CreateDefinition(TelreLixDefinitions.METHOD_LINES_OF_CODE, "physical lines of code in method", "physical lines of code in method  - calculated from generated code",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // The codes of this entry and the one above come from TelreLixDefinitions constants
            // rather than literals, so changing those constants changes what is registered here.
            mdf.CreateDefinition(TelreLixDefinitions.METHOD_NUMBER_OF_ACCESSED_VARIABLES, "number of accesses Variables", "The total number of variables accessed directly from the measured operation. Variables include parameters, local variables, but also instance variables and global variables",  MetricLayer.Method, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            #endregion

            #region Type metric definitions
            // Type layer. NOPA counts public fields and NOPRA non-public ones, so by their
            // descriptions the two together cover every field of a type.
            mdf.CreateDefinition("NOPA", "Number Of Public Attributes", "The number of public attributes (= fields)",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NOPRA", "Number Of Private Attributes", "The number of non-public attributes (= fields)",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // NOM excludes inherited methods, according to its description. The Namespace layer
            // reuses the code NOM for a per-namespace method count.
            mdf.CreateDefinition("NOM", "Number Of Methods", "The number of methods excluding inherited methods", MetricLayer.Type, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            // NOS here counts statements in the type; the same code exists for the Method and
            // Namespace layers.
            mdf.CreateDefinition("NOS", "Number Of Statements", "The number of statements contained in this type",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // At type level NOC counts directly derived types. At namespace level the same code
            // counts classes, so its meaning depends on the layer.
            mdf.CreateDefinition("NOC", "Number of Children", "The number of directly derived types", MetricLayer.Type, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            // DIT and HIT are PATHANALYSING, unlike most type metrics, which are ARITHMETICAL.
            mdf.CreateDefinition("DIT", "Depth Of Inheritance Tree", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.PATHANALYSING, "0");
            mdf.CreateDefinition("HIT", "Height Of Inheritance Tree", "TODO", MetricLayer.Type, MetricType.MetricAverage,MetricDimension.PATHANALYSING, "0");
            // WMC, CBO and AMW are the only entries in the whole catalogue registered as
            // MetricTotalComplexity.
            mdf.CreateDefinition("WMC", "Weighted Method Count", "TODO",  MetricLayer.Type, MetricType.MetricTotalComplexity, MetricDimension.ARITHMETICAL, "0");

            // The CBO description is one string joined from three literals with embedded "\n"
            // breaks. It states that stub types outside the analysed assemblies are not counted as
            // dependencies.
            mdf.CreateDefinition("CBO", "Coupling Between Object Classes",
                "This property calculates the Coupling between Object classes metric of the CK suite.\n" +
                " Stub types are not counted as dependency, e.g. using System.Int32 is not a dependency\n" +
                " as long as the assembly containg System.Int32 is not part of the analysis", 
           MetricLayer.Type, MetricType.MetricTotalComplexity, MetricDimension.PATHANALYSING, "0");

            // AMW is ARITHMETICAL, whereas CBO, its neighbour with the same MetricType, is
            // PATHANALYSING.
            mdf.CreateDefinition("AMW", "Average Method Weight", "TODO",  MetricLayer.Type, MetricType.MetricTotalComplexity, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("WNOC", "Weight Number Of Conditionals", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // The type-level NOOC is ARITHMETICAL, unlike the method-level entry with the same
            // code.
            mdf.CreateDefinition("NOOC", "Number of Operation Calls", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // NOAM and NOPAM, like NOPM and NOPRM below, appear only in the Type layer.
            mdf.CreateDefinition("NOAM", "NumberOf Accessor Methods", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NOPAM", "Number Of Public Accessor Methods", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // NOPM and NOPRM split methods by visibility in the same way NOPA and NOPRA split
            // fields.
            mdf.CreateDefinition("NOPM", "Number Of Public Methods", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NOPRM", "Number Of Private Methods", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // These type-level duplication codes differ from the method-level NODUPLI and NODUPLE
            // although their display names match.
            mdf.CreateDefinition("NODUPLIN", "Number Of Lines Of Code Duplicated Internally", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.SETANALYSING, "0");
            mdf.CreateDefinition("NODUPLEX", "Number Of Lines Of Code Duplicated Externally", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.SETANALYSING, "0");

            // WOC, NOMA and WNOS are ARITHMETICAL, while TCC between them is PATHANALYSING.
            mdf.CreateDefinition("WOC", "Weight of class", "TODO", MetricLayer.Type, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NOMA", "Number Of Methods Added", "TODO", MetricLayer.Type, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            // TCC is one of the few PATHANALYSING entries outside the Method layer, alongside DIT,
            // HIT and CBO.
            mdf.CreateDefinition("TCC", "Tight Class Cohesion", "TODO", MetricLayer.Type, MetricType.MetricAverage, MetricDimension.PATHANALYSING, "0");
            mdf.CreateDefinition("WNOS", "Weighted Number Of Statements", "TODO", MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");

            // NCLOC is registered only at type level.
            mdf.CreateDefinition("NCLOC", "Non Commenting Lines Of Code", "TODO",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // The type-level LC and BC mirror the method-level pair: MetricRatio with
            // QUALITYANALYSIS.
            mdf.CreateDefinition("LC", "Line Coverage", "TODO",  MetricLayer.Type, MetricType.MetricRatio, MetricDimension.QUALITYANALYSIS, "0");
            mdf.CreateDefinition("BC", "Branch Coverage", "TODO",  MetricLayer.Type, MetricType.MetricRatio, MetricDimension.QUALITYANALYSIS, "0");

            // LOC is the type-level lines-of-code metric. The Namespace and Root layers total it
            // under the shared code TLOC.
            mdf.CreateDefinition("LOC", "physical Lines Of Code", "physical Lines Of code - calculated from generated code",  MetricLayer.Type, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            #endregion

            #region Namespace metric definitions
            //Number of Class 
            mdf.CreateDefinition("NOC", "Number Of Classes", "Number Of Classes defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Interfaces 
            mdf.CreateDefinition("NOI", "Number Of Interfaces", "Number Of Interfaces defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Delegates 
            mdf.CreateDefinition("NOD", "Number Of Delegates", "Number Of Delegates defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of ENUMs 
            mdf.CreateDefinition("NOE", "Number Of Enums", "Number Of Enums defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Structs 
            mdf.CreateDefinition("NOST", "Number Of Structs", "Number Of Structs defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Statements aka Complexity (RSM)
            mdf.CreateDefinition("NOS", "Number Of Statements", "Number Of Statements defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Total Complexity
            mdf.CreateDefinition("CON", "Complexity Of Namespace", "Cyclomatic complexity of this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of types in namespace
            mdf.CreateDefinition("NOT", "Number Of Types", "Number Of Types defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of methods in namespace
            mdf.CreateDefinition("NOM", "Number Of Methods", "Number Of Methods defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of namespaces
            mdf.CreateDefinition("NON", "Number of direct namespaces", "Number Of direct namespaces defined in this namespace (excluding subnamespaces)", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");


            #region subtree metrics
            // Subtree region, nested inside the Namespace region; every entry in it is
            // MetricAverage with ARITHMETICAL. NODC and NORC have placeholder descriptions.
            mdf.CreateDefinition("NODC", "Number Of Direct Children", "TODO", MetricLayer.Namespace, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("NORC", "Number Of Root Classes", "TODO", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // By their descriptions, the T-prefixed namespace codes include nested namespaces,
            // while the unprefixed namespace codes exclude subnamespaces.
            mdf.CreateDefinition("TNODC", "Total Number Of Direct Children", "The total number of direct children including those of nested namespaces", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNORC", "Total Number Of Root Classes", "The total number of root classes including those of nested namespaces", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // TSOHOIORC sums the inheritance heights of root classes across nested namespaces,
            // according to its description.
            mdf.CreateDefinition("TSOHOIORC", "Total Sum Of Height Of Inheritance Of Root Classes", "The total sum of the heights of inheritance of the root classes including those of nested namespaces", MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // The namespace-level NOOC is ARITHMETICAL, the same as the Type entry and unlike the
            // Method one.
            mdf.CreateDefinition("NOOC", "Number Of Operation Calls", "TODO", MetricLayer.Namespace, MetricType.MetricAverage,MetricDimension.ARITHMETICAL, "0");
            // TNOC is registered again for the Root layer with a system-wide description; the
            // layer decides which of the two a definition is.
            mdf.CreateDefinition("TNOC", "Total Number Of Classes", "The total number of classes including classes of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNOI", "Total Number Of Interfaces", "The total number of interfaces including interfaces of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNOD", "Total Number Of Delegates", "The total number of delegates including delegates of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNOE", "Total Number Of Enums", "The total number of enums including enums of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNOST", "Total Number Of Structs", "The total number of structs including structs of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNOS", "Total Number Of Statements", "The total number of statements including statements of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // TCON is the namespace total of cyclomatic complexity. The Root and Global layers use
            // the separate code TC instead.
            mdf.CreateDefinition("TCON", "Total Complexity Of Namespace", "The total cyclomatic complexity count all methods of the namespace",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNOT", "TotalNumberOfTypes", "The total number of types including types of nested namespaces",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // TNOM and TNON describe counts "in the namespace" and reappear in the Root layer as
            // system-wide totals.
            mdf.CreateDefinition("TNOM", "Total Number Of Methods", "The total number of methods in the namespace",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            mdf.CreateDefinition("TNON", "Total Number Of Namespaces", "The total number of namespaces in the namespace",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            // TLOC here totals lines of code including subnamespaces. The Root layer registers
            // TLOC again for the whole system.
            mdf.CreateDefinition("TLOC", "Total Physical Lines Of Code of Namespace including subnamespaces", "physical Lines Of code - calculated from generated code in this namespace (including subnamespaces)",  MetricLayer.Namespace, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            #endregion
            #endregion

            #region System metric definitions
            //Number of Classes in the system
            mdf.CreateDefinition("TNOC", "TotalNumberOfClasses", "The total number of classes in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Interfaces in the system
            mdf.CreateDefinition("TNOI", "TotalNumberOfInterfaces", "The total number of interfaces in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Delegates in the system
            mdf.CreateDefinition("TNOD", "TotalNumberOfDelegates", "The total number of delegates in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of ENUMs in the system
            mdf.CreateDefinition("TNOE", "TotalNumberOfEnums", "The total number of enums in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Structs in the system
            mdf.CreateDefinition("TNOST", "TotalNumberOfStructs", "The total number of structs in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of Statements aka Complexity (RSM)
            mdf.CreateDefinition("TNOS", "TotalNumberOfStatements", "The total number of statements in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Total Complexity
            mdf.CreateDefinition("TC", "TotalComplexity" , "The total cyclomatic complexity count all methods of the namespace", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //LOC (RSM)
            mdf.CreateDefinition("TLOC", "Total Physical Lines Of Code in the system", "physical Lines Of code - calculated from generated code in this system (including all namespaces)",  MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of types in the system
            mdf.CreateDefinition("TNOT", "TotalNumberOfTypes", "The total number of types in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of methods in the system
            mdf.CreateDefinition("TNOM", "TotalNumberOfMethods", "The total number of methods in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            //Number of namespaces
            mdf.CreateDefinition("TNON", "TotalNumberOfNamespaces", "The total number of namespaces in the system", MetricLayer.Root, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            #endregion
            #region Global metric definitions
            //Total Complexity
            mdf.CreateDefinition("TC", "TotalComplexity", "TODO",  MetricLayer.Global, MetricType.MetricAverage, MetricDimension.ARITHMETICAL, "0");
            #endregion
        }
    }
}
