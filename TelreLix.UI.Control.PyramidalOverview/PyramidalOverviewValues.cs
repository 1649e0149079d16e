/*
 * Holds raw counts for the pyramid overview and computes its ratios from them on each read, so
 * changing a count updates every ratio that uses it.
 */
namespace TelreLix.UI.Control.PyramidalOverview
{
	public struct PyramidalOverviewValues
	{
		public int NumberOfClasses { get; set; }
		public int NumberOfPackages { get; set; }
		public int NumberOfMethods { get; set; }
		public int NumberOfStatements { get; set; }
		public int CyclomaticComplexity { get; set; }
		public float IntrinsicMethodComplexity {
            get
            {
				// Ratios use float division, so a zero denominator gives Infinity or NaN instead
				// of throwing; 12 statements over 4 methods gives 3.
				return (float)this.CyclomaticComplexity/(float)this.NumberOfStatements;
            }
		}
		public float OperationStructuring
		{
			get
			{
				return (float)this.NumberOfStatements / this.NumberOfMethods;
			}
		}
		public float ClassStructuring
		{
			get
			{
				return (float)this.NumberOfMethods / this.NumberOfTypes;
			}
		}
		public float PackageStructuring
		{
			get
			{
				return (float)this.NumberOfTypes / this.NumberOfPackages;
			}
		}
		public float AverageNumberOfDerivedClasses
		{
			get
			{
				return (float)this.NumberOfChildren / this.NumberOfClasses;
			}
		}

        public int NumberOfTypes { get; set; }

        public int NumberOfChildren { get; set; }

		/// <summary>
		/// This is typed as object: the helper assigns a float here, and a default instance leaves
		/// it null.
		/// </summary>
		public object AverageHierarchyHeight { get; set; }

        public int NumberofOperationCalls { get; set; }
    }
}
