/*
 * Write-through adapter that exposes a SystemDefinition's Total properties as ISystemTotals;
 * SystemDefinition builds one over itself in its constructor. Nothing is stored here. Setting
 * TotalComplexity to 40 on the adapter reads back as 40 from source.TotalComplexity, and
 * AllMetrics shows it as TCOS.
 */
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model.Definition
{
	internal class SystemTotals: ISystemTotals 
	{
		/// <summary>
		/// The wrapped definition, which is not checked for null, so a null argument fails on the
		/// first property access.
		/// </summary>
		private SystemDefinition source;
		
		public SystemTotals(SystemDefinition systemDefinition) {
			this.source = systemDefinition;
		}
	
		public int TotalNumberOfClasses {
			get { return source.TotalNumberOfClasses; }
			set { source.TotalNumberOfClasses = value; }
		}

		public int TotalNumberOfInterfaces {
			get { return source.TotalNumberOfInterfaces; }
			set { source.TotalNumberOfInterfaces = value; }
		}

		public int TotalNumberOfDelegates {
			get { return source.TotalNumberOfDelegates; }
			set { source.TotalNumberOfDelegates = value; }
		}

		public int TotalNumberOfEnums {
			get { return source.TotalNumberOfEnums; }
			set { source.TotalNumberOfEnums = value; }
		}

		public int TotalNumberOfStructs {
			get { return source.TotalNumberOfStructs; }
			set { source.TotalNumberOfStructs = value; }
		}

		/// <summary>
		/// Kept in step with the definition, though the definition's AllMetrics does not list this
		/// value.
		/// </summary>
		public int TotalNumberOfStatements {
			get { return source.TotalNumberOfStatements; }
			set { source.TotalNumberOfStatements = value; }
		}

		public int TotalComplexity {
			get { return source.TotalComplexity; }
			set { source.TotalComplexity = value; }
		}


		public int TotalNumberOfTypes {
			get { return source.TotalNumberOfTypes; }
			set { source.TotalNumberOfTypes = value; }
		}

		public int TotalNumberOfMethods {
			get { return source.TotalNumberOfMethods; }
			set { source.TotalNumberOfMethods = value; }
		}

		public int TotalNumberOfNamespaces {
			get { return source.TotalNumberOfNamespaces; }
			set { source.TotalNumberOfNamespaces = value; }
		}
	
	}
}
