/*
 * Adapter that exposes a NamespaceDefinition's Total properties through INamespaceTotals. Every
 * property reads and writes straight through to the wrapped definition, and no copy is kept here.
 * For example, setting TotalNumberOfClasses to 7 makes source.TotalNumberOfClasses read 7 as well.
 * The constructor takes the definition without a null check, so a null argument fails only when a
 * property is first used.
 */
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model.Definition
{
	internal class NamespaceTotals: INamespaceTotals
	{
		/// <summary>
		/// The only state; every property delegates to it.
		/// </summary>
		private NamespaceDefinition source;
		
		public NamespaceTotals(NamespaceDefinition namespaceDefinition) {
			this.source = namespaceDefinition;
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

		public int TotalNumberOfStatementsInNamespace {
			get { return source.TotalNumberOfStatementsInNamespace; }
			set { source.TotalNumberOfStatementsInNamespace = value; }
		}

		/// <summary>
		/// Forwarded as stored: this adapter computes no total from the per-namespace values and
		/// only relays what the definition holds.
		/// </summary>
		public int TotalComplexityOfNamespace {
			get { return source.TotalComplexityOfNamespace; }
			set { source.TotalComplexityOfNamespace = value; }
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

		public int TotalNumberOfDirectChildren {
			get { return source.TotalNumberOfDirectChildren; }
			set { source.TotalNumberOfDirectChildren = value; }
		}

		public int TotalNumberOfRootClasses {
			get { return source.TotalNumberOfRootClasses; }
			set { source.TotalNumberOfRootClasses = value; }
		}

		/// <summary>
		/// Like the other totals, this sum is read and written on the definition as is, with no
		/// range check.
		/// </summary>
		public int TotalSumOfHeightOfInheritanceOfRootClasses {
			get { return source.TotalSumOfHeightOfInheritanceOfRootClasses; }
			set { source.TotalSumOfHeightOfInheritanceOfRootClasses = value; }
		}
	}
}
