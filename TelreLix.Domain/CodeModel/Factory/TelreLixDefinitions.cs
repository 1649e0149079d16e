/*
 * Collects the metric abbreviations used as registry keys, grouped by layer: method, type,
 * namespace, system and code model, plus aliases for metric dimensions. The factory keys
 * definitions per layer, so the same abbreviation, such as NOS or LOC, can appear in several
 * groups without clashing, while within one group each value must be unique. A definition created
 * with an unspecified layer is registered in the code model, system, namespace and type layers at
 * once, so its abbreviation must be free in all four.
 */
namespace TelreLix.Domain.CodeModel.Factory
{
    public class TelreLixDefinitions
    {
        /// <summary>
        /// Method-layer keys; NOS, NOOC, LC, BC and LOC repeat type-layer values, which works only
        /// because method definitions sit in their own layer dictionary.
        /// </summary>
        public const string METHOD_NUMBER_OF_STATEMENTS = "NOS";
        public const string METHOD_MAXIMUM_NESTING = "MN";
        public const string METHOD_NUMBER_OF_BLOCKS = "NOB";
        public const string METHOD_NUMBER_OF_CONDITIONALS = "NOCOND";
        public const string METHOD_CYCLOMATIC_COMPLEXITY = "CC";
        public const string METHOD_NUMBER_OF_OPERATION_CALLS = "NOOC";
        public const string METHOD_METHOD_COUPLING = "MC";
        public const string METHOD_FANOUT = "FANOUT";
        public const string METHOD_FANIN = "FANIN";
        public const string METHOD_NUMBER_OF_LINES_DUPLICATED_INTERNALLY = "NODUPLI";
        public const string METHOD_NUMBER_OF_LINES_DUPLICATED_EXTERNALLY = "NODUPLE";
        public const string METHOD_LINE_COVERAGE = "LC";
        public const string METHOD_BRANCH_COVERAGE = "BC";
        /// <summary>
        /// DisharmonyUtility.IsBrainMethod reads this key as a boolean metric on each method.
        /// </summary>
        public const string METHOD_BRAIN_METHOD_DISHARMONY = "BM";

        /// <summary>
        /// These two are static rather than const, so they can be reassigned at runtime and cannot
        /// be used where a constant is required, such as case labels or attribute arguments. Every
        /// other string here is const and is compiled into callers, so changing one means
        /// rebuilding those callers.
        /// </summary>
        public static string METHOD_LINES_OF_CODE = "LOC";
        public static string METHOD_NUMBER_OF_ACCESSED_VARIABLES = "NOAV";

        public const string TYPE_NUMBER_OF_PUBLIC_ATTRIBUTES = "NOPA";
        public const string TYPE_NUMBER_OF_PRIVATE_ATTRIBUTES = "NOPRA";
        public const string TYPE_NUMBER_OF_METHODS = "NOM";
        public const string TYPE_NUMBER_OF_STATEMENTS = "NOS";
        public const string TYPE_NUMBER_OF_CHILDREN = "NOC";
        public const string TYPE_DEPTH_OF_INHERITANCE_TREE = "DIT";
        public const string TYPE_HEIGHT_OF_INHERITANCE_TREE = "HIT";
        public const string TYPE_WEIGHTED_METHOD_COUNT = "WMC";
        public const string TYPE_COUPLING_BETWEEN_OBJECT_CLASSES = "CBO";
        public const string TYPE_AVERAGE_METHOD_WEIGHT = "AMW";
        public const string TYPE_WEIGHTED_NUMBER_OF_CONDITIONS = "WNOC";
        public const string TYPE_WEIGHTED_NUMBER_OF_STATEMENTS = "WNOS";
        public const string TYPE_NUMBER_OF_OPERATION_CALLS = "NOOC";
        public const string TYPE_NUMBER_OF_ACCESSOR_METHODS = "NOAM";
        public const string TYPE_NUMBER_OF_PUBLIC_ACCESSOR_METHODS = "NOPAM";
        public const string TYPE_NUMBER_OF_PUBLIC_METHODS = "NOPM";
        public const string TYPE_NUMBER_OF_PRIVATE_METHODS = "NOPRM";
        public const string TYPE_WEIGHT_OF_CLASS = "WOC";
        public const string TYPE_NUMBER_OF_LINES_DUPLICATED_INTERNALLY = "NODUPLIN";
        public const string TYPE_NUMBER_OF_LINES_DUPLICATED_EXTERNALLY = "NODUPLEX";
        public const string TYPE_TIGHT_CLASS_COHESION = "TCC";
        public const string TYPE_NUMBER_OF_METHODS_ADDED = "NOMA";
        public const string TYPE_NON_COMMENTING_LINES_OF_CODE = "NCLOC";
        public const string TYPE_LINE_COVERAGE = "LC";
        public const string TYPE_BRANCH_COVERAGE = "BC";
        /// <summary>
        /// DisharmonyUtility.HasBrainMethods reads this as a float and truncates it to int,
        /// treating the value as a count.
        /// </summary>
        public const string TYPE_NUMBER_OF_BRAIN_METHODS = "NOBM";
        /// <summary>
        /// Mixed case unlike its neighbors; the factory's default dictionaries compare keys
        /// case-sensitively, so lookups must use this exact spelling. DisharmonyUtility.IsDataClass
        /// reads it as a boolean.
        /// </summary>
        public const string TYPE_IS_DATA_CLASS = "DataClass";
        public const string TYPE_NUMBER_OF_NESTED_DATA_CLASSES = "NONDC";

        public const string TYPE_BUR = "BUR";

        // beware the lowercase v!
        public const string TYPE_BOvR = "BOvR";
        public const string TYPE_CPFD = "CPFD";
        public const string TYPE_CW = "CW";
        public const string TYPE_LACK_OF_COHESION = "LCOM";
        public const string TYPE_LOOSE_CLASS_COHESION = "LCC";
        public const string TYPE_NOACCM = "NOACCM";
        public const string TYPE_NAS = "NAS";
        public const string TYPE_NOVRM = "NOVRM";
        public const string TYPE_PNAS = "PNAS";
        public const string TYPE_RESPONSE_FOR_A_CLASS = "RFC";
        public const string TYPE_SPIDX = "SPIDX";
        public const string TYPE_NUMBER_OF_ATTRIBUTES = "NOA";
        public const string TYPE_LINES_OF_CODE = "LOC";
        public const string TYPE_WEIGHTED_LINES_OF_CODE = "WLOC";
        public const string TYPE_WEIGHTED_NUMBER_OF_COMMENTS = "WNOCmts";
        public const string TYPE_ACCESS_TO_FOREIGN_DATA = "ATFD";
        public const string TYPE_CRIX = "CRIX";
        public const string TYPE_NUMBER_OF_PROTECTED_METHODS = "NProtM";

        /// <summary>
        /// Type-layer keys for commit and author counts, written with an Scm prefix instead of the
        /// abbreviation style above.
        /// </summary>
        public const string TYPE_NUMBER_OF_COMMITS = "ScmCommits";
        public const string TYPE_FEQUENCES_OF_COMMITS_PER_WEEK = "ScmCommitsPerWeek";
        public const string TYPE_FEQUENCES_OF_COMMITS_PER_MONTH = "ScmCommitsPerMonth";
        public const string TYPE_NUMBER_OF_AUTHORS = "ScmAuthors";
        public const string TYPE_NUMBER_OF_COMMITTERS = "ScmCommitters";

        /// <summary>
        /// Namespace keys for the namespace's direct contents; NOC here means classes while the
        /// type-layer NOC means children, so the two meanings stay apart only through their layers.
        /// </summary>
        public const string NAMESPACE_NUMBER_OF_CLASSES = "NOC";
        public const string NAMESPACE_NUMBER_OF_INTERFACES = "NOI";
        public const string NAMESPACE_NUMBER_OF_STRUCTS = "NOST";
        public const string NAMESPACE_NUMBER_OF_DELEGATES = "NOD";
        public const string NAMESPACE_NUMBER_OF_ENUMS = "NOE";
        public const string NAMESPACE_NUMBER_OF_STATEMENTS = "NOS";
        public const string NAMESPACE_COMPLEXITY_OF_NAMESPACE = "CON";
        public const string NAMESPACE_NUMBER_OF_TYPES = "NOT";
        public const string NAMESPACE_NUMBER_OF_METHODS = "NOM";
        public const string NAMESPACE_NUMBER_OF_DIRECT_NAMESPACES = "NON";
        public const string NAMESPACE_NUMBER_OF_DIRECTED_CHILDREN = "NODC";
        public const string NAMESPACE_NUMBER_OF_ROOT_CLASSES = "NORC";
        public const string NAMESPACE_SUM_OF_HEIGHT_OF_INHERITANCE_OF_ROOT_CLASSES = "SOHOIORC";
        public const string NAMESPACE_NUMBER_OF_OPERATION_CALLS = "NOOC";
        public const string NAMESPACE_LINES_OF_CODE = "LOC";
        public const string NAMESPACE_NUMBER_OF_BRAIN_METHODS = "NOBM";
        public const string NAMESPACE_NUMBER_OF_NESTED_DATA_CLASSES = "NONDC";

        /// <summary>
        /// Total counterparts of the direct namespace counts, marked by a T prefix; most of these
        /// values reappear among the system keys below, kept apart by layer.
        /// </summary>
        public const string NAMESPACE_TOTAL_NUMBER_OF_CLASSES = "TNOC";
        public const string NAMESPACE_TOTAL_NUMBER_OF_INTERFACES = "TNOI";
        public const string NAMESPACE_TOTAL_NUMBER_OF_DELEGATES = "TNOD";
        public const string NAMESPACE_TOTAL_NUMBER_OF_ENUMS = "TNOE";
        public const string NAMESPACE_TOTAL_NUMBER_OF_STRUCTS = "TNOST";
        public const string NAMESPACE_TOTAL_NUMBER_OF_STATEMENTS = "TNOS";
        public const string NAMESPACE_TOTAL_COMPLEXITY_OF_NAMESPACE = "TCON";
        public const string NAMESPACE_TOTAL_NUMBER_OF_TYPES = "TNOT";
        public const string NAMESPACE_TOTAL_NUMBER_OF_METHODS = "TNOM";
        public const string NAMESPACE_TOTAL_NUMBER_OF_NAMESPACES = "TNON";
        public const string NAMESPACE_TOTAL_NUMBER_OF_DIRECT_CHILDREN = "TNODC";
        public const string NAMESPACE_TOTAL_NUMBER_OF_ROOT_CLASSES = "TNORC";
        public const string NAMESPACE_TOTAL_SUM_OF_HEIGHT_OF_INHERITANCE_OF_ROOT_CLASSES = "TSOHOIORC";
        public const string NAMESPACE_TOTAL_LINES_OF_CODE = "TLOC";
        public const string NAMESPACE_TOTAL_NUMBER_OF_BRAIN_METHODS = "TNOBM";
        public const string NAMESPACE_TOTAL_NUMBER_OF_NESTED_DATA_CLASSES = "TNONDC";


        /// <summary>
        /// System keys; TC is also the code model key below, so the two must stay in different
        /// layers.
        /// </summary>
        public const string SYSTEM_TOTAL_NUMBER_OF_CLASSES = "TNOC";
        public const string SYSTEM_TOTAL_NUMBER_OF_INTERFACES = "TNOI";
        public const string SYSTEM_TOTAL_NUMBER_OF_DELEGATES = "TNOD";
        public const string SYSTEM_TOTAL_NUMBER_OF_ENUMS = "TNOE";
        public const string SYSTEM_TOTAL_NUMBER_OF_STRUCTS = "TNOST";
        public const string SYSTEM_TOTAL_NUMBER_OF_STATEMENTS = "TNOS";
        public const string SYSTEM_TOTAL_COMPLEXITY = "TC";
        public const string SYSTEM_TOTAL_NUMBER_OF_TYPES = "TNOT";
        public const string SYSTEM_TOTAL_NUMBER_OF_METHODS = "TNOM";
        public const string SYSTEM_TOTAL_NUMBER_OF_NAMESPACES = "TNON";
        public const string SYSTEM_TOTAL_LINES_OF_CODE = "TLOC";
        public const string SYSTEM_TOTAL_NUMBER_OF_BRAIN_METHODS = "TNOBM";
        public const string SYSTEM_TOTAL_NUMBER_OF_NESTED_DATA_CLASSES = "TNONDC";

        public const string CODEMODEL_TOTAL_COMPLEXITY = "TC";

        /// <summary>
        /// Aliases that name a MetricDimension by role; being const, the chosen member is compiled
        /// into each caller.
        /// </summary>
        public const MetricDimension INFO_IMPACT = MetricDimension.SizeAndComplexity;
        public const MetricDimension CAUSE_IMPACT = MetricDimension.CouplingAndInheritance;
        public const MetricDimension INFO_POSITIV_SEVERITY = MetricDimension.Test;
        public const MetricDimension INFO_NEGATIV_SEVERITY = MetricDimension.Duplications;

        /// <summary>
        /// The private constructor stops instances; the class only holds these members.
        /// </summary>
        private TelreLixDefinitions()
        {
        }
    }
}
