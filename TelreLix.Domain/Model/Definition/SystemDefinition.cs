/*
 * Root element of a code model: it owns a set of namespace definitions, holds system-wide totals
 * and reports a fixed subset of them as MetricDetail entries. Namespaces are linked both ways,
 * because AddNamespace stores the namespace and sets its System back-reference. The totals object
 * created in the constructor wraps this instance, so values written through Totals land in the
 * Total properties that AllMetrics reads.
 */
namespace TelreLix.Domain.Model.Definition {
	using System;
	using System.Collections.Generic;
	using TelreLix.Domain.CodeModel;

	public class SystemDefinition : AbstractCodeModelElement, ISystemDefinition {
		private ISystemTotals totals;
		/// <summary>
		/// A HashSet, so adding a namespace that is already present keeps one entry, while
		/// AddNamespace still reassigns its System.
		/// </summary>
		private ICollection<INamespaceDefinition> namespaces = new HashSet<INamespaceDefinition>();

		/// <summary>
		/// Runs before the public constructor body, so Totals is set right after construction.
		/// </summary>
		protected SystemDefinition() {
			totals = new SystemTotals(this);

		}

		public SystemDefinition(ICodeModel model)
			: this() {
			Owner = model;
		}

		/// <summary>
		/// Alias for Name, so setting either one changes both.
		/// </summary>
		public string FullQualifiedName {
			get { return Name; }
			set { Name = value; }
		}

		public virtual DateTime CreationTime {
			get; set;
		}

		public virtual string Language {
			get; set;
		}

		public virtual INamespaceDefinition DefaultNamespaceDefinition {
			get; set;
		}

		public virtual ICollection<INamespaceDefinition> Namespaces {
			get { return namespaces; }
		}

		/// <summary>
		/// Only namespace definitions are accepted, and any other element type throws
		/// ArgumentException. A null element fails the type check and reaches the message line,
		/// where element.ToString() throws NullReferenceException.
		/// </summary>
		public override void AddBidirectional(ICodeModelElement element) {
			if (element is INamespaceDefinition) {
				AddNamespace(element as INamespaceDefinition);
			} else {
				throw new ArgumentException(string.Format("ICodeModelElement {0} of type {1} can not be added to a SystemDefinition", element.ToString(), element.GetType().FullName));
			}
		}

		public virtual void AddNamespace(INamespaceDefinition namespaceDefinition) {
			namespaces.Add(namespaceDefinition);
			namespaceDefinition.System = this;
		}

		public override void Accept(ICodeModelVisitor visitor) {
			visitor.Visit(this);
		}

		public virtual int TotalNumberOfTypes {
			get; set;
		}

		public virtual int TotalNumberOfClasses {
			get; set;
		}

		public virtual int TotalNumberOfInterfaces {
			get; set;
		}

		public virtual int TotalNumberOfDelegates {
			get; set;
		}

		public virtual int TotalNumberOfEnums {
			get; set;
		}

		public virtual int TotalNumberOfStructs {
			get; set;
		}

		public virtual int TotalComplexity {
			get; set;
		}

		public virtual int TotalNumberOfStatements {
			get; set;
		}

		public virtual int TotalNumberOfMethods {
			get; set;
		}

		public virtual int TotalNumberOfNamespaces {
			get; set;
		}

		/// <summary>
		/// Builds a new list on each call with eight entries in a fixed order.
		/// TotalNumberOfStatements and TotalNumberOfNamespaces are not included, and Description
		/// stays null. With TotalComplexity set to 40, the TCOS entry carries ValueAsString "40".
		/// </summary>
		public override IList<MetricDetail> AllMetrics() {
			IList<MetricDetail> metricDetail = new List<MetricDetail>();
			metricDetail.Add(new MetricDetail() { ShortName = "TNOT", LongName = "Total Number of Types", ValueAsString = TotalNumberOfTypes.ToString() });
			metricDetail.Add(new MetricDetail() { ShortName = "TNOC", LongName = "Total Number of Classes", ValueAsString = TotalNumberOfClasses.ToString() });
			metricDetail.Add(new MetricDetail() { ShortName = "TNOE", LongName = "Total Number of Enums", ValueAsString = TotalNumberOfEnums.ToString() });
			metricDetail.Add(new MetricDetail() { ShortName = "TNOD", LongName = "Total Number of Delegates", ValueAsString = TotalNumberOfDelegates.ToString() });
			metricDetail.Add(new MetricDetail() { ShortName = "TNOI", LongName = "Total Number of Interfaces", ValueAsString = TotalNumberOfInterfaces.ToString() });
			metricDetail.Add(new MetricDetail() { ShortName = "TNOST", LongName = "Total Number of Structs", ValueAsString = TotalNumberOfStructs.ToString() });

			metricDetail.Add(new MetricDetail() { ShortName = "TNOM", LongName = "Total Number of Methods", ValueAsString = TotalNumberOfMethods.ToString() });
			metricDetail.Add(new MetricDetail() { ShortName = "TCOS", LongName = "Total Complexity Of System", ValueAsString = TotalComplexity.ToString() });

			return metricDetail;
		}


		/// <summary>
		/// If the assigned object does not forward to this instance, writes through Totals stop
		/// reaching the properties that AllMetrics reads.
		/// </summary>
		public ISystemTotals Totals {
			get {
				return totals;
			}
			set {
				totals = value;
			}
		}

		public override MetricLayer Layer {
			get { return MetricLayer.System; }
		}
	}
}
