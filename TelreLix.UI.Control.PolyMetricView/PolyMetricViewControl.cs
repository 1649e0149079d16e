/*
 * Document pane that shows a metric-coloured graph of the selected code element. It subscribes to
 * namespace and type selection events before it builds its default configuration and view model. A
 * namespace event, followed only while FollowEvents is set, rebuilds the view model and graph
 * through LoadCodeModelElement. A type event only highlights the matching vertex, whatever
 * FollowEvents says. Clicking a vertex button selects it and publishes a type selection, while the
 * configuration button edits a copy of the configuration and rebuilds with it.
 * selectedCodeModelVertex tracks the single highlighted vertex.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using GraphSharp.Controls;
using WPFExtensions.Controls;

using System.ComponentModel;

using TelreLix.Domain.Model;

using TelreLix.UI.Control.PolyMetricView.Graph;

using TelreLix.UI.Common;
using TelreLix.UI.Common.Extensions;
using TelreLix.UI.Common.VisualModel;
using TelreLix.UI.Common.VisualModel.Model;
using GraphShape.Algorithms.Layout;
using QuikGraph;

namespace TelreLix.UI.Control.PolyMetricView
{
    [DisplayName("PolyMetric View")]
    public partial class PolyMetricViewControl : UserControl, Common.Contracts.IDocumentPaneContract, Common.Contracts.IPaneContract, Common.Contracts.ICodeModelElementLoader
    {
        private PolyMetricViewModel vm;
        private INamedCodeModelElement lastCodeModelElement;

        private VisualModelConfiguration config;

        private Button selectedButton = null;
        private CodeModelVertex selectedCodeModelVertex = null;

        private String currentElementName = "default";


        public PolyMetricViewControl()
        {
            // first subscribe to events then initialize UI elements and data context
            Globals.EventService.NamespaceDefinitionSelectionEvent.Subscribe(HandleNamespaceDefinitionSelectionEvent);
            Globals.EventService.TypeDefinitionSelectionEvent.Subscribe(HandleTypeDefinitionSelectionEvent);

            SetDefaultConfiguration();
            InitializeViewModel();

            InitializeComponent();

            // Set only after InitializeComponent; auto-properties default to false, so namespace
            // events arriving earlier are ignored.
            FollowEvents = true;
        }

        /// <summary>
        /// Defines some default configuration for metrics visualization
        /// </summary>
        private void SetDefaultConfiguration()
        {
            // Class colour runs from white to black over the WMC metric, and both height and width
            // of types come from NOM.
            config = VisualModelConfiguration.CreateDefaultConfiguration();

            config.ClassConfiguration.FixedColor = Colors.Gray;
            config.ClassConfiguration.ComputedLowColor = Colors.White;
            config.ClassConfiguration.ComputedHighColor = Colors.Black;
            config.ClassConfiguration.SelectedMetricName = "WMC";
            config.ClassConfiguration.UseFixedColor = false;
            config.CanVisualizeTypeHeight = true;
            config.TypeHeightMetricName = "NOM";
            config.CanVisualizeTypeWidth = true;
            config.TypeWidthMetricName = "NOM";
        }

        private void InitializeViewModel()
        {
            // A fresh view model is made on every load; it keeps a reference to config, not a
            // copy.
            vm = new PolyMetricViewModel();
            vm.SetConfiguration(config);
            this.DataContext = vm;
        }

        
        private void HandleNamespaceDefinitionSelectionEvent(Common.EventArgs.INamespaceDefinitionEventArgs eventArgs)
        {
            if (this.FollowEvents)
            {
                this.LoadCodeModelElement(eventArgs.NamespaceDefinition);
            }
        }

        public void LoadCodeModelElement(ICodeModelElement codeModelElement)
        {
            // Assigned before the check, so a non-named element sets lastCodeModelElement to null
            // and leaves the shown graph as it is.
            lastCodeModelElement = codeModelElement as INamedCodeModelElement;
           
            if (lastCodeModelElement != null)
            {
                currentElementName = lastCodeModelElement.Name;
                
                // Rebuilding the view model here is what makes a newly edited config take effect.
                InitializeViewModel();
                vm.BuildGraphForCodeModelElement(lastCodeModelElement);
                this.DataContext = vm;
            }
        }

        #region IDocumentPaneContract implementation
        public string ContentId
        {
            // The type's full name, so every instance reports the same ContentId.
            get { return this.GetType().FullName; }
        }

        public string Title
        {
            // Title is the display-name value followed by the element name in parentheses, or
            // "(default)" before anything is loaded.
            get { return String.Format("{0} ({1})", this.GetType().GetDisplayNameAttributeValue(), currentElementName); }
        }

        public string IconUri
        {
            get { return @"/TelreLix.UI.Common;component/Images/PolyMetric_icon16.png"; }
        }

        public object ToolPaneHeaderControls
        {
            get { return null; /* no header controls */ }
        }

        public bool FollowEvents
        {
            get;
            set;
        }

        public string TitleToolTip
        {
            get { return null; }
        }
        #endregion

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var vcw = new VisualisationConfigurationWindow();
            // The dialog gets the deep copy returned by GetConfiguration, so cancelling leaves
            // config untouched.
            vcw.SetConfiguration(vm.GetConfiguration());
            vcw.Owner = Application.Current.MainWindow;
            // ShowDialog returns bool?, so only an explicit true applies the new configuration.
            if (vcw.ShowDialog() == true)
            {
               // Nothing is redrawn if no named element has been loaded yet, since
               // LoadCodeModelElement ignores null.
               config = vcw.GetConfiguration();
               
                //again show
               LoadCodeModelElement(lastCodeModelElement);
           }
        }

        private void Type_Clicked(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            if (b.DataContext is CodeModelVertex)
            {
                CodeModelVertex v = (CodeModelVertex)b.DataContext;
                SelectVertex(v, true);
            }
            // Marked handled even when the button's DataContext is not a vertex.
            e.Handled = true;
        }

        private void SelectVertex(CodeModelVertex codeModelVertex, Boolean propagateEvent)
        {
            ITypeDefinition td = codeModelVertex.TypeDefinition;

            // Reselecting the current vertex does nothing and publishes nothing.
            if (codeModelVertex != selectedCodeModelVertex)
            {
                if (selectedCodeModelVertex != null)
                {
                    selectedCodeModelVertex.IsSelected = false;
                }

                // SelectType passes false, so a selection that arrived as an event is not
                // published again.
                if (propagateEvent)
                {
                    Globals.EventService.TypeDefinitionSelectionEvent.Publish(this, td);
                }

                codeModelVertex.IsSelected = true;
                selectedCodeModelVertex = codeModelVertex;
            }
        }

        private void SelectType(ITypeDefinition typeDefinition)
        {
            if (vm.Graph == null)
            {
                return;
            }
            var vertices = vm.Graph.Vertices;
            // Matches by reference and takes the first vertex found.
            var vertex = vertices.FirstOrDefault(v => v.TypeDefinition == typeDefinition);
            if (vertex != null)
            {
                SelectVertex(vertex, false);
            }
            else
            {
                // A type with no vertex in this graph clears the current highlight.
                if (selectedCodeModelVertex != null)
                {
                    selectedCodeModelVertex.IsSelected = false;
                    selectedCodeModelVertex = null;
                }
            }
        }

        private void HandleTypeDefinitionSelectionEvent(Common.EventArgs.ITypeDefinitionEventArgs eventArgs)
        {
            var typeDefinition = eventArgs.TypeDefinition;
            // Only one level is climbed, so a type nested two deep selects its immediate enclosing
            // type.
            if (typeDefinition.IsInnerClass)
            {
                typeDefinition = typeDefinition.EnclosingType;
            }
            SelectType(typeDefinition);
        }
    }
}
