/*
 * Gathers the application's event channels in one object, so publishers and subscribers depend
 * only on this service, whose instance views reach through Globals.EventService. Each property
 * returns an event object with its own Subscribe and Publish. The groups cover loading inputs,
 * importing, changing and parsing code models, mouse-over and selection of systems, namespaces and
 * types, opening new views, busy state, layout reset and clearing the selection.
 */
namespace TelreLix.UI.Common.Services
{
    using TelreLix.UI.Common.Events;

    public interface IApplicationEventService
    {
        ILoadAssemblyEvent LoadAssemblyEvent { get; }
        ILoadFamixModelEvent LoadFamixModelEvent { get; }
        ILoadSolutionEvent LoadSolutionEvent { get; }
        ILoadCoverageEvent LoadCoverageEvent { get; }
        ILoadScmUsageEvent LoadScmUsageEvent { get; }

        IImportSonarCodeModelEvent ImportSonarCodeModelEvent { get; }
        IImportCodeModelEvent ImportCodeModelEvent { get; }
        ICodeModelChangedEvent CodeModelChangedEvent { get; }
        IParseEvent ParseEvent { get; }

        IEmptyMouseOverEvent EmptyMouseOverEvent { get; }

        INamespaceDefinitionMouseOverEvent NamespaceDefinitionMouseOverEvent { get; }
        INamespaceDefinitionSelectionEvent NamespaceDefinitionSelectionEvent { get; }
        ISystemDefinitionMouseOverEvent SystemDefinitionMouseOverEvent { get; }
        ISystemDefinitionSelectionEvent SystemDefinitionSelectionEvent { get; }
        ITypeDefinitionMouseOverEvent TypeDefinitionMouseOverEvent { get; }
        ITypeDefinitionSelectionEvent TypeDefinitionSelectionEvent { get; }

        IOpenNewCodeCityEvent OpenNewCodeCityEvent { get; }
        IOpenNewDependencyViewEvent OpenNewDependencyViewEvent { get; }
        IOpenNewPolymetricViewEvent OpenNewPolymetricViewEvent { get; }
        IOpenNewNamespaceMatrixEvent OpenNewNamespaceMatrixEvent { get; }

        /// <summary>
        /// Busy events may carry a cancel action; see IApplicationBusyEvent.
        /// </summary>
        IApplicationBusyEvent ApplicationBusyEvent { get; }
        IResetLayoutEvent ResetLayoutEvent { get; }

        INoCodeModelElementSelectionEvent NoCodeModelElementSelectionEvent { get; }
    }
}
