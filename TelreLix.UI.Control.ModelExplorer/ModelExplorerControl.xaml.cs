/*
 * The constructor binds the tree view to one observable collection and subscribes to the model
 * change event and three selection events through Globals.EventService, so that service must be
 * set before the control is created. A model change rebuilds the collection from the new model's
 * systems. A selection event first clears the selection in every node, then marks the matching
 * node.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using TelreLix.Domain.Model;
using TelreLix.UI.Common;
using TelreLix.UI.Common.Contracts;
using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Extensions;
using TelreLix.UI.Control.ModelExplorer.ViewModels;

namespace TelreLix.UI.Control.ModelExplorer
{
    /// <summary>
    /// Tool pane with the tree of the current code model (systems, namespaces, types).
    /// A selection made in another view is shown here without being published again.
    /// </summary>
    [DisplayName("Model Explorer")]
    public partial class ModelExplorerControl : UserControl, IToolPaneContract
    {
        /// <summary>
        /// Kept readonly, so the ItemsSource stays this one instance and the handlers change only
        /// its contents.
        /// </summary>
        private readonly ObservableCollection<SystemDefinitionViewModel> systemDefinitionViewModels =
            new ObservableCollection<SystemDefinitionViewModel>();

        public ModelExplorerControl()
        {
            InitializeComponent();
            ModelTreeView.ItemsSource = systemDefinitionViewModels;

            Globals.EventService.CodeModelChangedEvent.Subscribe(HandleCodeModelChangedEvent);
            Globals.EventService.SystemDefinitionSelectionEvent.Subscribe(HandleSystemDefinitionSelectionEvent);
            Globals.EventService.NamespaceDefinitionSelectionEvent.Subscribe(HandleNamespaceDefinitionSelectionEvent);
            Globals.EventService.TypeDefinitionSelectionEvent.Subscribe(HandleTypeDefinitionSelectionEvent);
        }

        /// <summary>
        /// The full type name, so every instance of this pane has the same ContentId.
        /// </summary>
        public string ContentId => typeof(ModelExplorerControl).FullName;

        /// <summary>
        /// Read from the [DisplayName] attribute, which gives "Model Explorer".
        /// </summary>
        public string Title => GetType().GetDisplayNameAttributeValue();

        public string TitleToolTip => Title;

        public string IconUri => "/TelreLix.UI.Common;component/Images/icons/system/system32.ico";

        public object ToolPaneHeaderControls => null;

        private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
        {
            // Clearing first drops the old model's nodes together with any selection they held.
            systemDefinitionViewModels.Clear();
            foreach (var systemDefinition in eventArgs.CodeModel.Systems)
            {
                systemDefinitionViewModels.Add(new SystemDefinitionViewModel(systemDefinition));
            }
        }

        private void HandleSystemDefinitionSelectionEvent(ISystemDefinitionEventArgs eventArgs)
        {
            Select(eventArgs.SystemDefinition);
        }

        private void HandleNamespaceDefinitionSelectionEvent(INamespaceDefinitionEventArgs eventArgs)
        {
            Select(eventArgs.NamespaceDefinition);
        }

        private void HandleTypeDefinitionSelectionEvent(ITypeDefinitionEventArgs eventArgs)
        {
            Select(eventArgs.TypeDefinition);
        }

        private void Select(ICodeModelElement codeModelElement)
        {
            // Every system is deselected, not only the one holding the element, so a node selected
            // earlier elsewhere is cleared too.
            foreach (var systemDefinitionViewModel in systemDefinitionViewModels)
            {
                systemDefinitionViewModel.TryDeSelect();
            }
            foreach (var systemDefinitionViewModel in systemDefinitionViewModels)
            {
                // raiseEvent is false because the selection came from an event, and publishing it
                // again would echo it to every subscriber.
                if (systemDefinitionViewModel.TrySelect(codeModelElement, false))
                {
                    // The search stops at the first system whose subtree holds the element. An
                    // element found in no system leaves nothing selected.
                    return;
                }
            }
        }
    }
}
