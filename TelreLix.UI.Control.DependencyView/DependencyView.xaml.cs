/*
 * Hosts a dependency diagram as a document pane: the control takes a system, namespace or type
 * element, hands it to a fresh view model that runs the matching graph builder, and exposes the
 * resulting graph, layout algorithm name and layout parameters through the DataContext. Pane
 * metadata is created lazily on first access and backs the title, tooltip, icon and
 * event-following flag. When following is switched on, namespace selection events from the global
 * event service rebuild the diagram. The graph layout subclass keeps itself anchored in its parent
 * canvas and, through the surrounding zoom control, re-fits or shifts the view when its size
 * changes, with separate handling while the left button is held over a vertex.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using WPFExtensions.Controls;
using TelreLix.UI.Common;
using TelreLix.UI.Common.Contracts;
using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.ViewModel;
using GraphShape.Algorithms.Layout;
using GraphSharp.Controls;
using QuikGraph;
using TelreLix.UI.Control.DependencyView.Graph;
using TelreLix.Domain.Model;

namespace TelreLix.UI.Control.DependencyView
{
    [DisplayName("Class Diagram")]
    public partial class DependencyView : UserControl, IDocumentPaneContract
    {
        /// <summary>
        /// Replaced on every load and always assigned together with DataContext, so it refers to
        /// the object the bindings currently see.
        /// </summary>
        private DependencyViewViewModel vm;
        private DocumentPaneMetadataViewModel metadata;

        public DependencyView()
        {
            // The view model is in place before InitializeComponent, so the bindings created there
            // find a DataContext from the start.
            vm = new DependencyViewViewModel();
            this.DataContext = vm;

            InitializeComponent();

            // Without an event service no subscription is made, and the diagram then changes only
            // through LoadCodeModelElement.
            if (Globals.EventService != null)
                Globals.EventService.NamespaceDefinitionSelectionEvent.Subscribe(HandleNamespaceDefinitionSelectionEvent);
        }

        #region IDocumentPaneContract Members

        /// <summary>
        /// Built on first read and cached; every other contract property reads through it, so
        /// touching any of them creates and configures the metadata.
        /// </summary>
        public DocumentPaneMetadataViewModel Metadata
        {
            get
            {
                if (metadata == null)
                {
                    metadata = new DocumentPaneMetadataViewModel();
                    metadata.ConfigureForView(this);
                    metadata.SetIconUri("/TelreLix.UI.Common;component/Images/Dependency_icon16.png");
                    // A new pane ignores selection events until FollowEvents is set to true.
                    metadata.IsFollowingEvents = false;
                }

                return metadata;
            }
        }

        public string ContentId
        {
            get { return Metadata.ContentId; }
        }

        public string Title
        {
            get { return Metadata.Title; }
        }

        public string TitleToolTip
        {
            get { return Metadata.CurrentElementFullName; }
        }

        public string IconUri
        {
            get { return Metadata.IconUri; }
        }

        public bool FollowEvents
        {
            get { return Metadata.IsFollowingEvents; }
            set { Metadata.IsFollowingEvents = value; }
        }

        public object ToolPaneHeaderControls
        {
            get { return null; }
        }

        /// <summary>
        /// Checks the runtime type in the order system, namespace, type, and configures the
        /// metadata before building the graph; any other element kind, and null, matches no branch,
        /// so the current diagram stays unchanged.
        /// </summary>
        public void LoadCodeModelElement(ICodeModelElement codeModelElement)
        {
            if (codeModelElement is ISystemDefinition)
            {
                ISystemDefinition systemDefinition = codeModelElement as ISystemDefinition;
                Metadata.ConfigureForCodeModelElement(systemDefinition);

                LoadSystemDefinition(systemDefinition);
            }
            else if (codeModelElement is INamespaceDefinition)
            {
                INamespaceDefinition namespaceDefinition = codeModelElement as INamespaceDefinition;
                Metadata.ConfigureForCodeModelElement(namespaceDefinition);

                LoadNamespaceDefinition(namespaceDefinition);
            }
            else if (codeModelElement is ITypeDefinition)
            {
                ITypeDefinition typeDefinition = codeModelElement as ITypeDefinition;
                Metadata.ConfigureForCodeModelElement(typeDefinition);

                LoadTypeDefinition(typeDefinition);
            }
        }

        #endregion

        /// <summary>
        /// Receives every namespace selection but rebuilds only while FollowEvents is true; unlike
        /// LoadCodeModelElement it does not call ConfigureForCodeModelElement on the metadata.
        /// </summary>
        private void HandleNamespaceDefinitionSelectionEvent(INamespaceDefinitionEventArgs eventArgs)
        {
            if (FollowEvents)
                LoadNamespaceDefinition(eventArgs.NamespaceDefinition);
        }

        /// <summary>
        /// Each load creates a new view model instead of rebuilding the old one, so the previous
        /// graph and layout choice are dropped, and replacing the DataContext makes every binding
        /// re-read its values.
        /// </summary>
        private void LoadSystemDefinition(ISystemDefinition systemDefinition)
        {
            vm = new DependencyViewViewModel();
            this.DataContext = vm;
            vm.BuildGraphForSystemDefinition(systemDefinition);
        }

        private void LoadNamespaceDefinition(INamespaceDefinition namespaceDefinition)
        {
            vm = new DependencyViewViewModel();
            this.DataContext = vm;
            vm.BuildGraphForNamespaceDefinition(namespaceDefinition);
        }

        private void LoadTypeDefinition(ITypeDefinition typeDefinition)
        {
            vm = new DependencyViewViewModel();
            this.DataContext = vm;
            vm.BuildGraphForTypeDefinition(typeDefinition);
        }
    }

    /// <summary>
    /// Marks the preview mouse-down as handled whenever the right button is down, so handlers that
    /// skip handled events never see a right click; any other press is passed to the base class's
    /// OnMouseDown.
    /// </summary>
    public class CustomZoomControl : ZoomControl
    {
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (e.RightButton.Equals(MouseButtonState.Pressed))
            {
                e.Handled = true;
            }
            else
            {
                // let this one pass
                base.OnMouseDown(e);
            }
        }
    }

    /// <summary>
    /// Holds the three values the diagram binds to, each setter raising a change notification only
    /// when the new value differs from the stored one.
    /// </summary>
    internal class DependencyViewViewModel : ViewModelBase
    {
        private string layoutAlgorithmType;
        private LayoutParametersBase layoutParameters;
        private CodeModelGraph graph;

        private readonly List<string> layoutAlgorithmTypes = new List<string>();

        /// <summary>
        /// Starts with an empty graph, Tree selected and no layout parameters until one of the
        /// Build methods runs.
        /// </summary>
        public DependencyViewViewModel()
        {
            Graph = new CodeModelGraph(true);

            // These are the only two names for which the builders create layout parameters; any
            // other name leads to null parameters there.
            layoutAlgorithmTypes.Add("Sugiyama");
            layoutAlgorithmTypes.Add("Tree");
            LayoutAlgorithmType = "Tree";
        }

        public List<string> LayoutAlgorithmTypes
        {
            get
            {
                return layoutAlgorithmTypes;
            }
        }

        public LayoutParametersBase LayoutParameters
        {
            get
            {
                return layoutParameters;
            }
            set
            {
                if (layoutParameters != value)
                {
                    layoutParameters = value;
                    RaisePropertyChanged(() => LayoutParameters);
                }
            }
        }

        public string LayoutAlgorithmType
        {
            get
            {
                return layoutAlgorithmType;
            }
            set
            {
                if (layoutAlgorithmType != value)
                {
                    layoutAlgorithmType = value;
                    RaisePropertyChanged(() => LayoutAlgorithmType);
                }
            }
        }

        public CodeModelGraph Graph
        {
            get
            {
                return graph;
            }
            set
            {
                if (graph != value)
                {
                    graph = value;
                    RaisePropertyChanged(() => Graph);
                }
            }
        }

        /// <summary>
        /// Every Build method keeps the same order: build the graph, copy the algorithm name and
        /// parameters, and assign Graph last, so the layout settings are already set when the graph
        /// change notification fires.
        /// </summary>
        public void BuildGraphForSystemDefinition(ISystemDefinition systemDefinition)
        {
            DependencyGraphFromSystemDefintionBuilder graphBuilder = new DependencyGraphFromSystemDefintionBuilder();
            CodeModelGraph codeModelGraph = graphBuilder.BuildGraph(systemDefinition);
            LayoutAlgorithmType = graphBuilder.LayoutAlgorithmType;
            // The builder's getter creates a new parameter object on each read, so reading it once
            // here after BuildGraph has set the name gives the matching parameters.
            LayoutParameters = graphBuilder.LayoutParameters;
            Graph = codeModelGraph;
        }

        public void BuildGraphForNamespaceDefinition(INamespaceDefinition namespaceDefinition)
        {
            DependencyGraphFromNamespaceDefintionBuilder graphBuilder = new DependencyGraphFromNamespaceDefintionBuilder();
            CodeModelGraph codeModelGraph = graphBuilder.BuildGraph(namespaceDefinition);
            LayoutAlgorithmType = graphBuilder.LayoutAlgorithmType;
            LayoutParameters = graphBuilder.LayoutParameters;
            Graph = codeModelGraph;
        }

        public void BuildGraphForTypeDefinition(ITypeDefinition typeDefinition)
        {
            DependencyGraphFromTypeDefinitionBuilder graphBuilder = new DependencyGraphFromTypeDefinitionBuilder();
            CodeModelGraph codeModelGraph = graphBuilder.BuildGraph(typeDefinition);
            LayoutAlgorithmType = graphBuilder.LayoutAlgorithmType;
            LayoutParameters = graphBuilder.LayoutParameters;
            Graph = codeModelGraph;
        }
    }

    /// <summary>
    /// Graph layout that keeps itself aligned inside its parent canvas and the zoom control above
    /// it; the parent canvas is captured once at initialization, and the size handling below
    /// expects the visual parent to be a Canvas.
    /// </summary>
    public class CodeModelGraphLayout : GraphLayout<CodeModelVertex, CodeModelEdge, CodeModelGraph>
    {
        private Canvas parentCanvas;

        /// <summary>
        /// Vertex that was under the pointer when a drag began; set only while dragging and carries
        /// the mouse-up subscription that ends the drag.
        /// </summary>
        private VertexControl overElement;
        private bool dragging = false;

        public CodeModelGraphLayout()
            : base()
        {
            this.Initialized += CodeModelGraphLayout_Initialized;
        }

        /// <summary>
        /// The visual parent is read at initialization, and only then is SizeChanged hooked, so
        /// size handling never runs before the canvas is known.
        /// </summary>
        void CodeModelGraphLayout_Initialized(object sender, EventArgs e)
        {
            parentCanvas = this.VisualParent as Canvas;
            this.SizeChanged += new SizeChangedEventHandler(HandleCodeModelGraphLayoutSizeChanged);
        }

        /// <summary>
        /// With the left button down a size change is treated as a vertex drag and the layout is
        /// shifted to compensate; otherwise the layout is moved back to the canvas origin and the
        /// view zoomed to fill.
        /// </summary>
        void HandleCodeModelGraphLayoutSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                TryHandleInnerDragging(e);
            }
            else
            {
                ResetInSurroundingCanvas();
                TryZoomToFill();
            }
        }

        /// <summary>
        /// The first size change of a drag looks up the vertex under the pointer; if there is none,
        /// the drag state is cleared and the layout is not moved.
        /// </summary>
        private void TryHandleInnerDragging(SizeChangedEventArgs e)
        {
            if (!dragging)
                TryInitializeDragging();

            if (overElement == null)
                EndDragging();

            if (!dragging) return;

            //
            // Eckenausschnitt
            //

            var draggedElementRight = GraphCanvas.GetX(this.overElement) + this.overElement.ActualWidth - GetLowestChildX(); // wie liegt das element im Graph im vergleich zu den anderen Knoten
            // Compares the vertex's right edge, measured from the leftmost vertex edge or 0, with
            // the new width plus a margin of 10; when inside, Canvas.Left changes by previous
            // minus new width. Example: growing from 780 to 800 gives -20, so Left drops by 20.
            if (overElement != null && draggedElementRight < e.NewSize.Width + 10)
            {
                var difference = e.PreviousSize.Width - e.NewSize.Width; // welche Differenz ergibt sich zwischen den beiden Zeitpunkten (Layout ändert sich)

                var leftMargin = Canvas.GetLeft(this);
                Canvas.SetLeft(this, leftMargin + difference);
            }

            // Spiegelbild rechts unten
            var draggedElementBottom = GraphCanvas.GetY(this.overElement) + this.overElement.ActualHeight - GetLowestChildY();
            Debug.WriteLine("VisualOffset {0}", this.VisualOffset);
            Debug.WriteLine("GetY {0}, ActualHeight {1}, GetLowestChildY {2}",
                            GraphCanvas.GetY(this.overElement), this.overElement.ActualHeight, GetLowestChildY());
            Debug.WriteLine("draggedElementBottom {0}, e.NewSize.Height {1}",
                            draggedElementBottom, e.NewSize.Height); // letzten Endes vergleichen wir hier den wert für die neue Höhe der Komponente selber

            // Same compensation vertically: Canvas.Top changes by previous minus new height when
            // the vertex's bottom edge lies within the new height plus 10.
            if (overElement != null && draggedElementBottom < e.NewSize.Height + 10)
            {
                var difference = e.PreviousSize.Height - e.NewSize.Height; // die ist die veränderung am geamten Control (=0) damit es rechts unten passt

                var topMargin = Canvas.GetTop(this);
                Canvas.SetTop(this, topMargin + difference);
            }
        }


        /// <summary>
        /// Mouse.DirectlyOver is the innermost element under the pointer, so a drag starts only
        /// when that element is itself a VertexControl, not one of its child elements; releasing
        /// the button over it ends the drag.
        /// </summary>
        private void TryInitializeDragging()
        {
            this.overElement = System.Windows.Input.Mouse.DirectlyOver as VertexControl;

            if (this.overElement != null)
            {
                dragging = true;

                this.overElement.PreviewMouseUp += new MouseButtonEventHandler(HandleOverElementPreviewMouseUp);
            }
        }

        /// <summary>
        /// Unsubscribing with a newly created delegate works because delegates compare equal by
        /// target and method.
        /// </summary>
        private void EndDragging()
        {
            dragging = false;
            VertexControl element = overElement;
            if (element != null)
                element.PreviewMouseUp -= new MouseButtonEventHandler(HandleOverElementPreviewMouseUp);
            overElement = null;
        }

        /// <summary>
        /// Smallest left edge among vertex controls, computed as center X minus half width and
        /// starting from 0, so the result is never positive; NaN positions are skipped. Example:
        /// centers 50 and 300 with width 120 give -10 and 240, so the result is -10.
        /// </summary>
        private double GetLowestChildX()
        {
            double value = 0;

            foreach (var child in this.Children)
            {
                if (child is VertexControl)
                {
                    VertexControl vertexControl = child as VertexControl;
                    double childX = GraphCanvas.GetX(vertexControl) - vertexControl.ActualWidth / 2; // Abstand vom Anfang des Diagramms
                    if (childX < value)
                        if (!double.IsNaN(childX))
                            value = childX;
                }
            }

            return value;
        }

        /// <summary>
        /// Vertical counterpart: smallest top edge, center Y minus half height, never above 0.
        /// </summary>
        private double GetLowestChildY()
        {
            double value = 0;

            foreach (var child in this.Children)
            {
                if (child is VertexControl)
                {
                    VertexControl vertexControl = child as VertexControl;
                    double childY = GraphCanvas.GetY(vertexControl) - vertexControl.ActualHeight / 2;
                    if (childY < value)
                        if (!double.IsNaN(childY))
                            value = childY;
                }
            }

            return value;
        }

        /// <summary>
        /// Releasing the button over the dragged vertex ends the drag and re-anchors the layout at
        /// the canvas origin.
        /// </summary>
        private void HandleOverElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (overElement != null)
            {
                EndDragging();
                ResetInSurroundingCanvas();
            }
        }

        /// <summary>
        /// Moves the layout back to the canvas origin and sizes the parent canvas to the layout's
        /// desired size. In Fill mode the zoom control re-fits; in other modes the removed offset,
        /// scaled by the zoom, is added to the translation so the graph keeps its place on screen.
        /// Example: Left 20 at zoom 1.5 adds 30 to TranslateX.
        /// </summary>
        private void ResetInSurroundingCanvas()
        {
            var originalLeftMargin = Canvas.GetLeft(this);
            var originalTopMargin = Canvas.GetTop(this);

            Canvas.SetLeft(this, 0);
            Canvas.SetTop(this, 0);

            parentCanvas.Height = this.DesiredSize.Height;
            parentCanvas.Width = this.DesiredSize.Width;

            var zoomControl = parentCanvas.Parent as ZoomControl;
            if (zoomControl != null)
            {
                if (zoomControl.Mode.Equals(ZoomControlModes.Fill))
                {
                    // this is needed to prevent wrong default zoom.
                    zoomControl.ZoomToFill();
                }
                else
                {
                    zoomControl.TranslateX += originalLeftMargin * zoomControl.Zoom;
                    zoomControl.TranslateY += originalTopMargin * zoomControl.Zoom;
                }
            }
        }

        /// <summary>
        /// Re-fits only when the parent canvas sits directly inside a ZoomControl; otherwise
        /// nothing happens.
        /// </summary>
        private void TryZoomToFill()
        {
            ZoomControl zoomControl = parentCanvas.Parent as ZoomControl;
            if (zoomControl != null)
                zoomControl.ZoomToFill();
        }
    }
}
