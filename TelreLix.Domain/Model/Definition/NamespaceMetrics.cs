/*
 * Exposes a NamespaceDefinition's per-namespace metrics through INamespaceMetrics by forwarding
 * every property to the wrapped definition. The adapter holds no values of its own, so reads
 * always see the definition's current state. Only NumberOfTypes is read-only here; each other
 * property writes straight through. The constructor does not check its argument, so a null
 * definition surfaces as a NullReferenceException on the first property access.
 */
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model.Definition
{
	internal class NamespaceMetrics: INamespaceMetrics 
	{
		/// <summary>
		/// Set once by the constructor and never replaced, so the adapter stays bound to one
		/// definition.
		/// </summary>
		private NamespaceDefinition source;
		
		public NamespaceMetrics(NamespaceDefinition namespaceDefinition) {
			this.source = namespaceDefinition;
		}

		public int NumberOfClasses {
			get { return source.NumberOfClasses; }
			set { source.NumberOfClasses = value; }
		}

		public int NumberOfInterfaces {
			get { return source.NumberOfInterfaces; }
			set { source.NumberOfInterfaces = value; }
		}

		public int NumberOfDelegates {
			get { return source.NumberOfDelegates; }
			set { source.NumberOfDelegates = value; }
		}

		public int NumberOfEnums {
			get { return source.NumberOfEnums; }
			set { source.NumberOfEnums = value; }
		}

		public int NumberOfStructs {
			get { return source.NumberOfStructs; }
			set { source.NumberOfStructs = value; }
		}

		public int NumberOfStatementsInNamespace {
			get { return source.NumberOfStatementsInNamespace; }
			set { source.NumberOfStatementsInNamespace = value; }
		}

		public int ComplexityOfNamespace {
			get { return source.ComplexityOfNamespace; }
			set { source.ComplexityOfNamespace = value; }
		}

		/// <summary>
		/// No setter here, so this count can only be changed on the definition itself.
		/// </summary>
		public int NumberOfTypes {
			get { return source.NumberOfTypes; }
		}

		public int NumberOfMethods {
			get { return source.NumberOfMethods; }
			set { source.NumberOfMethods = value; }
		}

		public int NumberOfNamespaces {
			get { return source.NumberOfNamespaces; }
			set { source.NumberOfNamespaces = value; }
		}

		public int NumberOfDirectChildren {
			get { return source.NumberOfDirectChildren; }
			set { source.NumberOfDirectChildren = value; }
		}

		public int NumberOfRootClasses {
			get { return source.NumberOfRootClasses; }
			set { source.NumberOfRootClasses = value; }
		}

		public int SumOfHeightOfInheritanceOfRootClasses {
			get { return source.SumOfHeightOfInheritanceOfRootClasses; }
			set { source.SumOfHeightOfInheritanceOfRootClasses = value; }
		}

		public int NumberofOperationCalls {
			get { return source.NumberofOperationCalls; }
			set { source.NumberofOperationCalls = value; }
		}
	}
}
