using System.ComponentModel;

namespace TelreLix.Domain.CodeModel
{
    /// <summary>
    /// Enum describing is a metric value was pure, generated from code, generated from a meta-model, or retrieved from an already existing source such file.
    /// 
    /// Source is essentially used for code generation, where we differentiate: 		
    /// Pure (code and metric combined), Generated (from IL, bytecode, etc), Retrieved (from existing XML file), Meta-Model (from ECore or CDIF, typically with meta-metrics) and Other (not known)
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// A metric value was generated from IL-code, Java-byte-line, etc. 
        /// </summary>
        [Description("Generated From IL, bytecode, etc")]
        Generated,
        /// <summary>
        /// A metric value and code value is gathered at the same time (typically via the Syntax tree).
        /// </summary>
        Pure,
        /// <summary>
        /// A metric value that was retrieved, not computed. 
        /// </summary>
        Retrieved,
        /// <summary>
        /// A metric value that came from a meta-model, typically via UML, CDIF or Ecore.
        /// </summary>
        MetaModel,
        /// <summary>
        /// Other sources.
        /// </summary>
        Other,
        Decompiled = Generated,
        AstVisitor = Pure
    }

    /// <summary>
    /// Language
    /// </summary>
    public enum Language
    {
        CS,
        VB_NET,
        Java,
        C_PLUS_PLUS,
        C,
        Other,
        /// <summary>
        /// Both aliases equal CS. Add real languages above them, or the implicit numbering will
        /// collide.
        /// </summary>
        CSharp = CS,
        ProgrammingLanguage = CS
    }

    /// <summary>
    /// Metric Details Dimension
    /// </summary>
    public enum MetricDimension
    {
        Disharmony,
        SizeAndComplexity,
        CouplingAndInheritance,
        Documentation,
        Test,
        Issues, 
        Duplications,
        SCM,
        Other,
        Internal,
        /// <summary>
        /// Everything from here on is an alias. A new dimension added after this point would reuse
        /// the value of SizeAndComplexity plus one.
        /// </summary>
        Size = SizeAndComplexity,
        ARITHMETICAL = SizeAndComplexity,
        Coupling = CouplingAndInheritance,
        PATHANALYSING = CouplingAndInheritance,
        Slice = Duplications,
        Duplication = Duplications,
        SETANALYSING = Duplications,
        TestCoverage = Test,
        Coverage = Test,
        QUALITYANALYSIS = Test,
        NumberOfAssociations = Internal,
        ABSOLUTE = Internal
    }

    /// <summary>
    /// Is the metric typically an integer, a percentage (normalized 0..1), a float (comprised between [0..N]), or a boolean. 
    /// </summary>
    public enum MetricType
    {
        Float,
        Integer,
        Percentage,
        Boolean,
        /// <summary>
        /// Propperty is an alias of Integer. Only the first four members are distinct.
        /// </summary>
        Physical = Integer,
        Propperty = Integer,
        Additive = Integer,
        MetricTotalComplexity = Integer,
        Derived = Float,
        MetricAverage = Float,
        Aggregative = Float,
        Complexity = Float,
        BytecodeDependent = Float,
        UNKNOWN = Float,
        Dynamic = Percentage,
        Coverage = Percentage,
        MetricRatio = Percentage,
        Ratio = Percentage
    }

    /// <summary>
    /// Levels where metrics can be attached. 
    /// </summary>
    public enum MetricLayer
    {
        /// <summary>
        /// The factory keeps a dictionary for every layer except Unspecified. Unspecified means
        /// "register at CodeModel, System, Namespace and Type".
        /// </summary>
        CodeModel,
        System,
        Namespace,
        Type,
        Method,
        Property,
        Field, 
        LocalField,
        MethodDependency, 
        Unspecified,
        /// <summary>
        /// Aliases map onto the members above. New distinct layers go before them and also need an
        /// entry in ClearFactory.
        /// </summary>
        Project = CodeModel,
        Projects = CodeModel,
        Global = CodeModel,
        Root = System,
        Solution = System,
        SYSTEM = System,
        NameSpace = Namespace,
        Package = Namespace,
        NAMESPACE = Namespace,
        Class = Type,
        CLASS = Type,
        Leaf = Method,
        UNKNOWN = Unspecified
    }
}
