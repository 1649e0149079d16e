/*
 * Models one type in the code model and derives its object-oriented metrics from the members and
 * relations attached to it. The Add methods fill HashSet-backed collections, set the back
 * reference on the other element (BaseClass, EnclosingType, ImplementedInterfaces, AccessingTypes,
 * GenericType) and, for methods and fields, raise the counters that later metrics read. DIT, HIT,
 * WMC, CBO, AMC, WOC and the statement, conditional and call sums are computed lazily from a -1
 * sentinel on first read and then cached. The model should therefore be fully built before any of
 * them, or AllMetrics, is read. Every cached value can be overwritten through its setter, and
 * assigning -1 makes the next read recompute it.
 */
using System;
using System.Collections.Generic;

using TelreLix.Domain.Model;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model.Definition
{
    /// <summary>
    /// Takes its shared element behaviour from AbstractCodeModelElement and overrides Accept,
    /// AllMetrics and Layer.
    /// </summary>
    public class TypeDefinition : AbstractCodeModelElement, ITypeDefinition
    {
        /// <summary>
        /// Per-type metric object, created by the parameterless constructor with a reference back
        /// to this instance and replaceable through Metrics.
        /// </summary>
        private ITypeMetrics metrics;

        #region Properties
        public virtual INamespaceDefinition EnclosingNamespace { get; set; }
        public virtual MemberVisibility Visibility { get; set; }

        // Inheritance
        public virtual ITypeDefinition BaseClass { get; set; } 
        /// <summary>
        /// Hands out the live set, so adding to it directly skips assigning BaseClass on the child.
        /// </summary>
        public virtual ICollection<ITypeDefinition> DerivedTypes { get { return derivedTypes; } }
        /// <summary>
        /// Links both sides: the child joins DerivedTypes and gets this type as BaseClass.
        /// NumberOfChildren is not changed, and a DIT or HIT value already cached is not
        /// recomputed.
        /// </summary>
        public virtual void AddDerivedType(ITypeDefinition typeDefinition) {
            derivedTypes.Add(typeDefinition);
            typeDefinition.BaseClass = this;
        }

        /// <summary>
        /// Live sets for both sides; adding to them directly bypasses the interface check below.
        /// </summary>
        public virtual ICollection<ITypeDefinition> ImplementedInterfaces { get { return implementedInterfaces; } }
        public virtual ICollection<ITypeDefinition> ImplementingTypes { get { return implementingTypes; } }
        /// <summary>
        /// Only an interface accepts implementors. For an interface the implementor is stored here
        /// and this interface is added directly to the implementor's ImplementedInterfaces. For any
        /// other Type an ArgumentException naming both types and the implementor's kind is thrown,
        /// and nothing is added.
        /// </summary>
        public virtual void AddImplementingTypeBidirectional(ITypeDefinition implementingTypeDefinition) {
            if (IsInterface) {
            implementingTypes.Add(implementingTypeDefinition);
            implementingTypeDefinition.ImplementedInterfaces.Add(this);
            }
            else {
                throw new ArgumentException("TypeDefinition is not an interface: " +
                    Name + " implementingType is " + implementingTypeDefinition.Name + "  type " + implementingTypeDefinition.Type.ToString());

            }
        }

        // AccessedTypes / AccessingTypes
        public virtual ICollection<ITypeDefinition> AccessedTypes { get { return accessedTypes; } }
        /// <summary>
        /// Records a usage in both directions: the target goes into this type's AccessedTypes and
        /// this type into the target's AccessingTypes. Both are sets, so repeating the same pair
        /// adds nothing new to either.
        /// </summary>
        public virtual void AddAccessedTypeBidirectional(ITypeDefinition typeDefinition) {
            AccessedTypes.Add(typeDefinition);
            typeDefinition.AddAccessingType(this);
        }

        /// <summary>
        /// One-sided variant that leaves the target's AccessingTypes untouched.
        /// </summary>
        private void AddAccessedType(ITypeDefinition typeDefinition) {
            AccessedTypes.Add(typeDefinition);
        }


        public virtual ICollection<ITypeDefinition> AccessingTypes { get { return accessingTypes; } }
        /// <summary>
        /// Fills only this side; AddAccessedTypeBidirectional calls it on the target to create the
        /// reverse link.
        /// </summary>
        public void AddAccessingType(ITypeDefinition typeDefinition) {
            AccessingTypes.Add(typeDefinition);
        }

        /// <summary>
        /// Initialized inline to an empty set and get-only, so callers add couplings to the
        /// collection itself.
        /// </summary>
        public virtual ICollection<ScmCoupling> ScmCoupledTypes { get; } = new HashSet<ScmCoupling>();

        // Nested types and the enclosing type
        public virtual ITypeDefinition EnclosingType { get; set; }
        public virtual ICollection<ITypeDefinition> NestedTypes { get { return nestedTypes; } }
        /// <summary>
        /// The child's EnclosingType becomes this type, which makes its IsInnerClass true.
        /// </summary>
        public virtual void AddNestedTypeDefinition(ITypeDefinition typeDefinition) {
            nestedTypes.Add(typeDefinition);
            typeDefinition.EnclosingType = this;
        }
        /// <summary>
        /// True for any type whose EnclosingType is set, whether through AddNestedTypeDefinition or
        /// directly.
        /// </summary>
        public virtual bool IsInnerClass {
            get {
                return EnclosingType != null;
            }
        }

        // Methods
        public virtual ICollection<IMethodDefinition> Methods {  get { return methodDefinitions; } }
        /// <summary>
        /// The Contains guard keeps the counters in step with the set: adding the same method twice
        /// returns early, so each counter rises only once. Each condition is checked on its own;
        /// for example, a getter flagged IsPublicAccessor and IsPublic raises NumberOfMethods,
        /// NumberOfAccessorMethods, NumberOfPublicAccessorMethods and NumberOfPublicMethods by one
        /// each. Methods added straight to the Methods collection skip these counters but are still
        /// summed by WMC and the other aggregates.
        /// </summary>
        public virtual void AddMethodDefinition(IMethodDefinition methodDefinition) {
            if (methodDefinitions.Contains(methodDefinition)) return;
            methodDefinitions.Add(methodDefinition);
            methodDefinition.EnclosingType = this;
            NumberOfMethods++;
            if (methodDefinition.IsPropertyGetter || methodDefinition.IsPropertySetter)
                NumberOfAccessorMethods++;
            if (methodDefinition.IsPublicAccessor)
                NumberOfPublicAccessorMethods++;
            if (methodDefinition.IsPublic)
                NumberOfPublicMethods++;
        }

        // Properties
        public virtual ICollection<IPropertyDefinition> Properties { get { return propertyDefinitions; } }
        /// <summary>
        /// No guard and no counters: the set ignores a repeated property, and each added property
        /// gets this type as EnclosingType.
        /// </summary>
        public virtual void AddPropertyDefinition(IPropertyDefinition propertyDefinition) {
            propertyDefinitions.Add(propertyDefinition);
            propertyDefinition.EnclosingType = this;
        }

        // Attributes, members, fields
        public virtual ICollection<IFieldDefinition> Members { get => fieldDefinitions; }
        /// <summary>
        /// Adds a field, sets its EnclosingType and makes its declared type an accessed type in
        /// both directions, which feeds CouplingBetweenObjectClasses. The field's Type must be
        /// non-null, because the bidirectional call invokes AddAccessingType on it. Only
        /// MemberVisibility.Public counts as public, and every other visibility value raises
        /// NumberOfPrivateAttributes. A repeated field returns at the Contains check before any
        /// counter changes.
        /// </summary>
        public virtual void AddFieldDefinitionWithTypeDependency(IFieldDefinition fieldDefinition)  {
            if (fieldDefinitions.Contains(fieldDefinition)) return;
            fieldDefinitions.Add(fieldDefinition);
            fieldDefinition.EnclosingType = this;
            AddAccessedTypeBidirectional(fieldDefinition.Type);
            if (fieldDefinition.Visibility == MemberVisibility.Public) {
                NumberOfPublicAttributes++;
            }
            else {
                NumberOfPrivateAttributes++;
            }

        }
        /// <summary>
        /// Unlike the other collections this is a List, so adding the same attribute twice keeps
        /// two entries.
        /// </summary>
        private ICollection<IAttribute> attributes = new List<IAttribute>();
        public virtual ICollection<IAttribute> Attributes { get { return attributes; } }
        public void AddAttribute(IAttribute attribute) => attributes.Add(attribute); 

        /* Generics */

        public virtual bool IsGeneric { get; set; }
        public bool IsGenericMethodParameter { get; set; }

        /// <summary>
        /// Filled only through AddGenericInstance, which also sets the flags on both sides.
        /// </summary>
        public ICollection<ITypeDefinition> GenericInstances { get => genericInstances; }
        public virtual ITypeDefinition GenericType { get; set; }
        public virtual bool IsGenericTypeInstance { get; set; }
        /// <summary>
        /// Links an instance to its generic definition: both are marked IsGeneric, and the instance
        /// is also marked IsGenericTypeInstance and gets this type as GenericType.
        /// </summary>
        public void AddGenericInstance(ITypeDefinition genericInstance) {
            IsGeneric = true;
            genericInstance.IsGeneric = true;
            genericInstance.IsGenericTypeInstance = true;
            genericInstance.GenericType = this;
            genericInstances.Add(genericInstance);
        }

        public virtual ICollection<ITypeDefinition> GenericTypeParameters { get => genericTypeParameters; }
        public virtual bool IsGenericTypeParameter { get; set; }
        /// <summary>
        /// Flags the parameter as generic and as a type parameter before storing it; this type's
        /// own IsGeneric is left as it is.
        /// </summary>
        public virtual void AddGenericTypeParameter(ITypeDefinition genericTypeParameterDefinition) {
            genericTypeParameterDefinition.IsGeneric = true;
            genericTypeParameterDefinition.IsGenericTypeParameter = true;
            genericTypeParameters.Add(genericTypeParameterDefinition);
        }

        public virtual ICollection<ITypeDefinition> GenericTypeArguments { get { return genericTypeArguments; } }
        public virtual bool IsGenericTypeArgument { get; set; }
        /// <summary>
        /// Sets only the argument's IsGenericTypeArgument flag; the argument is not marked
        /// IsGeneric.
        /// </summary>
        public virtual void AddGenericTypeArgument(ITypeDefinition genericTypeArgumentDefinition) {
            genericTypeArgumentDefinition.IsGenericTypeArgument = true;
            genericTypeArguments.Add(genericTypeArgumentDefinition);
        }

        // Type Kind
        public virtual bool IsSealed { get; set; }
        public virtual bool IsStatic { get; set; }

        /// <summary>
        /// The Is... kind checks below are all read from this value, so it must be set before
        /// AddImplementingTypeBidirectional is called and before HIT, WMC or the conditional sum is
        /// read.
        /// </summary>
        public virtual TypeType Type { get; set; }
        public virtual bool IsInterface
        {
            get
            {
                return Type == TypeType.Interface;
            }
        }
        public virtual bool IsDelegate
        {
            get
            {
                return Type == TypeType.Delegate;
            }
        }
        public virtual bool IsEnum
        {
            get
            {
                return Type == TypeType.Enum;
            }
        }
        public virtual bool IsClass
        {
            get
            {
                return Type == TypeType.Class;
            }
        }
        public virtual bool IsStruct
        {
            get
            {
                return Type == TypeType.Struct;
            }
        }
        public virtual bool IsValueType
        {
            get
            {
                return Type == TypeType.ValueType;
            }
        }
        /// <summary>
        /// Independent flags that are not derived from Type.
        /// </summary>
        public virtual bool IsAttribute { get; set; }
        public virtual bool IsException { get; set; }

        // Common properties
        public virtual string FullQualifiedName { get; set; }
        public virtual bool IsAbstract { get; set; }
        public virtual bool IsStub { get; set; } // Between the ILSpy loading and the ILSpy visiting, a type can be found, accessed and still not defined. 
        public virtual int StartLine { get; set; }
        public virtual int EndLine { get; set; }
        public bool IsAutoGenerated { get; set; }
        public virtual string FileName { get; set; }
        public virtual int NumberOfPublicAttributes { get; set; }
        public virtual int NumberOfPrivateAttributes { get; set; }
        public virtual int NumberOfMethods { get; set; }
        public virtual int PhysicalLinesOfCode { get; set; }
        public virtual int NonCommentingLinesOfCode { get; set; }
        public virtual float LineCoverage { get; set; }
        public virtual float BranchCoverage { get; set; }

        /// <summary>
        /// Alias of WeigthedNumberOfStatements: reading it triggers the statement sum on first
        /// access, writing it replaces the cached sum, and AllMetrics reports it as LLOC.
        /// </summary>
        public virtual int NumberOfILStatements
		{
			get {
                return WeigthedNumberOfStatements;
			}
			set { this.WeigthedNumberOfStatements = value; }
        }

        /// <summary>
        /// A plain value that is not derived from DerivedTypes.
        /// </summary>
        public virtual int NumberOfChildren { get; set; }

        /// <summary>
        /// Depth of Inheritance Tree (DIT)
        /// </summary>
        public virtual int DepthOfInheritanceTree
        {
            get
            {
                // Counts the steps up the BaseClass chain: for C deriving from B deriving from A,
                // with A having no base, C gets 2, B gets 1 and A gets 0. The chain must end in
                // null, or the loop does not terminate.
                if (depthOfInheritanceTree == -1)
                {
                    depthOfInheritanceTree = 0;
                    for (ITypeDefinition baseType = BaseClass; baseType != null; baseType = baseType.BaseClass)
                    {
                        depthOfInheritanceTree++;
                    }
                }
                return depthOfInheritanceTree;
            }
            set { depthOfInheritanceTree = value; }
        }

        /// <summary>
        /// Height of Inheritance Tree (HIT)
        /// </summary>
        public virtual int HeightOfInheritanceTree
        {
            get
            {
                // Interfaces and types without derived types stay at 0; otherwise the height is 1
                // plus the highest child. For A with child B and grandchild C, C is 0, B is 1 and
                // A is 2, and each child caches its own value during the recursion. Every derived
                // type must be a TypeDefinition, because the foreach casts to it.
                if (heightOfInheritanceTree == -1)
                {
                    heightOfInheritanceTree = 0;
                    if (!(this.IsInterface))
                    {
                        int maximumHeight = 0;
                        if (DerivedTypes.Count > 0)
                        {
                            foreach (TypeDefinition derivedType in DerivedTypes)
                            {
                                if (derivedType.HeightOfInheritanceTree > maximumHeight)
                                {
                                    maximumHeight = derivedType.HeightOfInheritanceTree;
                                }
                            }
                            heightOfInheritanceTree = 1 + maximumHeight;
                        }
                    }
                }
                return heightOfInheritanceTree;
            }
            set { heightOfInheritanceTree = value; }
        }

		#endregion

		#region Supporting Fields

		/// <summary>
		/// Backing sets for the relation collections. A HashSet ignores an element equal to one
		/// already present, and the getters hand these sets out, so callers can also change them
		/// directly.
		/// </summary>
		private ICollection<ITypeDefinition> derivedTypes = new HashSet<ITypeDefinition>();
        private ICollection<ITypeDefinition> implementedInterfaces = new HashSet<ITypeDefinition>();
        private ICollection<ITypeDefinition> implementingTypes = new HashSet<ITypeDefinition>();
        private ICollection<ITypeDefinition> accessedTypes = new HashSet<ITypeDefinition>();
        private ICollection<ITypeDefinition> accessingTypes = new HashSet<ITypeDefinition>();
		private ICollection<ITypeDefinition> nestedTypes = new HashSet<ITypeDefinition>();
        private ICollection<IMethodDefinition> methodDefinitions = new HashSet<IMethodDefinition>();
        private ICollection<IPropertyDefinition> propertyDefinitions = new HashSet<IPropertyDefinition>();
        private ICollection<IFieldDefinition> fieldDefinitions = new HashSet<IFieldDefinition>();
        private ISet<ITypeDefinition> genericInstances = new HashSet<ITypeDefinition>();
        private ICollection<ITypeDefinition> genericTypeParameters = new HashSet<ITypeDefinition>();
        private ICollection<ITypeDefinition> genericTypeArguments = new HashSet<ITypeDefinition>();

        /// <summary>
        /// -1 marks a metric that has not been computed yet; each lazy getter replaces it on first
        /// read.
        /// </summary>
        private int depthOfInheritanceTree = -1;
		private int heightOfInheritanceTree = -1;
		private int weightedMethodCount = -1;
		private int couplingBetweenObjectClasses = -1;
		private float averageMethodWeight = -1;
		private int weightedNumberOfConditionals = -1;
		private int weightedNumberOfStatements = -1;
		private int numberofOperationCalls = -1;
        private float weightOfClass = -1;

        #endregion Fields

        /// <summary>
        /// Creates the TypeMetrics companion for this instance; the named constructor chains here,
        /// so every instance gets one.
        /// </summary>
        public TypeDefinition() {
            metrics = new TypeMetrics(this);
		}

		public TypeDefinition(string name) : this()
		{
			Name = name;
		}

        /// <summary>
        /// The visitor receives this instance through its Visit overload.
        /// </summary>
        public override void Accept(ICodeModelVisitor visitor) {
            visitor.Visit(this);
        }
        #region Types stats 
        #region Inheritance stats

        /// <summary>
        /// Weighted number of Methods per Class (WMC)
        /// 
        /// sum of the complexities of its methods
        /// </summary>
        public virtual int WeightedMethodCount
        {
            get
            {
                // Sums CyclomaticComplexity over Methods, with interfaces fixed at 0; methods of
                // complexity 1, 3 and 4 give 8. Every element must be a MethodDefinition because
                // of the foreach cast, and once computed the sum does not change when methods are
                // added later.
                if (weightedMethodCount == -1)
                {
                    weightedMethodCount = 0;
                    if (!(this.IsInterface))
                    {
                        foreach (MethodDefinition methodDefinition in this.Methods)
                        {
                            weightedMethodCount = weightedMethodCount + methodDefinition.CyclomaticComplexity;
                        }
                    }
                }
                return weightedMethodCount;
            }
            set { weightedMethodCount = value; }
        }

        public virtual int CouplingBetweenObjectClasses
        {
            get
            {
                if (couplingBetweenObjectClasses == -1)
                {
                    // The number of distinct accessed types at first read, including the field
                    // types added through AddFieldDefinitionWithTypeDependency.
                    couplingBetweenObjectClasses = AccessedTypes.Count;
                }
                return couplingBetweenObjectClasses;
            }
            set { couplingBetweenObjectClasses = value; }
        }

        #endregion


        /// <summary>
        /// Average Method Complexity (AMC)
        /// 
        /// measures the average method size for each class
        /// </summary>
        public virtual float AverageMethodWeight
        {
            get
            {
                // Comparing with -1d works because the float -1 widens exactly to the double -1.
                // The average divides WMC by the counter that AddMethodDefinition maintains: WMC
                // 10 over 4 methods gives 2.5, and a type with no counted methods gives 0 instead
                // of dividing by zero. Reading it also computes and caches WMC.
                if (averageMethodWeight == -1d)
                {
                    averageMethodWeight = 0;
                    averageMethodWeight = NumberOfMethods == 0 ? 0 : (float) WeightedMethodCount / NumberOfMethods;
                }
                return averageMethodWeight;
            }
            set { averageMethodWeight = value; }
        }

        public virtual int WeightNumberOfConditionals
        {
            get
            {
                // Same pattern as WMC, summing NumberOfConditionals, with interfaces again fixed
                // at 0.
                if (weightedNumberOfConditionals == -1)
                {
                    weightedNumberOfConditionals = 0;
                    if (! (this.IsInterface) )
                    {
                        foreach (MethodDefinition methodDefinition in this.Methods)
                        {
                            weightedNumberOfConditionals = weightedNumberOfConditionals + methodDefinition.NumberOfConditionals;
                        }
                    }
                }
                return weightedNumberOfConditionals;
            }
            set { weightedNumberOfConditionals = value; }
        }

        public virtual int WeigthedNumberOfStatements
        {
            get
            {
                // Sums NumberOfStatements over Methods; unlike WMC there is no interface check, so
                // the methods of an interface are counted too.
                if (weightedNumberOfStatements == -1)
                {
                    weightedNumberOfStatements = 0;
                    foreach (MethodDefinition methodDefinition in this.Methods)
                    {
                        weightedNumberOfStatements = weightedNumberOfStatements + methodDefinition.NumberOfStatements;
                    }
                }
                return weightedNumberOfStatements;
            }
            set { weightedNumberOfStatements = value; }
        }

        public virtual int NumberofOperationCalls
        {
            get
            {
                // Sums each method's operation calls with the same cast and caching as the other
                // aggregates.
                if (numberofOperationCalls == -1)
                {
                    numberofOperationCalls = 0;
                    foreach (MethodDefinition methodDefinition in this.Methods)
                    {
                        numberofOperationCalls = numberofOperationCalls + methodDefinition.NumberofOperationCalls;
                    }
                }
                return numberofOperationCalls;
            }
            set { numberofOperationCalls = value; }
        }

        /// <summary>
        /// These counters are raised only by AddMethodDefinition; NumberOfPublicAccessorMethods and
        /// NumberOfPublicMethods feed WeightOfClass.
        /// </summary>
        public virtual int NumberOfAccessorMethods { get; set; }

        public virtual int NumberOfPublicAccessorMethods { get; set; }

        public virtual int NumberOfPublicMethods { get; set; }

        /// <summary>
        /// Weight of Class (WOC)
        /// </summary>
        public virtual float WeightOfClass
        {
            get
            {
                // WOC is public methods divided by public methods plus public accessors plus
                // public attributes: 3, 1 and 2 give 3 / 6 = 0.5. If all three are 0 the result is
                // NaN, which differs from -1, so the NaN is cached like any other result.
                if (weightOfClass == -1)
                {
                    var denominator = NumberOfPublicMethods + NumberOfPublicAccessorMethods + NumberOfPublicAttributes;
                    if (denominator != 0)
                    {
                        weightOfClass = (float) NumberOfPublicMethods / denominator;
                    }
                    else
                    {
                        weightOfClass = Single.NaN;
                    }
                }
                return weightOfClass;
            }
            set
            {
                weightOfClass = value;
            }
        }

        /// <summary>
        /// Plain flags set from outside; nothing in this class computes them.
        /// </summary>
        public virtual bool IsDataClass { get; set; }
        public virtual bool IsRootClass { get; set; }
        #endregion

        #region Model element (the IModeleElement interface)
        /// <summary>
        /// Builds a new list on each call, in a fixed order. Values become strings by
        /// concatenation, so booleans read True or False and floats follow the current culture,
        /// while a null FullQualifiedName gives a null value. Reading WMC, WOC and LLOC here
        /// computes and caches them.
        /// </summary>
        public override IList<MetricDetail> AllMetrics() {
            IList<MetricDetail> details = new List<MetricDetail>();

            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "FQN",
                        LongName = "Full qualified name",
                        ValueAsString = FullQualifiedName
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "abstract",
                        LongName = "abstract type",
                        ValueAsString = IsAbstract+""
                    }
            );
            details.Add(
				    new MetricDetail()
				    {
					    ShortName = "generic",
					    LongName = "generic type",
					    ValueAsString = IsGeneric+""
				    }
			    );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "inner",
                        LongName = "inner class",
                        ValueAsString = IsInnerClass+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "sealed",
                        LongName = "sealed type",
                        ValueAsString = IsSealed+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "static",
                        LongName = "static type",
                        ValueAsString = IsStatic+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "stub",
                        LongName = "stub type",
                        ValueAsString = IsStub+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "LOC",
                        LongName = "Physical Lines Of Code",
                        ValueAsString = PhysicalLinesOfCode+""
                    }
            );
            details.Add(
					new MetricDetail()
					{
						ShortName = "LLOC",
						LongName = "Logical Lines of Code",
						ValueAsString = NumberOfILStatements+""
					}
				);
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "NOC",
                        LongName = "Number Of Children",
                        ValueAsString = NumberOfChildren+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "NOPA",
                        LongName = "Number Of Public Attributes",
                        ValueAsString = NumberOfPublicAttributes+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "NOPM",
                        LongName = "Number Of Public Methods",
                        ValueAsString = NumberOfPublicMethods+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "NOPRA",
                        LongName = "Number Of Private Attributes",
                        ValueAsString = NumberOfPrivateAttributes+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "NOM",
                        LongName = "Number of Methods",
                        ValueAsString = NumberOfMethods+""
                    }
            );
            // NOA exists only here, as the sum of the public and private attribute counters.
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "NOA",
                        LongName = "Number of attributes",
                        ValueAsString = (NumberOfPublicAttributes + NumberOfPrivateAttributes).ToString()
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "WMC",
                        LongName = "Weighted Method Count",
                        ValueAsString = WeightedMethodCount+""
                    }
            );
            // Shows NaN when the type has no public methods, public accessors or public
            // attributes.
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "WOC",
                        LongName = "Weighted Of Class",
                        ValueAsString = WeightOfClass+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "LC",
                        LongName = "Line Coverage",
                        ValueAsString = LineCoverage+""
                    }
            );
            details.Add(
                    new MetricDetail()
                    {
                        ShortName = "BC",
                        LongName = "Branch Coverage",
                        ValueAsString = BranchCoverage+""
                    }
            );
            return details;
        }
        #endregion

        #region Scm, Issues, Duplications
        /// <summary>
        /// Plain values that are not derived in this class.
        /// </summary>
        public int NumberOfLinesOfCodeDuplicatedInternally { get; set; }
		public int NumberOfLinesOfCodeDuplicatedExternally { get; set; }
        
        public virtual float TightClassCohesion { get; set; }
        public virtual float NumberOfMethodsAdded { get; set; }
        /// <summary>
        /// Assigning here replaces the object the constructor created.
        /// </summary>
        public ITypeMetrics Metrics {
            get => metrics;
            set => metrics = value;
        }
        /// <summary>
        /// Attaches this element's metrics at the Type level of MetricLayer.
        /// </summary>
        public override MetricLayer Layer => MetricLayer.Type;
        public string SourceCodeText { get; set; }
        public SourceCode SourceCode { get; set; }
        #endregion
	}
}
