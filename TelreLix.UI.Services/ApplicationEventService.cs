/*
 * Gives the UI one shared set of publish/subscribe event channels, all taken from a single Prism
 * EventAggregator owned by this instance. The constructor asks the aggregator for each concrete
 * event class once and keeps it behind its interface-typed property. Publishers and subscribers
 * reach each other only when they use the same ApplicationEventService instance, because a second
 * instance would have its own aggregator and its own separate channels. The channels cover model
 * loading and import, code model changes, mouse-over and selection of code elements, opening new
 * views, busy state and layout reset.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Common.Services;
using TelreLix.UI.Services.Events;

namespace TelreLix.UI.Services
{
	public class ApplicationEventService : IApplicationEventService
	{
		/// <summary>
		/// Prism's GetEvent&lt;T&gt; creates an event of type T on first request and returns that
		/// same object afterwards, so this aggregator is what keeps each channel unique per service
		/// instance.
		/// </summary>
		private readonly EventAggregator eventAggregator = new EventAggregator();

		/// <summary>
		/// Every event property is assigned exactly once, in the constructor, and the private
		/// setter keeps outside code from swapping a channel after subscribers have attached.
		/// </summary>
		public ILoadAssemblyEvent LoadAssemblyEvent { get; private set; }
		public ILoadFamixModelEvent LoadFamixModelEvent { get; private set; }
		public ILoadSolutionEvent LoadSolutionEvent { get; private set; }
		public ILoadCoverageEvent LoadCoverageEvent { get; private set; }
		public ILoadScmUsageEvent LoadScmUsageEvent { get; private set; }

		public IImportSonarCodeModelEvent ImportSonarCodeModelEvent { get; private set; }
		public IImportCodeModelEvent ImportCodeModelEvent { get; private set; }
		public ICodeModelChangedEvent CodeModelChangedEvent { get; private set; }
		public IParseEvent ParseEvent { get; private set; }

		public IEmptyMouseOverEvent EmptyMouseOverEvent { get; private set; }

		public INamespaceDefinitionMouseOverEvent NamespaceDefinitionMouseOverEvent { get; private set; }
		public INamespaceDefinitionSelectionEvent NamespaceDefinitionSelectionEvent { get; private set; }
		public ISystemDefinitionMouseOverEvent SystemDefinitionMouseOverEvent { get; private set; }
		public ISystemDefinitionSelectionEvent SystemDefinitionSelectionEvent { get; private set; }
		public ITypeDefinitionMouseOverEvent TypeDefinitionMouseOverEvent { get; private set; }
		public ITypeDefinitionSelectionEvent TypeDefinitionSelectionEvent { get; private set; }

		public IOpenNewCodeCityEvent OpenNewCodeCityEvent { get; private set; }
		public IOpenNewDependencyViewEvent OpenNewDependencyViewEvent { get; private set; }
		public IOpenNewPolymetricViewEvent OpenNewPolymetricViewEvent { get; private set; }
		public IOpenNewNamespaceMatrixEvent OpenNewNamespaceMatrixEvent { get; private set; }

		public IApplicationBusyEvent ApplicationBusyEvent { get; private set; }
		public IResetLayoutEvent ResetLayoutEvent { get; private set; }

		public INoCodeModelElementSelectionEvent NoCodeModelElementSelectionEvent { get; private set; }

		/// <summary>
		/// Each concrete event type is fetched from the shared aggregator and stored under its
		/// interface. The assignment order does not line up with the property declarations, and
		/// each GetEvent call stands on its own, so adding a channel needs a property here plus one
		/// more GetEvent line.
		/// </summary>
		public ApplicationEventService()
		{
			ApplicationBusyEvent = eventAggregator.GetEvent<ApplicationBusyEvent>();
			ResetLayoutEvent = eventAggregator.GetEvent<ResetLayoutEvent>();
			EmptyMouseOverEvent = eventAggregator.GetEvent<EmptyMouseOverEvent>();
			ImportSonarCodeModelEvent = eventAggregator.GetEvent<ImportSonarCodeModelEvent>();
			ImportCodeModelEvent = eventAggregator.GetEvent<ImportCodeModelEvent>();
			CodeModelChangedEvent = eventAggregator.GetEvent<CodeModelChangedEvent>();
			ParseEvent = eventAggregator.GetEvent<ParseEvent>();
			LoadAssemblyEvent = eventAggregator.GetEvent<LoadAssemblyEvent>();
			LoadFamixModelEvent = eventAggregator.GetEvent<LoadFamixModelEvent>();
			LoadSolutionEvent = eventAggregator.GetEvent<LoadSolutionEvent>();
			LoadCoverageEvent = eventAggregator.GetEvent<LoadCoverageEvent>();
			LoadScmUsageEvent = eventAggregator.GetEvent<LoadScmUsageEvent>();
			NamespaceDefinitionMouseOverEvent = eventAggregator.GetEvent<NamespaceDefinitionMouseOverEvent>();
			NamespaceDefinitionSelectionEvent = eventAggregator.GetEvent<NamespaceDefinitionSelectionEvent>();
			OpenNewCodeCityEvent = eventAggregator.GetEvent<OpenNewCodeCityEvent>();
			OpenNewDependencyViewEvent = eventAggregator.GetEvent<OpenNewDependencyViewEvent>();
			OpenNewPolymetricViewEvent = eventAggregator.GetEvent<OpenNewPolymetricViewEvent>();
			OpenNewNamespaceMatrixEvent = eventAggregator.GetEvent<OpenNewNamespaceMatrixEvent>();
			SystemDefinitionMouseOverEvent = eventAggregator.GetEvent<SystemDefinitionMouseOverEvent>();
			SystemDefinitionSelectionEvent = eventAggregator.GetEvent<SystemDefinitionSelectionEvent>();
			TypeDefinitionMouseOverEvent = eventAggregator.GetEvent<TypeDefinitionMouseOverEvent>();
			TypeDefinitionSelectionEvent = eventAggregator.GetEvent<TypeDefinitionSelectionEvent>();
			NoCodeModelElementSelectionEvent = eventAggregator.GetEvent<NoCodeModelElementSelectionEvent>();
		}
	}
}
