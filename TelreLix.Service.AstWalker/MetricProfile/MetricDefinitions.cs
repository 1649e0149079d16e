/*
 * Registers the metric catalogue with the MetricDefinitionFactory, grouped by the level each
 * metric applies to: method, type, namespace, system and project. All the work happens in the
 * constructor. It fetches the factory through GetFactory and makes one CreateDefinition call per
 * metric, passing a short name, a description, an explanation, a MetricLayer, a MetricType, a
 * MetricDimension and a range. Nothing is measured here; only the metadata describing each metric
 * is recorded. Short names repeat across layers, sometimes with a different meaning, so a name
 * alone does not identify a definition.
 */
using System;
using System.Linq;
using TelreLix.Domain.CodeModel;


using static TelreLix.Domain.CodeModel.Factory.TelreLixDefinitions;
using TelreLix.Domain.CodeModel.Factory;

namespace TelreLix.Service.AstWalker.MetricProfile

{
    /// <summary>
    /// Has no fields or other members. Building an instance is what performs the registrations, so
    /// each new MetricDefinitions repeats every CreateDefinition call made by its constructor.
    /// </summary>
    public class MetricDefinitions
    {
        /// <summary>
        /// Registrations run in a fixed order: method, type, namespace, system, then project level.
        /// Only the metricLayer argument assigns a definition to a level; the comments between the
        /// groups are just labels.
        /// </summary>
        public MetricDefinitions()
        {
            // The factory is fetched once, and every call below goes through this one reference.
            // The first entry, method-level NOS, shares its name with the type-level and
            // namespace-level NOS entries. Every definition in this constructor passes the same
            // range string "0".
            MetricDefinitionFactory metricDefinitionFactory = MetricDefinitionFactory.GetFactory();

            // definitions of method level
            metricDefinitionFactory.CreateDefinition(name: "NOS", description: "Number of Statements", explanation: "TODO",
     metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // MN, NOB and NOCOND carry the same Physical and Size tagging as method-level NOS, so
            // within this layer they are told apart only by name and description.
            metricDefinitionFactory.CreateDefinition(name: "MN", description: "Maximum Nesting", explanation: "TODO",
     metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOB", description: "Number of Blocks", explanation: "TODO",
     metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOCOND", description: "Number of Conditionals", explanation: "TODO",
     metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // CC is the method-level cyclomatic complexity. The namespace entries CON and TCON and
            // the system-level TC are also described in terms of cyclomatic complexity, and the
            // project level has its own TC. Each of these is a separate registration, and nothing
            // here links them to CC.
            metricDefinitionFactory.CreateDefinition(name: "CC", description: "Cyclomatic Complexity", explanation: "TODO",
     metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // Method-level NOOC is filed under MetricDimension.Coupling, while the type-level and
            // namespace-level NOOC entries use Size.
            metricDefinitionFactory.CreateDefinition(name: "NOOC", description: "Number of operation calls", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Coupling, range: "0");

            // MC, FANOUT and FANIN are registered under MetricDimension.Size, so within the method
            // layer NOOC is the only entry in the Coupling dimension.
            metricDefinitionFactory.CreateDefinition(name: "MC", description: "Method Coupling", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "FANOUT", description: "Fanout", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "FANIN", description: "Fanin", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // NODUPLI and NODUPLE are the method layer's only Slice entries. Their type-level
            // counterparts carry the longer names NODUPLIN and NODUPLEX with the same
            // descriptions.
            metricDefinitionFactory.CreateDefinition(name: "NODUPLI", description: "Number Of Lines Of Code Duplicated Internally", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Slice, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NODUPLE", description: "Number Of Lines Of Code Duplicated Externally", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Slice, range: "0");

            // LC and BC are the method layer's only entries tagged MetricType.Dynamic and
            // MetricDimension.TestCoverage. The same pair is registered again at type level under
            // identical names, so only the layer separates them.
            metricDefinitionFactory.CreateDefinition(name: "LC", description: "Line Coverage", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Dynamic, metricDimension: MetricDimension.TestCoverage, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "BC", description: "Branch Coverage", explanation: "TODO",
metricLayer: MetricLayer.Method, metricType: MetricType.Dynamic, metricDimension: MetricDimension.TestCoverage, range: "0");

            // The name comes from the METHOD_LINES_OF_CODE constant, imported by the using static
            // directive for TelreLixDefinitions, so other code can refer to this metric through
            // that constant instead of repeating a literal. Its explanation states that the count
            // is taken from generated code.
            metricDefinitionFactory.CreateDefinition(name: METHOD_LINES_OF_CODE, description: "physical lines of code in method", explanation: "physical lines of code in method  - calculated from generated code",
    metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // Also named through a TelreLixDefinitions constant. Per its explanation, the count
            // covers every variable the method touches directly, from parameters and locals to
            // instance and global variables.
            metricDefinitionFactory.CreateDefinition(name: METHOD_NUMBER_OF_ACCESSED_VARIABLES, description: "number of accesses Variables", explanation: "The total number of variables accessed directly from the measured operation. Variables include parameters, local variables, but also instance variables and global variables",
    metricLayer: MetricLayer.Method, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");



            //--- /definitions of method level


            // definitions of type level
            metricDefinitionFactory.CreateDefinition(name: "NOPA", description: "Number Of Public Attributes", explanation: "The number of public attributes (= fields)",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // The type layer starts with NOPA just above. NOPA and NOPRA split a type's fields by
            // visibility: by their explanations, NOPA counts public fields and NOPRA every
            // non-public one, not only private ones.
            metricDefinitionFactory.CreateDefinition(name: "NOPRA", description: "Number Of Private Attributes", explanation: "The number of non-public attributes (= fields)",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // Type-level NOM excludes inherited methods per its explanation. Namespace-level NOM
            // reuses the name for the methods defined in one namespace.
            metricDefinitionFactory.CreateDefinition(name: "NOM", description: "Number Of Methods", explanation: "The number of methods excluding inherited methods",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOS", description: "Number Of Statements", explanation: "The number of statements contained in this type",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // At type level NOC means Number of Children, the directly derived types, whereas
            // namespace-level NOC means Number Of Classes; the two share only the name.
            metricDefinitionFactory.CreateDefinition(name: "NOC", description: "Number of Children", explanation: "The number of directly derived types",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // DIT and HIT are Physical but placed in the Coupling dimension, which at type level
            // they share only with CBO and TCC.
            metricDefinitionFactory.CreateDefinition(name: "DIT", description: "Depth Of Inheritance Tree", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Coupling, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "HIT", description: "Height Of Inheritance Tree", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Coupling, range: "0");

            // WMC, CBO, AMW and TCC are the only entries in this constructor tagged
            // MetricType.Derived. Every other type-level entry is Physical, except the Dynamic
            // coverage pair LC and BC.
            metricDefinitionFactory.CreateDefinition(name: "WMC", description: "Weighted Method Count", explanation: "TODO",
        metricLayer: MetricLayer.Type, metricType: MetricType.Derived, metricDimension: MetricDimension.Size, range: "0");

            // This is the only explanation here with embedded line breaks. It states that stub
            // types do not count as dependencies, which lines up with the IsStub flag that
            // TypeTable sets on types it creates from a name lookup alone.
            metricDefinitionFactory.CreateDefinition(name: "CBO", description: "Coupling Between Object Classes", explanation:
"This property calculates the Coupling between Object classes metric of the CK suite.\n Stub types are not counted as dependency, e.g. using System.Int32 is not a dependency\n as long as the assembly containg System.Int32 is not part of the analysis",
        metricLayer: MetricLayer.Type, metricType: MetricType.Derived, metricDimension: MetricDimension.Coupling, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "AMW", description: "Average Method Weight", explanation: "TODO",
            metricLayer: MetricLayer.Type, metricType: MetricType.Derived, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "WNOC", description: "Weight Number Of Conditionals", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOOC", description: "Number of Operation Calls", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // NOAM and NOPAM both count accessor methods; the second is restricted to public ones
            // by its description.
            metricDefinitionFactory.CreateDefinition(name: "NOAM", description: "NumberOf Accessor Methods", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOPAM", description: "Number Of Public Accessor Methods", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // NOPM and NOPRM split methods by visibility, the way NOPA and NOPRA split fields.
            metricDefinitionFactory.CreateDefinition(name: "NOPM", description: "Number Of Public Methods", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOPRM", description: "Number Of Private Methods", explanation: "TODO",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // These are the type-level duplication counts, in the Slice dimension like NODUPLI and
            // NODUPLE at method level but registered under different names.
            metricDefinitionFactory.CreateDefinition(name: "NODUPLIN", description: "Number Of Lines Of Code Duplicated Internally", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Slice, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NODUPLEX", description: "Number Of Lines Of Code Duplicated Externally", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Slice, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "WOC", description: "Weight of class", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // TCC and CBO are the only entries in the constructor tagged both Derived and
            // Coupling.
            metricDefinitionFactory.CreateDefinition(name: "TCC", description: "Tight Class Cohesion", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Derived, metricDimension: MetricDimension.Coupling, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "WNOS", description: "Weighted Number Of Statements", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOMA", description: "Number Of Methods Added", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // NCLOC and LOC are separate Physical and Size entries: NCLOC names non-commenting
            // lines, while LOC's explanation says physical lines taken from generated code.
            metricDefinitionFactory.CreateDefinition(name: "NCLOC", description: "Non Commenting Lines Of Code", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // This type-level coverage pair has the same names and tagging as the method-level LC
            // and BC.
            metricDefinitionFactory.CreateDefinition(name: "LC", description: "Line Coverage", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Dynamic, metricDimension: MetricDimension.TestCoverage, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "BC", description: "Branch Coverage", explanation: "TODO",
metricLayer: MetricLayer.Type, metricType: MetricType.Dynamic, metricDimension: MetricDimension.TestCoverage, range: "0");

            // Type-level LOC uses a literal name, while the method-level line count goes through a
            // constant. The namespace and system layers register their totals as TLOC.
            metricDefinitionFactory.CreateDefinition(name: "LOC", description: "physical Lines Of Code", explanation: "physical Lines Of code - calculated from generated code",
    metricLayer: MetricLayer.Type, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");



            // definitions of namespaces

            metricDefinitionFactory.CreateDefinition(name: "NOC", description: "Number Of Classes", explanation: "Number Of Classes defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // The namespace layer starts with NOC just above. Entries without a T prefix are, by
            // their explanations, limited to what the namespace declares itself, excluding
            // subnamespaces. For a namespace A holding 2 classes, with a subnamespace A.B holding
            // 3, those explanations give NOC 2 and TNOC 5.
            metricDefinitionFactory.CreateDefinition(name: "NOI", description: "Number Of Interfaces", explanation: "Number Of Interfaces defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOD", description: "Number Of Delegates", explanation: "Number Of Delegates defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOE", description: "Number Of Enums", explanation: "Number Of Enums defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOST", description: "Number Of Structs", explanation: "Number Of Structs defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOS", description: "Number Of Statements", explanation: "Number Of Statements defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // CON and its total TCON keep the Physical and Size tagging that every namespace-level
            // entry uses.
            metricDefinitionFactory.CreateDefinition(name: "CON", description: "Complexity Of Namespace", explanation: "Cyclomatic complexity of this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOT", description: "Number Of Types", explanation: "Number Of Types defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NOM", description: "Number Of Methods", explanation: "Number Of Methods defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // NON counts the direct child namespaces; TNON further down is its total.
            metricDefinitionFactory.CreateDefinition(name: "NON", description: "Number of direct namespaces", explanation: "Number Of direct namespaces defined in this namespace (excluding subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");


            // NODC and NORC have totals TNODC and TNORC that, per their explanations, also take in
            // nested namespaces. TSOHOIORC sums the inheritance heights of those root classes.
            metricDefinitionFactory.CreateDefinition(name: "NODC", description: "Number Of Direct Children", explanation: "TODO",
metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "NORC", description: "Number Of Root Classes", explanation: "TODO",
metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNODC", description: "Total Number Of Direct Children", explanation: "The total number of direct children including those of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNORC", description: "Total Number Of Root Classes", explanation: "The total number of root classes including those of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TSOHOIORC", description: "Total Sum Of Height Of Inheritance Of Root Classes", explanation: "The total sum of the heights of inheritance of the root classes including those of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // This is the third NOOC registration, so the name now exists at method, type and
            // namespace level.
            metricDefinitionFactory.CreateDefinition(name: "NOOC", description: "Number Of Operation Calls", explanation: "TODO",
metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // The totals run from here to TLOC. TNOC through TNON, apart from TCON, are registered
            // again with the same names at system level, where the explanations refer to the whole
            // system instead.
            metricDefinitionFactory.CreateDefinition(name: "TNOC", description: "Total Number Of Classes", explanation: "The total number of classes including classes of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOI", description: "Total Number Of Interfaces", explanation: "The total number of interfaces including interfaces of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOD", description: "Total Number Of Delegates", explanation: "The total number of delegates including delegates of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOE", description: "Total Number Of Enums", explanation: "The total number of enums including enums of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOST", description: "Total Number Of Structs", explanation: "The total number of structs including structs of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOS", description: "Total Number Of Statements", explanation: "The total number of statements including statements of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // TCON's explanation is word for word the one given for the system-level TC; only name
            // and layer distinguish them.
            metricDefinitionFactory.CreateDefinition(name: "TCON", description: "Total Complexity Of Namespace", explanation: "The total cyclomatic complexity count all methods of the namespace",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOT", description: "TotalNumberOfTypes", explanation: "The total number of types including types of nested namespaces",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOM", description: "Total Number Of Methods", explanation: "The total number of methods in the namespace",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNON", description: "Total Number Of Namespaces", explanation: "The total number of namespaces in the namespace",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // This is the namespace total of physical lines from generated code; the system layer
            // reuses the name TLOC for its own total.
            metricDefinitionFactory.CreateDefinition(name: "TLOC", description: "Total Physical Lines Of Code of Namespace including subnamespaces", explanation: "physical Lines Of code - calculated from generated code in this namespace (including subnamespaces)",
    metricLayer: MetricLayer.NameSpace, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");


            // definitions of system level

            metricDefinitionFactory.CreateDefinition(name: "TNOC", description: "TotalNumberOfClasses", explanation: "The total number of classes in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // The system layer starts with TNOC just above. Its names repeat the namespace totals,
            // except that complexity is TC rather than TCON and there is no counterpart to TNODC,
            // TNORC or TSOHOIORC.
            metricDefinitionFactory.CreateDefinition(name: "TNOI", description: "TotalNumberOfInterfaces", explanation: "The total number of interfaces in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOD", description: "TotalNumberOfDelegates", explanation: "The total number of delegates in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOE", description: "TotalNumberOfEnums", explanation: "The total number of enums in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOST", description: "TotalNumberOfStructs", explanation: "The total number of structs in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOS", description: "TotalNumberOfStatements", explanation: "The total number of statements in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // This is system-level TC; the project layer registers a TC of its own.
            metricDefinitionFactory.CreateDefinition(name: "TC", description: "TotalComplexity", explanation: "The total cyclomatic complexity count all methods of the namespace",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TLOC", description: "Total Physical Lines Of Code in the system", explanation: "physical Lines Of code - calculated from generated code in this system (including all namespaces)",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOT", description: "TotalNumberOfTypes", explanation: "The total number of types in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            metricDefinitionFactory.CreateDefinition(name: "TNOM", description: "TotalNumberOfMethods", explanation: "The total number of methods in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");

            // This is the last system entry. The single project-level definition follows,
            // registering TC once more under MetricLayer.Project with the Physical and Size
            // tagging.
            metricDefinitionFactory.CreateDefinition(name: "TNON", description: "TotalNumberOfNamespaces", explanation: "The total number of namespaces in the system",
    metricLayer: MetricLayer.System, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");


            // definitions of project level
            metricDefinitionFactory.CreateDefinition(name: "TC", description: "TotalComplexity", explanation: "TODO",
    metricLayer: MetricLayer.Project, metricType: MetricType.Physical, metricDimension: MetricDimension.Size, range: "0");
        }


    }
}
