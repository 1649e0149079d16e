using System;
using System.Linq;
using System.Timers;
using log4net;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.CodeModel;


namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser
{
    /// <summary>
    /// ADDS METRIC DEFINITIONS
    /// </summary>
    public class Famix3MetricDefinitions
    {

        /// <summary>
        /// Constructor - creates all definitions with placeholder descriptions
        /// </summary>
        public Famix3MetricDefinitions(String hurz)
        {
            // Nothing is stored on the instance; the CreateDefinition calls on this factory are
            // the whole result of constructing the object. Running either constructor again
            // repeats the same calls with the same arguments, and the factory decides how repeats
            // are handled.
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();

            // Layer 4 definitions ########################################
            // LEAF

            factory.CreateDefinition("NOS", "Number of Statements", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Leaf entries in this block use Propperty with INFO_IMPACT, with these exceptions:
            // NOOC takes CAUSE_IMPACT, the two duplication counts take INFO_NEGATIV_SEVERITY, and
            // LC and BC use the Coverage type with INFO_POSITIV_SEVERITY.
            factory.CreateDefinition("MN", "Maximum Nesting", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOB", "Number of Blocks", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOCOND", "Number of Conditionals", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // CC is the per-method complexity value; the namespace-level CON and the T-prefixed
            // complexity totals registered later are separate definitions with their own keys.
            factory.CreateDefinition("CC", "Cyclomatic Complexity", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // This is the only leaf entry marked CAUSE_IMPACT. The type-level and namespace-level
            // NOOC entries further down use INFO_IMPACT, so changing the constant here leaves
            // those untouched.
            factory.CreateDefinition("NOOC", "Number of operation calls", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("MC", "Method Coupling", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // FANOUT and FANIN share layer, type and impact, so only the key, name and description
            // tell the two definitions apart.
            factory.CreateDefinition("FANOUT", "Fanout", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("FANIN", "Fanin", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The leaf duplication keys are NODUPLI and NODUPLE, while the matching type-level
            // entries are keyed NODUPLIN and NODUPLEX. A search by one spelling will not find the
            // other layer's entry.
            factory.CreateDefinition("NODUPLI", "Number Of Lines Of Code Duplicated Internally", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            factory.CreateDefinition("NODUPLE", "Number Of Lines Of Code Duplicated Externally", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            // LC and BC are the only leaf entries registered with MetricType.Coverage, and they
            // carry INFO_POSITIV_SEVERITY, the counterpart of the negative severity on the
            // duplication counts above.
            factory.CreateDefinition("LC", "Line Coverage", "TODO",
                MetricLayer.Leaf, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            factory.CreateDefinition("BC", "Branch Coverage", "TODO",
                MetricLayer.Leaf, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            // The key comes from the TelreLixDefinitions.METHOD_LINES_OF_CODE constant instead of
            // a literal, so it stays in step with any other code that uses that constant. Unlike
            // its neighbours, it also has a real description.
            factory.CreateDefinition(TelreLixDefinitions.METHOD_LINES_OF_CODE, "physical lines of code in method", "physical lines of code in method  - calculated from generated code",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Layer 3 definitions ########################################
            // TYPELEVEL

            factory.CreateDefinition("NOPA", "Number Of Public Attributes", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // From this block on, entries pass MetricLayer.Type. NOS, NOOC, LC and BC reuse keys
            // from the leaf layer, so a definition here is identified by its key together with its
            // layer, not by the key alone.
            factory.CreateDefinition("NOPRA", "Number Of Private Attributes", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOM", "Number Of Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOS", "Number Of Statements", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // At the type layer NOC names Number of Children, but the namespace block reuses NOC
            // for Number Of Classes. The layer argument is all that separates the two meanings.
            factory.CreateDefinition("NOC", "Number of Children", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // In this constructor DIT, HIT, CBO and TCC are the type-level entries marked
            // CAUSE_IMPACT. The rest of the type block uses INFO_IMPACT or a severity constant.
            factory.CreateDefinition("DIT", "Depth Of Inheritance Tree", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("HIT", "Height Of Inheritance Tree", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            // WMC, CBO and AMW are registered with MetricType.Complexity rather than Propperty.
            // WOC further down joins them in this overload only.
            factory.CreateDefinition("WMC", "Weighted Method Count", "TODO",
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("CBO", "Coupling Between Object Classes", "TODO",
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("AMW", "Average Method Weight", "TODO",
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("WNOC", "Weight Number Of Conditionals", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // WNOS appears only in this constructor's list; the parameterless constructor
            // registers no WNOS definition.
            factory.CreateDefinition("WNOS", "Weighted Number of Statements", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOOC", "Number of Operation Calls", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // NOAM, NOPAM and NOPM are three independent counts. This overload has no NOPRM entry,
            // which the parameterless constructor adds after NOPM.
            factory.CreateDefinition("NOAM", "NumberOf Accessor Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOPAM", "Number Of Public Accessor Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOPM", "Number Of Public Methods", "TODO",
    MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Here WOC is registered as MetricType.Complexity. The parameterless constructor
            // registers the same key as Propperty, so the type stored for WOC depends on which
            // constructor was used.
            factory.CreateDefinition("WOC", "Weight Of Class", "TODO", // number of non-accessor methods divided by total number of methods
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.INFO_IMPACT, "0");

            // These keys hold the type-level duplication counts and keep the INFO_NEGATIV_SEVERITY
            // constant used by their leaf counterparts.
            factory.CreateDefinition("NODUPLIN", "Number Of Lines Of Code Duplicated Internally", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            factory.CreateDefinition("NODUPLEX", "Number Of Lines Of Code Duplicated Externally", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            // TCC is registered only by this overload, with CAUSE_IMPACT.
            factory.CreateDefinition("TCC", "Tight Class Cohesion", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("NOMA", "Number Of Methods Added", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NCLOC", "Non Commenting Lines Of Code", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("LC", "Line Coverage", "TODO",
                MetricLayer.Type, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            factory.CreateDefinition("BC", "Branch Coverage", "TODO",
                MetricLayer.Type, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            // NCLOC and LOC are distinct keys at this layer. LOC is the only one of the pair with
            // a filled-in description, which says it is calculated from generated code.
            factory.CreateDefinition("LOC", "physical Lines Of Code", "physical Lines Of code - calculated from generated code",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // Layer 2 definitions ########################################
            // Layer 2 definitions ############################################
            // NAMESPACELEVEL

            factory.CreateDefinition("NOC", "Number Of Classes", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Entries from NOC to LOC in this block describe what a single namespace holds. The
            // T-prefixed entries after the banner below are the totals that take nested namespaces
            // into account.
            factory.CreateDefinition("NOI", "Number Of Interfaces", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOD", "Number Of Delegates", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOE", "Number Of Enums", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOST", "Number Of Structs", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // This is the third registration of NOS, after the leaf and type layers; all three use
            // Propperty with INFO_IMPACT.
            factory.CreateDefinition("NOS", "Number Of Statements", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("CON", "Complexity Of Namespace", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOT", "Number Of Types", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOM", "Number Of Methods", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // NON counts direct namespaces only, which keeps it apart from the TNON total
            // registered later.
            factory.CreateDefinition("NON", "Number of direct namespaces", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // OrganizationLevel
            factory.CreateDefinition("NODC", "Number Of Direct Children", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Despite the OrganizationLevel heading above NODC, NORC and SOHOIORC still pass
            // MetricLayer.Namespace, so they share a layer with NOC and NOI.
            factory.CreateDefinition("NORC", "Number Of RootClasses", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // SOHOIORC, NORC and this block's LOC exist only in this overload. The parameterless
            // constructor ends its namespace block with NODC and NOOC.
            factory.CreateDefinition("SOHOIORC", "Sum Of Height Of Inheritance Of Root Classes", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOOC", "Number Of Operation Calls", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The namespace LOC excludes subnamespaces, while TLOC below includes them. Both use
            // the same type and impact, so only the key and text distinguish them.
            factory.CreateDefinition("LOC", "physical Lines Of Code", "physical Lines Of code - calculated from generated code in this namespace (excluding subnamespaces)",
               MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // ################################################################
            // # Dircet  calculated sum or average of all metrics in BY_CLASS #
            // ################################################################


            factory.CreateDefinition("TNOC", "Total Number Of Classes", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Each T-prefixed namespace total in this block has a matching non-prefixed namespace
            // metric above it (TNOC for NOC, TCON for CON, TNORC for NORC). Each total keeps the
            // same layer, type and impact as its counterpart.
            factory.CreateDefinition("TNOI", "Total Number Of Interfaces", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOD", "Total Number Of Delegates", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOE", "Total Number Of Enums", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOST", "Total Number Of Structs", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOS", "Total Number Of Statements", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The namespace complexity total is keyed TCON. The system-level complexity total
            // further down is keyed TC instead, so the two layers do not share this key.
            factory.CreateDefinition("TCON", "Total Complexity Of Namespace", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOT", "TotalNumberOfTypes", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOM", "Total Number Of Methods", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNON", "Total Number Of Namespaces", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // TNODC, TNORC and TSOHOIORC are namespace totals that only this overload registers.
            factory.CreateDefinition("TNODC", "Total Number Of Direct Children", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // OrganizationLevel
            factory.CreateDefinition("TNORC", "TotalNumberOfRootClasses", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TSOHOIORC", "TotalSumOfHeightOfInheritanceOfRootClasses", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // TLOC is the last namespace total here. Its description contrasts with the namespace
            // LOC by including subnamespaces.
            factory.CreateDefinition("TLOC", "Total Physical Lines Of Code of Namespace including subnamspaces", "physical Lines Of code - calculated from generated code in this namespace (including subnamespaces)",
               MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // From here the same T-prefixed keys are registered again with MetricLayer.System for
            // system-wide totals. The display names change to the run-together form, for example
            // TotalNumberOfClasses.
            factory.CreateDefinition("TNOC", "TotalNumberOfClasses", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOI", "TotalNumberOfInterfaces", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOD", "TotalNumberOfDelegates", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOE", "TotalNumberOfEnums", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOST", "TotalNumberOfStructs", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOS", "TotalNumberOfStatements", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // TC is the one key registered at both the System layer and, at the end of this
            // constructor, the Projects layer.
            factory.CreateDefinition("TC", "TotalComplexity", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOT", "TotalNumberOfTypes", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOM", "TotalNumberOfMethods", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNON", "TotalNumberOfNamespaces", "TODO",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // TLOC closes the System block in this overload. Its description says it covers all
            // namespaces of the system.
            factory.CreateDefinition("TLOC", "Total Physical Lines Of Code in the system", "physical Lines Of code - calculated from generated code in this system (including all namespaces)",
               MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // Layer 0 definitions ##############################################

            factory.CreateDefinition("TC", "TotalComplexity", "TODO",
                MetricLayer.Projects, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");
        }

        /// <summary>
        /// Constructor - creates all definitions 
        /// </summary>
        public Famix3MetricDefinitions()
        {
            // The parameterless constructor keeps the same layer order as the string overload. It
            // fills in many descriptions, registers WOC with a different metric type, and differs
            // in a few keys it registers.
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();

            // Layer 4 definitions ########################################
            // LEAF

            factory.CreateDefinition("NOS", "Number of Statements", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The leaf block matches the string overload entry for entry, with the same keys,
            // types and constants, up to the lines-of-code entry. It then adds one more leaf
            // definition.
            factory.CreateDefinition("MN", "Maximum Nesting", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOB", "Number of Blocks", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOCOND", "Number of Conditionals", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("CC", "Cyclomatic Complexity", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // As in the string overload, NOOC is the only leaf entry marked CAUSE_IMPACT.
            factory.CreateDefinition("NOOC", "Number of operation calls", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("MC", "Method Coupling", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("FANOUT", "Fanout", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("FANIN", "Fanin", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NODUPLI", "Number Of Lines Of Code Duplicated Internally", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            factory.CreateDefinition("NODUPLE", "Number Of Lines Of Code Duplicated Externally", "TODO",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            // Leaf LC and BC keep MetricType.Coverage with INFO_POSITIV_SEVERITY in this
            // constructor as well.
            factory.CreateDefinition("LC", "Line Coverage", "TODO",
                MetricLayer.Leaf, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            factory.CreateDefinition("BC", "Branch Coverage", "TODO",
                MetricLayer.Leaf, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            factory.CreateDefinition(TelreLixDefinitions.METHOD_LINES_OF_CODE, "physical lines of code in method", "physical lines of code in method  - calculated from generated code",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // METHOD_NUMBER_OF_ACCESSED_VARIABLES is registered only by this constructor and, like
            // the lines-of-code entry, takes its key from a TelreLixDefinitions constant. Per its
            // description, it counts parameters, locals, instance variables and global variables
            // used directly by the operation.
            factory.CreateDefinition(TelreLixDefinitions.METHOD_NUMBER_OF_ACCESSED_VARIABLES, "number of accesses Variables", "The total number of variables accessed directly from the measured operation. Variables include parameters, local variables, but also instance variables and global variables",
                MetricLayer.Leaf, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");
            // Layer 3 definitions ########################################
            // TYPELEVEL

            factory.CreateDefinition("NOPA", "Number Of Public Attributes", "The number of public attributes (= fields)",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The description counts every non-public field, not just private ones. NOPA, above,
            // covers the public fields.
            factory.CreateDefinition("NOPRA", "Number Of Private Attributes", "The number of non-public attributes (= fields)",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // NOM counts only the methods a type declares itself, because its description excludes
            // inherited methods.
            factory.CreateDefinition("NOM", "Number Of Methods", "The number of methods excluding inherited methods",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOS", "Number Of Statements", "The number of statements contained in this type",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // This NOC counts only directly derived types; the depth and height of the hierarchy
            // are the separate DIT and HIT entries.
            factory.CreateDefinition("NOC", "Number of Children", "The number of directly derived types",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("DIT", "Depth Of Inheritance Tree", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("HIT", "Height Of Inheritance Tree", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("WMC", "Weighted Method Count", "TODO",
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.INFO_IMPACT, "0");

            // The description is joined from three literals with newline characters, so it is
            // stored as a multi-line string. It says stub types such as System.Int32 are not
            // counted as dependencies while their assembly is outside the analysis.
            factory.CreateDefinition("CBO", "Coupling Between Object Classes", "This property calculates the Coupling between Object classes metric of the CK suite." +
                "\n" + " Stub types are not counted as dependency, e.g. using System.Int32 is not a dependency" +
                "\n" + " as long as the assembly containg System.Int32 is not part of the analysis",
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.CAUSE_IMPACT, "0");

            factory.CreateDefinition("AMW", "Average Method Weight", "TODO",
                MetricLayer.Type, MetricType.Complexity, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("WNOC", "Weight Number Of Conditionals", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Type-level NOOC uses INFO_IMPACT, although the leaf NOOC registered above in this
            // constructor uses CAUSE_IMPACT.
            factory.CreateDefinition("NOOC", "Number of Operation Calls", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOAM", "NumberOf Accessor Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOPAM", "Number Of Public Accessor Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            factory.CreateDefinition("NOPM", "Number Of Public Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // NOPRM is added only by this constructor. This type block also has no WNOS or TCC
            // entries, both of which the string overload registers.
            factory.CreateDefinition("NOPRM", "Number Of Private Methods", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The type-level duplication keys here are the same NODUPLIN and NODUPLEX spellings as
            // in the string overload, with the same severity constant.
            factory.CreateDefinition("NODUPLIN", "Number Of Lines Of Code Duplicated Internally", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            factory.CreateDefinition("NODUPLEX", "Number Of Lines Of Code Duplicated Externally", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_NEGATIV_SEVERITY, "0");

            // In this constructor WOC is registered as MetricType.Propperty instead of Complexity.
            // Code that branches on metric type will therefore treat WOC differently depending on
            // which constructor was used.
            factory.CreateDefinition("WOC", "Weight of class", "TODO", // number of non-accessor methods divided by total number of methods
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOMA", "Number Of Methods Added", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NCLOC", "Non Commenting Lines Of Code", "TODO",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("LC", "Line Coverage", "TODO",
                MetricLayer.Type, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            factory.CreateDefinition("BC", "Branch Coverage", "TODO",
                MetricLayer.Type, MetricType.Coverage, TelreLixDefinitions.INFO_POSITIV_SEVERITY, "0");

            // The type-level LOC keeps the description used by the string overload, so both
            // constructors say it is calculated from generated code.
            factory.CreateDefinition("LOC", "physical Lines Of Code", "physical Lines Of code - calculated from generated code",
                MetricLayer.Type, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // Layer 2 definitions ########################################
            // Layer 2 definitions ############################################
            // NAMESPACELEVEL

            factory.CreateDefinition("NOC", "Number Of Classes", "Number Of Classes defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Every non-total namespace description in this block that gives a scope says it
            // excludes subnamespaces. The values that include them are the T-prefixed totals after
            // the banner.
            factory.CreateDefinition("NOI", "Number Of Interfaces", "Number Of Interfaces defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOD", "Number Of Delegates", "Number Of Delegates defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOE", "Number Of Enums", "Number Of Enums defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOST", "Number Of Structs", "Number Of Structs defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOS", "Number Of Statements", "Number Of Statements defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // CON is described as the cyclomatic complexity of this namespace alone. The
            // per-method value is the leaf CC, and the total including nested namespaces is TCON.
            factory.CreateDefinition("CON", "Complexity Of Namespace", "Cyclomatic complexity of this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOT", "Number Of Types", "Number Of Types defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("NOM", "Number Of Methods", "Number Of Methods defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // NON is limited to direct namespaces, which separates it from TNON, the total
            // registered below.
            factory.CreateDefinition("NON", "Number of direct namespaces", "Number Of direct namespaces defined in this namespace (excluding subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // OrganizationLevel
            factory.CreateDefinition("NODC", "Number Of Direct Children", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // The namespace block ends here. NORC, SOHOIORC and the namespace LOC from the string
            // overload are not registered by this constructor.
            factory.CreateDefinition("NOOC", "Number Of Operation Calls", "TODO",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // ################################################################
            // # Dircet  calculated sum or average of all metrics in BY_CLASS #
            // ################################################################


            factory.CreateDefinition("TNOC", "Total Number Of Classes", "The total number of classes including classes of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // Each namespace total's description says it includes the matching items of nested
            // namespaces. The non-prefixed entries above hold the single-namespace values.
            factory.CreateDefinition("TNOI", "Total Number Of Interfaces", "The total number of interfaces including interfaces of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOD", "Total Number Of Delegates", "The total number of delegates including delegates of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOE", "Total Number Of Enums", "The total number of enums including enums of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOST", "Total Number Of Structs", "The total number of structs including structs of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOS", "Total Number Of Statements", "The total number of statements including statements of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // TCON's description frames it as the cyclomatic complexity count across the
            // namespace's methods, the aggregate of the per-method CC values.
            factory.CreateDefinition("TCON", "Total Complexity Of Namespace", "The total cyclomatic complexity count all methods of the namespace",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOT", "TotalNumberOfTypes", "The total number of types including types of nested namespaces",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOM", "Total Number Of Methods", "The total number of methods in the namespace",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNON", "Total Number Of Namespaces", "The total number of namespaces in the namespace",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // TLOC is the only namespace total in this constructor whose single-namespace
            // counterpart, the namespace LOC, is not registered here.
            factory.CreateDefinition("TLOC", "Total Physical Lines Of Code of Namespace including subnamespaces", "physical Lines Of code - calculated from generated code in this namespace (including subnamespaces)",
                MetricLayer.Namespace, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // The System block uses the same keys, names, types and constants as the string
            // overload. Only the order differs, with TLOC placed before TNOT, and the descriptions
            // are filled in.
            factory.CreateDefinition("TNOC", "TotalNumberOfClasses", "The total number of classes in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOI", "TotalNumberOfInterfaces", "The total number of interfaces in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOD", "TotalNumberOfDelegates", "The total number of delegates in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOE", "TotalNumberOfEnums", "The total number of enums in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOST", "TotalNumberOfStructs", "The total number of structs in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOS", "TotalNumberOfStatements", "The total number of statements in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            // As in the other overload, the system complexity total is keyed TC. The
            // namespace-level equivalent is keyed TCON.
            factory.CreateDefinition("TC", "TotalComplexity", "The total cyclomatic complexity count all methods of the namespace",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TLOC", "Total Physical Lines Of Code in the system", "physical Lines Of code - calculated from generated code in this system (including all namespaces)",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOT", "TotalNumberOfTypes", "The total number of types in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNOM", "TotalNumberOfMethods", "The total number of methods in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");

            factory.CreateDefinition("TNON", "TotalNumberOfNamespaces", "The total number of namespaces in the system",
                MetricLayer.System, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");


            // Layer 0 definitions ##############################################

            factory.CreateDefinition("TC", "TotalComplexity", "TODO",
                MetricLayer.Projects, MetricType.Propperty, TelreLixDefinitions.INFO_IMPACT, "0");
        }
    }
}
