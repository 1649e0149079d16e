/*
 * Public adapter that presents a TypeDefinition's metric properties through ITypeMetrics. Each
 * property reads from and writes to the wrapped definition, so the adapter keeps no copies and a
 * value set on either side is seen by the other at once. The constructor takes the definition
 * without checking it, so a null source fails on the first property access.
 */
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model.Definition {
    public class TypeMetrics : ITypeMetrics {

        /// <summary>
        /// The only state; set once by the constructor, so one adapter always serves the same
        /// TypeDefinition.
        /// </summary>
        private TypeDefinition source;
        public TypeMetrics(TypeDefinition source) {
            this.source = source;
        }

        /// <summary>
        /// Attribute counts are split by visibility and stored separately on the definition; the
        /// adapter does not add them up.
        /// </summary>
        public int NumberOfPublicAttributes {
            get { return source.NumberOfPublicAttributes; }
            set { source.NumberOfPublicAttributes = value; }
        }

        public int NumberOfPrivateAttributes {
            get { return source.NumberOfPrivateAttributes; }
            set { source.NumberOfPrivateAttributes = value; }
        }

        public int NumberOfMethods {
            get { return source.NumberOfMethods; }
            set { source.NumberOfMethods = value; }
        }

        public int NumberOfILStatements {
            get { return source.NumberOfILStatements; }
            set { source.NumberOfILStatements = value; }
        }

        public int NumberOfChildren {
            get { return source.NumberOfChildren; }
            set { source.NumberOfChildren = value; }
        }

        public int DepthOfInheritanceTree {
            get { return source.DepthOfInheritanceTree; }
            set { source.DepthOfInheritanceTree = value; }
        }

        public int HeightOfInheritanceTree {
            get { return source.HeightOfInheritanceTree; }
            set { source.HeightOfInheritanceTree = value; }
        }

        /// <summary>
        /// Forwarded as stored: WeightedMethodCount and AverageMethodWeight are not derived from
        /// each other here, so setting one does not change the other through this adapter.
        /// </summary>
        public int WeightedMethodCount {
            get { return source.WeightedMethodCount; }
            set { source.WeightedMethodCount = value; }
        }

        public int CouplingBetweenObjectClasses {
            get { return source.CouplingBetweenObjectClasses; }
            set { source.CouplingBetweenObjectClasses = value; }
        }

        public float AverageMethodWeight {
            get { return source.AverageMethodWeight; }
            set { source.AverageMethodWeight = value; }
        }

        public int WeightNumberOfConditionals {
            get { return source.WeightNumberOfConditionals; }
            set { source.WeightNumberOfConditionals = value; }
        }


        public int WeigthedNumberOfStatements {
            get { return source.WeigthedNumberOfStatements; }
            set { source.WeigthedNumberOfStatements = value; }
        }

        public int NumberofOperationCalls {
            get { return source.NumberofOperationCalls; }
            set { source.NumberofOperationCalls = value; }
        }

        /// <summary>
        /// The total and public-only accessor counts are two independent properties; neither is
        /// computed from the other here.
        /// </summary>
        public int NumberOfAccessorMethods {
            get { return source.NumberOfAccessorMethods; }
            set { source.NumberOfAccessorMethods = value; }
        }

        public int NumberOfPublicAccessorMethods {
            get { return source.NumberOfPublicAccessorMethods; }
            set { source.NumberOfPublicAccessorMethods = value; }
        }

        public int NumberOfPublicMethods {
            get { return source.NumberOfPublicMethods; }
            set { source.NumberOfPublicMethods = value; }
        }

        public float WeightOfClass {
            get { return source.WeightOfClass; }
            set { source.WeightOfClass = value; }
        }

        #region Duplication related metrics

	/// <summary>
	/// Internal and external duplication counts are kept as two separate values on the definition.
	/// </summary>
	public int NumberOfLinesOfCodeDuplicatedInternally {
		get { return source.NumberOfLinesOfCodeDuplicatedInternally; }
		set { source.NumberOfLinesOfCodeDuplicatedInternally = value; }
	}

	public int NumberOfLinesOfCodeDuplicatedExternally {
		get { return source.NumberOfLinesOfCodeDuplicatedExternally; }
		set { source.NumberOfLinesOfCodeDuplicatedExternally = value; }
	}

	#endregion

	#region Properties

	/// <summary>
	/// Virtual, unlike most members here, so a subclass may override these three forwarders; the
	/// non-virtual ones always forward.
	/// </summary>
	public virtual float TightClassCohesion {
		get { return source.TightClassCohesion; }
		set { source.TightClassCohesion = value; }
	}

	public virtual float NumberOfMethodsAdded {
		get { return source.NumberOfMethodsAdded; }
		set { source.NumberOfMethodsAdded = value; }
	}

	public virtual int NonCommentingLinesOfCode {
		get { return source.NonCommentingLinesOfCode; }
		set { source.NonCommentingLinesOfCode = value; }
	}

	/// <summary>
	/// Coverage values are floats passed through unchanged. The adapter applies no range check, so
	/// it stores any value the definition accepts.
	/// </summary>
	public float LineCoverage {
		get { return source.LineCoverage; }
		set { source.LineCoverage = value; }
	}

	public float BranchCoverage {
		get { return source.BranchCoverage; }
		set { source.BranchCoverage = value; }
	}
    #endregion
    }
}
