/*
 * Shows a code model as a 3D city of cubes in a WPF viewport and draws dependency lines for the
 * selected cube. A CityBuilder turns the loaded element into cube glyphs. The control adds them to
 * the viewport and indexes them in two maps, one from 3D model to glyph and one from code element
 * to glyph. Mouse clicks are turned into application-wide selection events, and the subscribed
 * handlers apply selection through SelectGlyph. SelectGlyph highlights the cube and starts up to
 * four worker tasks that build afferent, efferent, base-type and derived-type lines on the
 * dispatcher thread. The four line lists, the mapper and the cancellation sources are shared
 * state. CleanUp and the Remove methods reset that state before a reload or a new selection.
 */
namespace TelreLix.UI.Control.MetricTreemap3D
{
    using HelixToolkit.Wpf;
    using log4net;
    using TelreLix.Domain.Model;
    using TelreLix.Domain.Model.Definition;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.Contracts;
    using TelreLix.UI.Common.EventArgs;
    using TelreLix.UI.Common.Extensions;
    using TelreLix.UI.Common.VisualModel;
    using TelreLix.UI.Common.VisualModel.Model;
    using TelreLix.Domain.RelationshipViolation;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using System.Windows.Threading;
    using TelreLix.UI.Control.MetricTreemap3D.Disharmony;
    using System.Windows.Input;
    using TelreLix.UI.Control.MetricTreemap3D.Glyphs;
    using System.Threading;
    using System.Threading.Tasks;

    [DisplayName("SharpCity")]
    public partial class MetricTreemap3DControl : UserControl, IDocumentPaneContract, ICodeModelElementLoader
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(MetricTreemap3DControl));
        /// <summary>
        /// Element last passed to LoadCodeModelElement, after a system definition has been replaced
        /// by its owner. Both dialogs reload it, and TitleToolTip reads its qualified name.
        /// </summary>
        private ICodeModelElement currentModel;
        /// <summary>
        /// Null until the first load, when SetDefaultConfiguration fills it. The configuration
        /// dialog replaces it. Worker tasks read its Show* flags, colors and line thickness while
        /// they run.
        /// </summary>
        private VisualModelConfiguration config;
        /// <summary>
        /// Created anew on every load with the shared maps and the current config. Its MaxHeight
        /// feeds the first argument of every line glyph.
        /// </summary>
        private CityBuilder cityCubeBuilder;
       
        /// <summary>
        /// One cancellation source per line kind. A source is set to null when its kind is disabled
        /// in the config, and CancelCurrentTask skips null sources.
        /// </summary>
        private CancellationTokenSource cancellationTokenShowEfferentCouplings;
        private CancellationTokenSource cancellationTokenShowBaseTypes;
        private CancellationTokenSource cancellationTokenShowDerivedTypes;

        private CancellationTokenSource cancellationTokenShowAfferentCouplings;

        /// <summary>
        /// Tasks started by the most recent SelectGlyph. A later selection awaits any of them that
        /// is still running before it removes lines and starts new tasks.
        /// </summary>
        Task taskShowBaseTypes;
        Task taskShowDerivedTypes;
        Task taskShowEfferentCouplings;
        Task taskShowAfferentCouplings;




        /// <summary>
        /// Glyph under the pointer at the last mouse move. Mouse-over events are published only
        /// when the hovered glyph differs from this one. CleanUp resets it to null.
        /// </summary>
        private AbstractGlyph lastMovedOverGlyph = null;    //the only glyph


        /// <summary>
        /// Currently selected glyph. SelectGlyph sets it. UnselectLastClickedGlyph and
        /// CalculateCity clear it. CleanUp keeps it, so CalculateCity can reselect the same element
        /// after a rebuild.
        /// </summary>
        private AbstractGlyph lastClickedGlyph = null;
        /// <summary>
        /// Maps every ModelVisual3D in the viewport back to its glyph for hit testing. Cubes and
        /// line glyphs are both registered here, and lines are unregistered when removed.
        /// </summary>
        private ModelVisual3dToAbstractGlyphMapper modelToGlyphMapper = new ModelVisual3dToAbstractGlyphMapper();
        /// <summary>
        /// Code element to glyph map. It is handed to CityBuilder and filled during CalculateCity,
        /// and CleanUp clears it in place. Worker tasks only read it to find cubes for line
        /// endpoints.
        /// </summary>
        private IDictionary<ICodeModelElement, AbstractGlyph> artifactToGlyphsMapping = new Dictionary<ICodeModelElement, AbstractGlyph>();
        private string currentElementName = null;

        /// <summary>
        /// Line glyphs currently shown, one list per kind, so each kind can be removed or recolored
        /// on its own. Lines are added only inside dispatcher callbacks, so only on the UI thread.
        /// </summary>
        private IList<AbstractLineGlyph> afferentCouplingGlyphs = new List<AbstractLineGlyph>();
        private IList<AbstractLineGlyph> efferentCouplingGlyphs = new List<AbstractLineGlyph>();
        private IList<AbstractLineGlyph> baseTypeGlyphs = new List<AbstractLineGlyph>();
        private IList<AbstractLineGlyph> derivedTypeGlyphs = new List<AbstractLineGlyph>();

        /// <summary>
        /// Shifts line endpoints off a cube's top centre in X and Y. Afferent lines add it, all
        /// other lines subtract it. For a cube with X=10 and SizeX=20 the centre is 20: afferent
        /// lines end at 22 and efferent lines start at 18. Afferent and efferent lines between the
        /// same pair of cubes are therefore 4 units apart.
        /// </summary>
        private double lineOffset = 2;

        /// <summary>
        /// Subscribes to the global selection and model events. OnAbstractCubeGlyphSelected
        /// publishes these same selection events, and the click handler itself never calls
        /// SelectGlyph.
        /// </summary>
        public MetricTreemap3DControl()
        {
            this.InitializeComponent();

            Globals.EventService.NamespaceDefinitionSelectionEvent.Subscribe(this.HandleNamespaceDefinitionSelectionEvent);
            Globals.EventService.SystemDefinitionSelectionEvent.Subscribe(this.HandleSystemDefinitionSelectionEvent);
            Globals.EventService.TypeDefinitionSelectionEvent.Subscribe(this.HandleTypeDefinitionSelectionEvent);
            Globals.EventService.CodeModelChangedEvent.Subscribe(this.HandleCodeModelChangedEvent);
            Globals.EventService.NoCodeModelElementSelectionEvent.Subscribe(this.NoCodeModelElementSelectionEvent);
            FollowEvents = true;
        }

        

        /// <summary>
        /// Clearing the selection passes null as the new element. Any selected glyph is then
        /// unselected, running tasks are cancelled and all lines are removed.
        /// </summary>
        private void NoCodeModelElementSelectionEvent(IApplicationEventArgs obj)
        {
            UnselectLastClickedGlyph(null);
        }

        /// <summary>
        /// Unselects the last clicked glyph and removes all the overlays, if the clicked code model element is different then the last clicked code model element;
        /// </summary>
        private void UnselectLastClickedGlyph(ICodeModelElement modelElement)
        {
            // Trace: if the element maps to the glyph already selected, the condition below is
            // false. The glyph stays highlighted and its lines stay.
            AbstractGlyph newGlyph = null;
            if (modelElement != null && artifactToGlyphsMapping.ContainsKey(modelElement))
            {
                newGlyph = artifactToGlyphsMapping[modelElement];
            }
            // This means the glyphs parsed as arguments shouldn't be selected
            if ((newGlyph == null && lastClickedGlyph != null) || 
                (newGlyph != null && lastClickedGlyph != null && newGlyph != lastClickedGlyph))
            {
                // Reached when no glyph is found for the new element, or a different glyph is
                // found, while something is selected.
                lastClickedGlyph.UnselectGlyph();
                CancelCurrentTask();
                RemoveDependencies(true);
            }
            // Cleared in every case. The following SelectGlyph call therefore treats even the same
            // glyph as a new selection and redraws its lines.
            lastClickedGlyph = null;
        }

     

        private void HandleOnLoadedEvent(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Enables and focuses the control before rebuilding the city from the new model, whatever
        /// element was loaded before.
        /// </summary>
        private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
        {
            if (!IsEnabled)
            {
                IsEnabled = true;
            }

            if (!IsFocused)
            {
                Focus();
            }

            this.LoadCodeModel(eventArgs.CodeModel);
        }

        private void HandleNamespaceDefinitionSelectionEvent(INamespaceDefinitionEventArgs eventArgs)
        {

            // Unselecting must come first: it clears lastClickedGlyph, so SelectGlyph does not
            // skip the glyph as already selected.
            UnselectLastClickedGlyph(eventArgs.NamespaceDefinition );
            TrySelectElement(eventArgs.NamespaceDefinition);
        }

        private void HandleSystemDefinitionSelectionEvent(ISystemDefinitionEventArgs eventArgs)
        {

            UnselectLastClickedGlyph(eventArgs.SystemDefinition);
            TrySelectElement(eventArgs.SystemDefinition);
        }

        private void HandleTypeDefinitionSelectionEvent(ITypeDefinitionEventArgs eventArgs)
        {

            // Same order as the namespace and system handlers. Selection then goes through
            // TrySelectTypeDefinition, so inner classes resolve to their enclosing type.
            UnselectLastClickedGlyph(eventArgs.TypeDefinition);
            HandleTypeDefinitionSelectionEventAsync(eventArgs);
        }


        /// <summary>
        /// Contains no await, so it runs to completion on the calling thread before returning. The
        /// log line carries only the second and millisecond of the start time.
        /// </summary>
        private async void HandleTypeDefinitionSelectionEventAsync(ITypeDefinitionEventArgs eventArgs)
        {
            DateTime start = DateTime.Now;
            LOGGER.Info("HandleTypeDefinitionSelectionEvent" + start.Second.ToString() + ":" + start.Millisecond.ToString());
            TrySelectTypeDefinition(eventArgs.TypeDefinition);
        }

        private void TrySelectTypeDefinition(ITypeDefinition typeDefinition)
        {
            // An inner class is selected through its enclosing type's cube.
            if (typeDefinition.IsInnerClass)
            {
                TrySelectElement(typeDefinition.EnclosingType);
            }
            else
            {
                TrySelectElement(typeDefinition);
            }
        }

        /// <summary>
        /// Null elements and elements without a glyph are ignored. Selecting through here never
        /// publishes events, because SelectGlyph publishes only the busy event.
        /// </summary>
        private void TrySelectElement(ICodeModelElement element)
        {
            if (element != null)
            {
                try
                {
                    // The dictionary indexer throws KeyNotFoundException for an element with no
                    // cube, and the catch below swallows it.
                    AbstractGlyph glyph = artifactToGlyphsMapping[element];
                    SelectGlyph(glyph, false);

                }
                catch (KeyNotFoundException e)
                {
                    //ignore
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            System.Diagnostics.Stopwatch sw = new Stopwatch();
            sw.Start();
            this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                sw.Stop();
            }));
            base.OnRender(drawingContext);
        }

        /// <summary>
        /// The model itself is treated as a code model element and loaded the same way.
        /// </summary>
        public void LoadCodeModel(ICodeModel model)
        {

            this.LoadCodeModelElement(model);
        }

        public void LoadCodeModelElement(ICodeModelElement codeModelElement)
        {
            // Null is rejected with ArgumentNullException before any state changes.
            if (codeModelElement == null)
                throw new ArgumentNullException("codeModelElement");

            // For a system definition the city is built from its owner rather than from the system
            // itself.
            if (codeModelElement is ISystemDefinition)
                codeModelElement = codeModelElement.Owner;

            // The configuration is created only on the first load. Later loads keep the one chosen
            // in the dialog.
            if (config == null)
                SetDefaultConfiguration();

            // The builder shares the two maps with this control. CleanUp clears those same
            // dictionary objects without replacing them, so the builder fills the maps this
            // control reads.
            cityCubeBuilder = new CityBuilder(modelToGlyphMapper, artifactToGlyphsMapping,config, "WMC");

            // Must run before CalculateCity. It cancels tasks and removes the old cubes and lines
            // from the viewport and maps. Without it, old glyphs would stay in the scene and stale
            // keys would stay in the maps.
            this.CleanUp();
            this.currentModel = codeModelElement;
          
            INamedCodeModelElement namedCodeModelElement = codeModelElement as INamedCodeModelElement;

            // Only a named element with a non-blank name shows up in Title. Otherwise the title is
            // just the display name.
            if (namedCodeModelElement != null && !String.IsNullOrWhiteSpace(namedCodeModelElement.Name))
            {
                currentElementName = namedCodeModelElement.Name;
            }
            else
            {
                currentElementName = null;
            }

            CalculateCity(codeModelElement);

        }

        /// <summary>
        /// Rebuilds the scene for the model. If a cube was selected before, its element is
        /// remembered and reselected on the new city. All four line kinds are then redrawn
        /// synchronously on the calling thread.
        /// </summary>
        private void CalculateCity(ICodeModelElement model)
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("CalculateCity started at: " + now.ToString());
            if (cityCubeBuilder != null)
            {
                ICodeModelElement lastClickedElement = null;

                // Only a selected cube is remembered. A selected line glyph is simply dropped.
                if (lastClickedGlyph != null && lastClickedGlyph is AbstractCubeGlyph)
                {
                    RemoveDependencies(true);
                    AbstractCubeGlyph clickedGlyph = lastClickedGlyph as AbstractCubeGlyph;
                    // The element is kept rather than the glyph, because after the rebuild it is
                    // looked up again in the refilled artifactToGlyphsMapping.
                    lastClickedElement = clickedGlyph.Node.VisualModelElement.CodeModelElement;
                }
                this.lastClickedGlyph = null;

                // Each returned cube's Model is added to the viewport here.
                IList<AbstractCubeGlyph> cubeGlyphs = this.cityCubeBuilder.CalculateCity(model);

                foreach (AbstractCubeGlyph cubeGlyph in cubeGlyphs)
                {
                    this.m_viewport3D.Children.Add(cubeGlyph.Model);
                }


                //select last clicked element
                if (lastClickedElement != null && artifactToGlyphsMapping.ContainsKey(lastClickedElement))
                {
                    // Reselection passes CancellationToken.None and runs on the UI thread.
                    // Dispatcher.Invoke then executes inline, and the token checks never fire.
                    // Each Show method still checks its own config flag.
                    this.lastClickedGlyph = artifactToGlyphsMapping[lastClickedElement];
                    this.lastClickedGlyph.SelectGlyph();
                    ShowAfferentCouplings(this.lastClickedGlyph,CancellationToken.None); 
                    ShowEfferentCouplings(this.lastClickedGlyph, CancellationToken.None);
                    ShowBaseTypes(this.lastClickedGlyph, CancellationToken.None);
                    ShowDerivedTypes(this.lastClickedGlyph, CancellationToken.None);
                    this.m_viewport3D.InvalidateVisual();
                }
                DateTime end = DateTime.Now;
                LOGGER.Info("CalculateCity finished at: " + end.ToString() + " Duration : " + (end - now).ToString());
            }
        }

        

        /// <summary>
        /// Ctrl+click opens the configuration dialog. A plain click hit-tests the viewport. A cube
        /// publishes a selection event, and anything else, including a line glyph or empty space,
        /// publishes NoCodeModelElementSelectionEvent.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                ShowVisualizationConfigurationDialog();
            }
            else
            {
                Point location = e.GetPosition(this.m_viewport3D);

                AbstractGlyph glyph = this.GetHitTestResult(location);

                if (glyph is AbstractCubeGlyph)
                {
                    AbstractCubeGlyph cubeGlyph = glyph as AbstractCubeGlyph;
                    OnAbstractCubeGlyphSelected(cubeGlyph);
                }
                else
                {
                    Globals.EventService.NoCodeModelElementSelectionEvent.Publish(this);
                }

            }

        }

        /// <summary>
        /// Requests cancellation on every non-null source without waiting for the tasks to stop.
        /// Calling it again on already-cancelled sources has no further effect. It also serves as
        /// the interrupt callback of the busy event.
        /// </summary>
        private void CancelCurrentTask()
        {
            if (cancellationTokenShowEfferentCouplings != null)
            {
                cancellationTokenShowEfferentCouplings.Cancel();
            }
            if (cancellationTokenShowBaseTypes != null)
            {
                cancellationTokenShowBaseTypes.Cancel();
            }
            if (cancellationTokenShowDerivedTypes != null)
            {
                cancellationTokenShowDerivedTypes.Cancel();
            }
            if (cancellationTokenShowAfferentCouplings != null)
            {
                cancellationTokenShowAfferentCouplings.Cancel();
            }
        }

        /// <summary>
        /// Selecting the glyph that is already selected does nothing but log. Otherwise the old
        /// glyph is unselected and running tasks are cancelled and awaited. The new cube is then
        /// highlighted, old lines are removed and one worker task is started per enabled line kind.
        /// The method is async void, so the caller resumes at its first await.
        /// </summary>
        private async void SelectGlyph(AbstractGlyph clickedGlyph, bool triggerEvent)
        {
            DateTime start = DateTime.Now;
            LOGGER.Info("SelectGlyph started at: " + start.ToLongTimeString() + " HC:" + this.GetHashCode());
            if (lastClickedGlyph != clickedGlyph)
            {
                if (lastClickedGlyph != null)
                {
                    lastClickedGlyph.UnselectGlyph();
                }

                lastClickedGlyph = clickedGlyph;

                // CancelCurrentTask cancels all four kinds at once, so the later checks mostly
                // find tasks that are already finishing. Awaiting a cancelled task rethrows
                // OperationCanceledException, which is swallowed here.
                if (taskShowBaseTypes != null && taskShowBaseTypes.IsCompleted == false)
                {
                    CancelCurrentTask();
                    try
                    {
                        await taskShowBaseTypes;
                    }
                    catch (Exception e1)
                    {

                    }
                }
                if (taskShowDerivedTypes != null && taskShowDerivedTypes.IsCompleted == false)
                {
                    CancelCurrentTask();
                    try
                    {
                        await taskShowDerivedTypes;
                    }
                    catch (Exception e1)
                    {

                    }
                }
                if (taskShowAfferentCouplings != null && taskShowAfferentCouplings.IsCompleted == false)
                {
                    CancelCurrentTask();
                    try
                    {
                        await taskShowAfferentCouplings;
                    }
                    catch (Exception e1)
                    {

                    }
                }
                if (taskShowEfferentCouplings != null && taskShowEfferentCouplings.IsCompleted == false)
                {
                    CancelCurrentTask();
                    try
                    {
                        await taskShowEfferentCouplings;
                    }
                    catch (Exception e1)
                    {

                    }
                }

                // With a null glyph, only the unselect above happens. No lines are removed or
                // drawn here.
                if (clickedGlyph != null)
                {
                    clickedGlyph.SelectGlyph();

                    LOGGER.Info("vor Remove ");
                    // Runs after the earlier tasks have been awaited, so none of them can add
                    // lines for the previous selection after this removal.
                    RemoveDependencies(false);
                    LOGGER.Info("nach Remove ");

                    // Each enabled kind gets a fresh source and a thread-pool task. Passing the
                    // token to Task.Run as well lets a cancel issued before start skip the body
                    // entirely. A disabled kind keeps its previous, already finished task.
                    if (config.ShowBaseTypes == true)
                    {
                        cancellationTokenShowBaseTypes = new CancellationTokenSource();

                        taskShowBaseTypes = Task.Run(() =>
                        {
                            ShowBaseTypes(clickedGlyph, cancellationTokenShowBaseTypes.Token
                                );
                        }, cancellationTokenShowBaseTypes.Token);
                    }
                    else
                    {
                        cancellationTokenShowBaseTypes = null;
                    }

                    if (config.ShowDerivedTypes == true)
                    {
                        cancellationTokenShowDerivedTypes = new CancellationTokenSource();

                        taskShowDerivedTypes = Task.Run(() =>
                        {
                            ShowDerivedTypes(clickedGlyph, cancellationTokenShowDerivedTypes.Token
                               );
                        }, cancellationTokenShowDerivedTypes.Token);
                    }
                    else
                    {
                        cancellationTokenShowDerivedTypes = null;
                    }

                    if (config.ShowEfferentCouplings == true)
                    {
                        cancellationTokenShowEfferentCouplings = new CancellationTokenSource();

                        taskShowEfferentCouplings = Task.Run(() =>
                        {
                            ShowEfferentCouplings(clickedGlyph, cancellationTokenShowEfferentCouplings.Token
                            );
                        }, cancellationTokenShowEfferentCouplings.Token);
                    }
                    else
                    {
                        cancellationTokenShowEfferentCouplings = null;
                    }

                    if (config.ShowAfferentCouplings == true)
                    {
                        cancellationTokenShowAfferentCouplings = new CancellationTokenSource();

                        taskShowAfferentCouplings = Task.Run(() =>
                        {
                            ShowAfferentCouplings(clickedGlyph, cancellationTokenShowAfferentCouplings.Token
                            );
                        }, cancellationTokenShowAfferentCouplings.Token);
                    }
                    else
                    {
                        cancellationTokenShowAfferentCouplings = null;
                    }

                    try
                    {
                        // Announces a long-running operation, with CancelCurrentTask as the way to
                        // interrupt it. If publishing throws, the method returns early. The
                        // finally block still schedules the busy=false notification, but
                        // InvalidateVisual and the end log are skipped.
                        Globals.EventService.ApplicationBusyEvent.PublishFromInterruptible(this, true, CancelCurrentTask);
                    }
                    catch (Exception e)
                    {
                        return;
                    }
                    finally
                    {
                        // Null task fields count as completed. ContinueWith without options runs
                        // whether the tasks finish, fault or are cancelled, and it runs on the UI
                        // synchronization context, so busy=false is always published there.
                        _ = Task.WhenAll(taskShowBaseTypes ?? Task.CompletedTask, taskShowDerivedTypes ?? Task.CompletedTask, taskShowEfferentCouplings ?? Task.CompletedTask, taskShowAfferentCouplings ?? Task.CompletedTask)
                            .ContinueWith(t => Globals.EventService.ApplicationBusyEvent.Publish(this, false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    // Invalidates immediately. The lines arrive later, through dispatcher
                    // callbacks from the worker tasks.
                    m_viewport3D.InvalidateVisual();
                }
            }
            DateTime end = DateTime.Now;
            LOGGER.Info("SelectGlyph finished at: " + end.ToLongTimeString()+", Duration : "+ (end - start).ToString() + " HC:" + this.GetHashCode());
        }

        /// <summary>
        /// Removes all four kinds of lines from the viewport and the mapper, and empties their
        /// lists. It touches viewport children, so it must run on the UI thread. Callers that
        /// invalidate themselves pass false.
        /// </summary>
        private void RemoveDependencies(bool invalidateVisual)
        {
            RemoveAfferentCouplings();
            LOGGER.Info("Remove 1");
            RemoveEfferentCouplings();
            LOGGER.Info("Remove 2");

            RemoveBaseTypes();
            LOGGER.Info("Remove 3");

            RemoveDerivedTypes();
            LOGGER.Info("Remove 4");

            if (invalidateVisual)
            {
                m_viewport3D.InvalidateVisual();
            }
        }

        private void OnAbstractCubeGlyphSelected(AbstractCubeGlyph clickedCubeGlyph)
        {
            LOGGER.Info("SELECT Thread: " + Thread.CurrentThread?.ToString());
            // Matches the concrete SystemDefinition, NamespaceDefinition and TypeDefinition
            // classes, in that order. An element of any other class publishes nothing.
            if (clickedCubeGlyph.Node.VisualModelElement.CodeModelElement is SystemDefinition)
            {
                Globals.EventService.SystemDefinitionSelectionEvent.Publish(this, clickedCubeGlyph.Node.VisualModelElement.CodeModelElement as SystemDefinition);
            }
            else if (clickedCubeGlyph.Node.VisualModelElement.CodeModelElement is NamespaceDefinition)
            {
                Globals.EventService.NamespaceDefinitionSelectionEvent.Publish(this, clickedCubeGlyph.Node.VisualModelElement.CodeModelElement as NamespaceDefinition);
            }
            else if (clickedCubeGlyph.Node.VisualModelElement.CodeModelElement is TypeDefinition)
            {
                Globals.EventService.TypeDefinitionSelectionEvent.Publish(this, clickedCubeGlyph.Node.VisualModelElement.CodeModelElement as TypeDefinition);
            }
        }

        private AbstractGlyph GetHitTestResult(Point location)
        {
            // WPF hit testing returns the topmost visual under the point, or null over empty
            // space.
            HitTestResult result = VisualTreeHelper.HitTest(this.m_viewport3D, location);

            //only cubes will be clickable
            if (result != null && result.VisualHit is ModelVisual3D)
            {
                ModelVisual3D model = (ModelVisual3D)result.VisualHit;
                try
                {
                    // Line glyphs are registered in the mapper too, so a hit on a line returns a
                    // line glyph. Callers treat it as a non-cube. A model missing from the mapper
                    // is written to the console and yields null.
                    return modelToGlyphMapper.FindGlyphByModel(model);
                }
                catch (KeyNotFoundException)
                {
                    Console.WriteLine("debug: notfound " + model);
                }
            }
            return null;
        }

        // Handle mouse movements...
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Get the position of the mouse relative to this window
            Point mousePositionRelativeToWindow = e.GetPosition(this.m_viewport3D);

            AbstractGlyph glyph = this.GetHitTestResult(mousePositionRelativeToWindow);


            // Events fire only when the hovered glyph changes. Moving within one cube publishes
            // once. Moving onto a line or empty space publishes EmptyMouseOverEvent.
            if (lastMovedOverGlyph != glyph)
            {
                lastMovedOverGlyph = glyph;
                if (glyph is AbstractCubeGlyph)
                {
                    AbstractCubeGlyph cubeGlyph = glyph as AbstractCubeGlyph;
                    if (cubeGlyph.Node.VisualModelElement.CodeModelElement is SystemDefinition)
                    {
                        Globals.EventService.SystemDefinitionMouseOverEvent.Publish(this, cubeGlyph.Node.VisualModelElement.CodeModelElement as SystemDefinition);
                    }
                    else if (cubeGlyph.Node.VisualModelElement.CodeModelElement is NamespaceDefinition)
                    {
                        Globals.EventService.NamespaceDefinitionMouseOverEvent.Publish(this, cubeGlyph.Node.VisualModelElement.CodeModelElement as NamespaceDefinition);
                    }
                    else if (cubeGlyph.Node.VisualModelElement.CodeModelElement is TypeDefinition)
                    {
                        Globals.EventService.TypeDefinitionMouseOverEvent.Publish(this, cubeGlyph.Node.VisualModelElement.CodeModelElement as TypeDefinition);
                    }
                }
                else
                    Globals.EventService.EmptyMouseOverEvent.Publish(this);

            }
        }

        /// <summary>
        /// Expands the clicked element recursively. A system recurses into each of its namespaces.
        /// A namespace draws lines for its own types and then recurses into nested namespaces. A
        /// type draws its own lines. Example: namespace A with types T1 and T2 and nested namespace
        /// A.B with T3 draws T1, then T2, then T3. A cancelled token throws
        /// OperationCanceledException at each entry, which ends the task as cancelled.
        /// </summary>
        private void ShowAfferentCouplings(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("ShowAfferentCouplings started at: " + now.ToString()+ " HC:" + this.GetHashCode());
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            // The config flag is rechecked at every recursion level. With the flag off, nothing is
            // drawn and only the timing is logged.
            if (config.ShowAfferentCouplings == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ISystemDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ISystemDefinition selectedSystem = cubeGlyph.Node.VisualModelElement.CodeModelElement as ISystemDefinition;

                ICollection<INamespaceDefinition> namespaces = (selectedSystem).Namespaces;

                foreach (INamespaceDefinition namespacDefinition in namespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowAfferentCouplings(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        // A namespace without a glyph is skipped with a warning, and its subtree
                        // is not visited.
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }

            }
            else
            if (config.ShowAfferentCouplings == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is INamespaceDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                INamespaceDefinition selectedNamespace = cubeGlyph.Node.VisualModelElement.CodeModelElement as INamespaceDefinition;

                //1. Step: Find Afferent Dependencies for NamespacesTypes
                foreach (TypeDefinition typeDefinition in selectedNamespace.Types)
                {
                    if (artifactToGlyphsMapping.ContainsKey(typeDefinition))
                    {
                        // Types listed in the namespace but absent from the city are logged and
                        // skipped.
                        CreateAfferentCouplingsGlyphsForTypeDefinition(artifactToGlyphsMapping[typeDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for type '{0}' found", typeDefinition.FullQualifiedName);
                    }
                }
                foreach (NamespaceDefinition namespacDefinition in selectedNamespace.NestedNamespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowAfferentCouplings(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }

            }
            else if (config.ShowAfferentCouplings == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is TypeDefinition)
            {

                CreateAfferentCouplingsGlyphsForTypeDefinition(clickedGlyph, cancellationToken);



            }
            DateTime end = DateTime.Now;
            LOGGER.Info("ShowAfferentCouplings finished at: " + end.ToString() + " Duration : " + (end - now).ToString() + " HC:" + this.GetHashCode());
        }

        /// <summary>
        /// Draws one incoming line from each accessing type's cube to the selected type's cube.
        /// Endpoints sit on the cube tops, shifted by +lineOffset. Example: a cube with X=10,
        /// SizeX=20, Y=0, SizeY=8, Z=0 and SizeZ=30 gets its target at (22, 6, 30).
        /// </summary>
        private void CreateAfferentCouplingsGlyphsForTypeDefinition(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            // Built from the current config's rules on each call, so rule changes apply the next
            // time lines are drawn.
            AccessedTypesRuleAnalyser violationAnalyser = new AccessedTypesRuleAnalyser(config.ViolationRules);
                
            

            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (clickedGlyph is AbstractCubeGlyph && ((clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement) is TypeDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                TypeDefinition selectedType = (cubeGlyph).Node.VisualModelElement.CodeModelElement as TypeDefinition;

                // A null or empty AccessingTypes collection draws nothing.
                if (selectedType.AccessingTypes != null && selectedType.AccessingTypes.Count > 0)
                {

                    // create target point
                    Point3D target = new Point3D(cubeGlyph.Cube.X + (cubeGlyph.Cube.SizeX / 2) + lineOffset, cubeGlyph.Cube.Y + (cubeGlyph.Cube.SizeY / 2) + lineOffset, cubeGlyph.Cube.Z + cubeGlyph.Cube.SizeZ);

                    foreach (ITypeDefinition accessingType in selectedType.AccessingTypes)
                    {
                        // Checked per accessing type, so a cancel stops the loop between lines.
                        if (cancellationToken.IsCancellationRequested)
                            cancellationToken.ThrowIfCancellationRequested();
                        try
                        {
                            //create source point
                            AbstractCubeGlyph originatingCubeGlyph = artifactToGlyphsMapping[accessingType] as AbstractCubeGlyph;
                            // An accessing type without a glyph makes the indexer above throw
                            // KeyNotFoundException. It is logged at debug level and that line is
                            // skipped.
                            Point3D source = new Point3D(originatingCubeGlyph.Cube.X + (originatingCubeGlyph.Cube.SizeX / 2) + lineOffset, originatingCubeGlyph.Cube.Y + (originatingCubeGlyph.Cube.SizeY / 2) + lineOffset, originatingCubeGlyph.Cube.Z + originatingCubeGlyph.Cube.SizeZ);




                            Color color = config.AfferentCouplingColor;
                            double thickness = config.LineThickness;

                            // Arguments are passed as (accessing type, selected type), the
                            // direction of the access.
                            bool isViolation = violationAnalyser.ViolatesRules(accessingType,selectedType);
                            // A violating line gets the violation color and double thickness. With
                            // LineThickness 1.5, for example, it is drawn at 3.
                            if (config.ShowViolations == true && isViolation == true)
                            {
                                color = config.ViolationColor;
                                thickness = 2 * thickness;
                            }

                            // Glyph creation and viewport changes must happen on the UI thread.
                            // Invoke at Send priority blocks this worker until the line is added.
                            // The token lets a pending invoke be cancelled.
                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                // The first argument is cityCubeBuilder.MaxHeight plus 50. With
                                // MaxHeight 120, for example, it is 170.
                                IncomingDependencyLineGlyph lineGlyph = new IncomingDependencyLineGlyph(cityCubeBuilder.MaxHeight + 50, source, accessingType, target, selectedType, color, thickness);

                                m_viewport3D.Children.Add(lineGlyph.Model);
                                // Registering the line in the mapper makes it hit-testable and
                                // lets the Remove methods and CleanUp find it. The afferent list
                                // records it for RemoveAfferentCouplings.
                                modelToGlyphMapper.AddMapping(lineGlyph);
                                afferentCouplingGlyphs.Add(lineGlyph);
                            }
                            ), DispatcherPriority.Send, cancellationToken);
                       }
                        catch (KeyNotFoundException knf)
                        {
                            LOGGER.Debug("Key not found: " + accessingType.FullQualifiedName);
                        }
                        

                    }
                }


            }
        }

        /// <summary>
        /// Same recursion as ShowAfferentCouplings: system to namespaces, namespace to its types
        /// and nested namespaces, type to its lines. Here the type branch matches ITypeDefinition
        /// rather than the concrete class.
        /// </summary>
        private void ShowBaseTypes(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("ShowBaseTypes started at: " + now.ToString()+ " HC:" + this.GetHashCode());
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (config.ShowBaseTypes == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ISystemDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ISystemDefinition selectedSystem = cubeGlyph.Node.VisualModelElement.CodeModelElement as ISystemDefinition;

                ICollection<INamespaceDefinition> namespaces = (selectedSystem).Namespaces;

                foreach (INamespaceDefinition namespacDefinition in namespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowBaseTypes(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}'", namespacDefinition.FullQualifiedName);
                    }
                }



            }
            else
            if (config.ShowBaseTypes== true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is INamespaceDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                INamespaceDefinition selectedNamespace = cubeGlyph.Node.VisualModelElement.CodeModelElement as INamespaceDefinition;

                //1. Step: Find Base types for NamespacesTypes
                foreach (ITypeDefinition typeDefinition in selectedNamespace.Types)
                {
                    if (artifactToGlyphsMapping.ContainsKey(typeDefinition))
                    {
                        ShowBaseTypesForTypeDefinition(artifactToGlyphsMapping[typeDefinition],cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for type '{0}' found", typeDefinition.FullQualifiedName);
                    }
                }
                foreach (NamespaceDefinition namespacDefinition in selectedNamespace.NestedNamespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowBaseTypes(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }
            }
            else if (config.ShowBaseTypes == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ITypeDefinition)
            {

                ShowBaseTypesForTypeDefinition(clickedGlyph,cancellationToken);
            }
            DateTime end = DateTime.Now;
            LOGGER.Info("ShowBaseTypes finished at: " + end.ToString() + " Duration : " + (end - now).ToString() + " HC:" + this.GetHashCode());
        }

        /// <summary>
        /// Draws lines from the selected type's cube to its base class's cube and to each
        /// implemented interface's cube. Both endpoints sit on the cube tops shifted by
        /// -lineOffset. The target point is computed in DrawLineGlyph.
        /// </summary>
        private void ShowBaseTypesForTypeDefinition(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            AccessedTypesRuleAnalyser violationAnalyser = new AccessedTypesRuleAnalyser(config.ViolationRules);

           
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (clickedGlyph is AbstractCubeGlyph && ((clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement) is ITypeDefinition)
            {
                AbstractCubeGlyph clickedCubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ITypeDefinition selectedType = (clickedCubeGlyph).Node.VisualModelElement.CodeModelElement as ITypeDefinition;

                // create source point
                Point3D sourcePoint = new Point3D(clickedCubeGlyph.Cube.X + (clickedCubeGlyph.Cube.SizeX / 2)- lineOffset, clickedCubeGlyph.Cube.Y + (clickedCubeGlyph.Cube.SizeY / 2) - lineOffset, clickedCubeGlyph.Cube.Z + clickedCubeGlyph.Cube.SizeZ);

                // A base class without a glyph is skipped silently, because ContainsKey is checked
                // first.
                if (selectedType.BaseClass != null)
                {
                    if (artifactToGlyphsMapping.ContainsKey(selectedType.BaseClass))
                    {
                        AbstractCubeGlyph baseClassGlyph = artifactToGlyphsMapping[selectedType.BaseClass] as AbstractCubeGlyph;

                        Color color = config.BaseTypeColor;
                        double thickness = config.LineThickness;

                        // Arguments are passed as (selected type, base class), so the rules see
                        // the type depending on its base.
                        bool isViolation = violationAnalyser.ViolatesRules(selectedType, selectedType.BaseClass);
                        if (config.ShowViolations == true && isViolation == true)
                        {
                            color = config.ViolationColor;
                            thickness = 2 * thickness;
                        }

                        Dispatcher.Invoke(new System.Action(() =>
                        {
                            // DrawLineGlyph adds the line to the viewport and mapper. This list
                            // records it for RemoveBaseTypes.
                            AbstractLineGlyph lineGlyph = DrawLineGlyph(clickedCubeGlyph, sourcePoint, baseClassGlyph, color, thickness);

                            baseTypeGlyphs.Add(lineGlyph);
                        }
                        ), DispatcherPriority.Send, cancellationToken);
                    }

                }

                if (selectedType.ImplementedInterfaces != null && selectedType.ImplementedInterfaces.Count > 0)
                {
                    foreach (ITypeDefinition implementedInterface in selectedType.ImplementedInterfaces)
                    {
                        // Cancellation is checked per interface. The base-class line above relies
                        // only on the check at method entry.
                        if (cancellationToken.IsCancellationRequested)
                            cancellationToken.ThrowIfCancellationRequested();

                        if (artifactToGlyphsMapping.ContainsKey(implementedInterface))
                        {
                            Color color = config.BaseTypeColor;
                            double thickness = config.LineThickness;

                            bool isViolation = violationAnalyser.ViolatesRules(selectedType, implementedInterface);
                            if (config.ShowViolations == true && isViolation == true)
                            {
                                color = config.ViolationColor;
                                thickness = 2 * thickness;
                            }

                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                // The lookup runs inside the UI callback. ContainsKey was checked
                                // earlier on the worker thread.
                                AbstractCubeGlyph implementedInterfaceGlyph = artifactToGlyphsMapping[implementedInterface] as AbstractCubeGlyph;

                                AbstractLineGlyph lineGlyph = DrawLineGlyph(clickedCubeGlyph, sourcePoint, implementedInterfaceGlyph, color, thickness);

                                baseTypeGlyphs.Add(lineGlyph);
                            }
                            ), DispatcherPriority.Send, cancellationToken);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same recursion as the other Show methods, ending in ShowDerivedTypesForTypeDefinition
        /// for each type reached.
        /// </summary>
        private void ShowDerivedTypes(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("ShowDerivedTypes started at: " + now.ToString() + " HC:" + this.GetHashCode());
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (config.ShowDerivedTypes == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ISystemDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ISystemDefinition selectedSystem = cubeGlyph.Node.VisualModelElement.CodeModelElement as ISystemDefinition;

                ICollection<INamespaceDefinition> namespaces = (selectedSystem).Namespaces;

                foreach (INamespaceDefinition namespacDefinition in namespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowDerivedTypes(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }



            }
            else
            if (config.ShowDerivedTypes == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is INamespaceDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                INamespaceDefinition selectedNamespace = cubeGlyph.Node.VisualModelElement.CodeModelElement as INamespaceDefinition;
                    
                        
                //1. Step: Find Derived types for NamespacesTypes
                foreach (ITypeDefinition typeDefinition in selectedNamespace.Types)
                {
                    if (artifactToGlyphsMapping.ContainsKey(typeDefinition))
                    {
                        ShowDerivedTypesForTypeDefinition(artifactToGlyphsMapping[typeDefinition],cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for type '{0}' found", typeDefinition.FullQualifiedName);
                    }
                }
                foreach (INamespaceDefinition namespacDefinition in selectedNamespace.NestedNamespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowDerivedTypes(artifactToGlyphsMapping[namespacDefinition],cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }
            }
            else if (config.ShowDerivedTypes == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ITypeDefinition)
            {

                ShowDerivedTypesForTypeDefinition(clickedGlyph,cancellationToken);
            }

            DateTime end = DateTime.Now;
            LOGGER.Info("ShowDerivedTypes finished at: " + end.ToString() + " Duration : " + (end - now).ToString() + " HC:" + this.GetHashCode());
        }

        /// <summary>
        /// Draws lines from the selected type's cube to each derived type and to each implementing
        /// type. Derived-type lines are all built in a single UI-thread callback. Implementing-type
        /// lines use one callback each.
        /// </summary>
        private void ShowDerivedTypesForTypeDefinition(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            AccessedTypesRuleAnalyser accessedTypesRuleAnalyser = new AccessedTypesRuleAnalyser(config.ViolationRules);
           
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (clickedGlyph is AbstractCubeGlyph && ((clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement) is ITypeDefinition)
            {
                AbstractCubeGlyph clickedCubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ITypeDefinition selectedType = (clickedCubeGlyph).Node.VisualModelElement.CodeModelElement as ITypeDefinition;

                // create source point
                Point3D sourcePoint = new Point3D(clickedCubeGlyph.Cube.X + (clickedCubeGlyph.Cube.SizeX / 2) - lineOffset, clickedCubeGlyph.Cube.Y + (clickedCubeGlyph.Cube.SizeY / 2) - lineOffset, clickedCubeGlyph.Cube.Z + clickedCubeGlyph.Cube.SizeZ);

                if (selectedType.DerivedTypes != null && selectedType.DerivedTypes.Count > 0)
                {
                    // The whole derived-type loop runs inside one Invoke, so cancellation is not
                    // checked between those lines. A derived type without a glyph is written to
                    // the console and skipped.
                    this.Dispatcher.Invoke(new System.Action(() =>
                    {
                        foreach (ITypeDefinition derivedType in selectedType.DerivedTypes)
                        {
                            try
                            {
                                AbstractCubeGlyph derivedTypeGlyph = artifactToGlyphsMapping[derivedType] as AbstractCubeGlyph;

           
                                Color color = config.DerivedTypeColor;
                                double thickness = config.LineThickness;

                                // Arguments are passed as (derived type, selected type), so the
                                // rules see the subtype depending on its base.
                                bool isViolation = accessedTypesRuleAnalyser.ViolatesRules(derivedType, selectedType);
                                if (config.ShowViolations == true && isViolation == true)
                                {
                                    color = config.ViolationColor;
                                    thickness = 2 * thickness;
                                }

                                AbstractLineGlyph lineGlyph = DrawLineGlyph(clickedCubeGlyph, sourcePoint, derivedTypeGlyph, color, thickness);

                                derivedTypeGlyphs.Add(lineGlyph);
                            }
                            catch (KeyNotFoundException knf)
                            {
                                Console.WriteLine("Key not found: " + derivedType.FullQualifiedName);
                            }
                            
                        } }
                    ), DispatcherPriority.Send, cancellationToken);
                }

                if (selectedType.ImplementingTypes != null && selectedType.ImplementingTypes.Count > 0)
                {
                    foreach (ITypeDefinition implementingTypes in selectedType.ImplementingTypes)
                    {
                        // Unlike the derived-type loop, this loop checks cancellation before each
                        // implementing type.
                        if (cancellationToken.IsCancellationRequested)
                            cancellationToken.ThrowIfCancellationRequested();

                        if (artifactToGlyphsMapping.ContainsKey(implementingTypes))
                        {

                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                AbstractCubeGlyph implementingTypeGlyph = artifactToGlyphsMapping[implementingTypes] as AbstractCubeGlyph;
                                // Short-circuiting skips rule evaluation entirely when
                                // ShowViolations is not true. A violation again gives the
                                // violation color and double thickness.
                                bool isViolation = config.ShowViolations == true && accessedTypesRuleAnalyser.ViolatesRules(implementingTypes, selectedType);

                                AbstractLineGlyph lineGlyph = DrawLineGlyph(clickedCubeGlyph, sourcePoint, implementingTypeGlyph, isViolation ? config.ViolationColor : config.DerivedTypeColor, isViolation ? 2 * config.LineThickness : config.LineThickness);

                                derivedTypeGlyphs.Add(lineGlyph);
                            }
                            ), DispatcherPriority.Send, cancellationToken);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same recursion as the other Show methods, ending in
        /// ShowEfferentCouplingsForTypeDefinition for each type reached.
        /// </summary>
        private void ShowEfferentCouplings(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("ShowEfferentCouplings started at: " + now.ToString() + " HC:" + this.GetHashCode());
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (config.ShowEfferentCouplings == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ISystemDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ISystemDefinition selectedSystem = cubeGlyph.Node.VisualModelElement.CodeModelElement as ISystemDefinition;

                ICollection<INamespaceDefinition> namespaces = (selectedSystem).Namespaces;

                foreach (INamespaceDefinition namespacDefinition in namespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowEfferentCouplings(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }



            }
            else
            if (config.ShowEfferentCouplings == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is INamespaceDefinition)
            {
                AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;

                INamespaceDefinition selectedNamespace = cubeGlyph.Node.VisualModelElement.CodeModelElement as INamespaceDefinition;

                //1. Step: Find Efferent Dependencies for NamespacesTypes
                foreach (ITypeDefinition typeDefinition in selectedNamespace.Types)
                {
                    if (artifactToGlyphsMapping.ContainsKey(typeDefinition))
                    {
                        ShowEfferentCouplingsForTypeDefinition(artifactToGlyphsMapping[typeDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for type '{0}' found", typeDefinition.FullQualifiedName);
                    }
                }
                foreach (INamespaceDefinition namespacDefinition in selectedNamespace.NestedNamespaces)
                {
                    if (artifactToGlyphsMapping.ContainsKey(namespacDefinition))
                    {
                        ShowEfferentCouplings(artifactToGlyphsMapping[namespacDefinition], cancellationToken);
                    }
                    else
                    {
                        LOGGER.WarnFormat("No glyph for namespace '{0}' found", namespacDefinition.FullQualifiedName);
                    }
                }

            }
            else if (config.ShowEfferentCouplings == true && clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is ITypeDefinition)
            {

                ShowEfferentCouplingsForTypeDefinition(clickedGlyph,cancellationToken);



            }
            DateTime end = DateTime.Now;
            LOGGER.Info("ShowEfferentCouplings finished at: " + end.ToString() + " Duration : " + (end - now).ToString() + " HC:" + this.GetHashCode());
        }

        /// <summary>
        /// Draws one outgoing line from the selected type to each type it accesses. Both endpoints
        /// are shifted by -lineOffset, so these lines sit 2 * lineOffset away in X and Y from an
        /// afferent line between the same two cubes.
        /// </summary>
        private void ShowEfferentCouplingsForTypeDefinition(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
        {
            AccessedTypesRuleAnalyser accessedTypesRuleAnalyser = new AccessedTypesRuleAnalyser(config.ViolationRules);
            if (cancellationToken.IsCancellationRequested)
                cancellationToken.ThrowIfCancellationRequested();

            if (clickedGlyph is AbstractCubeGlyph && ((clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement) is ITypeDefinition)
            {
                AbstractCubeGlyph clickedCubeGlyph = clickedGlyph as AbstractCubeGlyph;

                ITypeDefinition selectedType = (clickedCubeGlyph).Node.VisualModelElement.CodeModelElement as ITypeDefinition;

                // create source point
                Point3D sourcePoint = new Point3D(clickedCubeGlyph.Cube.X + (clickedCubeGlyph.Cube.SizeX / 2) - lineOffset, clickedCubeGlyph.Cube.Y + (clickedCubeGlyph.Cube.SizeY / 2) - lineOffset, clickedCubeGlyph.Cube.Z + clickedCubeGlyph.Cube.SizeZ);

                // A null or empty AccessedTypes collection draws nothing.
                if (selectedType.AccessedTypes != null && selectedType.AccessedTypes.Count > 0)
                {

                    foreach (ITypeDefinition accessedType in selectedType.AccessedTypes)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            cancellationToken.ThrowIfCancellationRequested();
                        try
                        {
                            //create target point
                            AbstractCubeGlyph targetCubeGlyph = artifactToGlyphsMapping[accessedType] as AbstractCubeGlyph;
                            // The indexer above throws KeyNotFoundException for an accessed type
                            // without a glyph. It is written to the console and that line is
                            // skipped.
                            Point3D target = new Point3D(targetCubeGlyph.Cube.X + (targetCubeGlyph.Cube.SizeX / 2)- lineOffset, targetCubeGlyph.Cube.Y + (targetCubeGlyph.Cube.SizeY / 2) - lineOffset, targetCubeGlyph.Cube.Z + targetCubeGlyph.Cube.SizeZ);

                            
                            Color color = config.EfferentCouplingColor;
                            double thickness = config.LineThickness;

                            // Arguments are passed as (selected type, accessed type), the
                            // direction of the access.
                            bool isViolation = accessedTypesRuleAnalyser.ViolatesRules(selectedType,accessedType);
                            if (config.ShowViolations == true && isViolation == true)
                            {
                                color = config.ViolationColor;
                                thickness = 2 * thickness;
                            }

                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                // The first argument is cityCubeBuilder.MaxHeight + 50, as for
                                // incoming lines. The line is registered in the viewport, the
                                // mapper and the efferent list on the UI thread.
                                OutgoingDependencyLineGlyph lineGlyph = new OutgoingDependencyLineGlyph(cityCubeBuilder.MaxHeight + 50, sourcePoint, selectedType, target, accessedType, color, thickness);

                                m_viewport3D.Children.Add(lineGlyph.Model);
                                modelToGlyphMapper.AddMapping(lineGlyph);
                                efferentCouplingGlyphs.Add(lineGlyph);
                            }
                            ), DispatcherPriority.Send, cancellationToken);
                        }
                        catch (KeyNotFoundException knf)
                        {
                            Console.WriteLine("Key not found: " + accessedType.FullQualifiedName);
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Does nothing until a model has been loaded. The dialog works on a deep copy, so the live
        /// config changes only when the dialog is accepted.
        /// </summary>
        private void ShowVisualizationConfigurationDialog()
        {
            if (currentModel != null)
            {
                LOGGER.Debug("ShowVisualizationConfigurationDialog" + DateTime.Now.ToString());
                VisualisationConfigurationWindow configDialog = new VisualisationConfigurationWindow();

                configDialog.SetConfiguration(this.config.GetDeepCopy());
                
                LOGGER.Debug("nach  configDialog.SetConfiguration(..)" + DateTime.Now.ToString());
                configDialog.Owner = Application.Current.MainWindow;


                // ShowDialog returns a nullable bool. Only an explicit true applies the new
                // configuration.
                if (configDialog.ShowDialog() == true)
                {
                    LOGGER.Debug("in if" + DateTime.Now.ToString());
                    VisualModelConfiguration configuration = configDialog.GetConfiguration();
                    // The selected element is captured before anything is rebuilt or cleared, so
                    // it can be reselected afterwards.
                    AbstractGlyph glyphToBeSelected = lastClickedGlyph;
                    INamedCodeModelElement selectedOwnerElement = null;
                    if (glyphToBeSelected is AbstractCubeGlyph)
                    {
                        AbstractCubeGlyph selectedGlyph = glyphToBeSelected as AbstractCubeGlyph;
                        selectedOwnerElement = selectedGlyph.Node.VisualModelElement.CodeModelElement as INamedCodeModelElement;
                    }
                    // Geometry, color or metric changes need a full rebuild. The config must be
                    // assigned before LoadCodeModelElement, because the new builder is created
                    // with it. Trace: CleanUp keeps lastClickedGlyph, so CalculateCity reselects
                    // the element and draws its lines. The TrySelectElement call then finds that
                    // glyph already selected and returns.
                    if (currentModel != null && (VisualModelConfigurationUtil.HasGeometryChanged(config, configuration) || VisualModelConfigurationUtil.HasColorChangedOrMetricChanged(config, configuration)))
                    {
                        LOGGER.Debug("vor LoadCodeModelElement" + DateTime.Now.ToString());
                        this.config = configuration;
                        this.LoadCodeModelElement(currentModel);
                        if (selectedOwnerElement != null && artifactToGlyphsMapping.ContainsKey(selectedOwnerElement))
                        {
                            TrySelectElement(selectedOwnerElement);

                        }
                        LOGGER.Debug("nach LoadCodeModelElement" + DateTime.Now.ToString());
                    }
                    else
                    {
                        // Other changes, such as line toggles, keep the cubes. Tasks are
                        // cancelled, lines are removed and the four Show methods redraw
                        // synchronously with the new flags. Because selectedOwnerElement came from
                        // lastClickedGlyph, SelectGlyph usually finds the glyph already selected
                        // and returns without starting tasks.
                        this.config = configuration;
                        if (selectedOwnerElement != null && artifactToGlyphsMapping.ContainsKey(selectedOwnerElement))
                        {
                            CancelCurrentTask();
                            RemoveAfferentCouplings();
                            RemoveEfferentCouplings();
                            RemoveBaseTypes();
                            RemoveDerivedTypes();


                            TrySelectElement(selectedOwnerElement);
                            lastClickedGlyph = artifactToGlyphsMapping[selectedOwnerElement];
                            ShowAfferentCouplings(this.lastClickedGlyph, CancellationToken.None);
                            ShowEfferentCouplings(this.lastClickedGlyph, CancellationToken.None);
                            ShowBaseTypes(this.lastClickedGlyph, CancellationToken.None);
                            ShowDerivedTypes(this.lastClickedGlyph, CancellationToken.None);
                            this.m_viewport3D.InvalidateVisual();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Shows the disharmony dialog modally, then reloads the current model whatever the dialog
        /// returned.
        /// </summary>
        private void ShowDisharmoniesDialog()
        {
            if (currentModel != null)
            {
                DisharmonyConfigWindow configDialog = new DisharmonyConfigWindow();

                configDialog.Owner = System.Windows.Application.Current.MainWindow;
                configDialog.ShowDialog();

               LoadCodeModelElement(currentModel);
            }
        }


        /// <summary>
        /// The type's full name, so every instance of this control reports the same id.
        /// </summary>
        public string ContentId { get { return this.GetType().FullName; } }
        /// <summary>
        /// Combines the value returned by GetDisplayNameAttributeValue for this type with the
        /// element name. For an element named Core, the result is that value followed by " (Core)".
        /// </summary>
        public string Title

        {
            get
            {

                if (!String.IsNullOrEmpty(currentElementName))
                {
                    return String.Format("{0} ({1})", GetType().GetDisplayNameAttributeValue(), currentElementName);
                }
                else
                    return this.GetType().GetDisplayNameAttributeValue();
            }
        }

        /// <summary>
        /// The loaded element's fully qualified name when it exposes one, otherwise null.
        /// </summary>
        public string TitleToolTip
        {
            get
            {
                IFullQualifiedNameCodeModelElement fullQualifiedNameCodeModelElement = currentModel as IFullQualifiedNameCodeModelElement;
                if (fullQualifiedNameCodeModelElement != null)
                {
                    return fullQualifiedNameCodeModelElement.FullQualifiedName;
                }
                else
                    return null;
            }
        }

        public string IconUri
        {
            get { return "/TelreLix.UI.Common;component/Images/SharpCity_icon16.png"; }
        }

        /// <summary>
        /// The control supplies no header controls to its pane.
        /// </summary>
        public object ToolPaneHeaderControls
        {
            get { return null; }
        }
   
        public bool FollowEvents { get; set; }

        /// <summary>
        /// Opens the same dialog that Ctrl+click on the viewport opens.
        /// </summary>
        private void Config_Click(object sender, RoutedEventArgs e)
        {
            LOGGER.Debug("ConfigCLick called");
            this.ShowVisualizationConfigurationDialog();
        }

        private void Disharmony_Click(object sender, RoutedEventArgs e)
        {
            this.ShowDisharmoniesDialog();
        }

        #region ModelChanged-Handlers
        /// <summary>
        /// Recolors the existing efferent lines in place without rebuilding them. Every line in the
        /// list gets the new color, whatever color it was drawn with.
        /// </summary>
        private void ChangeEfferentCouplingColor(Color color)
        {
            if (efferentCouplingGlyphs != null && efferentCouplingGlyphs.Count > 0)
            {
                foreach (AbstractLineGlyph lineGlyph in efferentCouplingGlyphs)
                {
                    lineGlyph.SetLineColor(color);
                }
            }
            m_viewport3D.InvalidateVisual();
        }

        /// <summary>
        /// Same as ChangeEfferentCouplingColor, applied to the afferent lines.
        /// </summary>
        private void ChangeAfferentCouplingColor(Color color)
        {
            if (afferentCouplingGlyphs != null && afferentCouplingGlyphs.Count > 0)
            {
                foreach (AbstractLineGlyph lineGlyph in afferentCouplingGlyphs)
                {

                    lineGlyph.SetLineColor(color);


                }
            }
            m_viewport3D.InvalidateVisual();
        }

        /// <summary>
        /// Same in-place recoloring, applied to the base-type lines.
        /// </summary>
        private void ChangeBaseTypeColor(Color color)
        {
            if (baseTypeGlyphs != null && baseTypeGlyphs.Count > 0)
            {
                foreach (AbstractLineGlyph lineGlyph in baseTypeGlyphs)
                {
                    lineGlyph.SetLineColor(color);
                }
            }
            m_viewport3D.InvalidateVisual();
        }
        /// <summary>
        /// Same in-place recoloring, applied to the derived-type lines.
        /// </summary>
        private void ChangeDerivedTypeColor(Color color)
        {
            if (derivedTypeGlyphs != null && derivedTypeGlyphs.Count > 0)
            {
                foreach (AbstractLineGlyph lineGlyph in derivedTypeGlyphs)
                {
                    lineGlyph.SetLineColor(color);
                }
            }
            m_viewport3D.InvalidateVisual();
        }



        /// <summary>
        /// Removes each afferent line's model from the viewport and from the mapper, then empties
        /// the list. It must run on the UI thread. On an empty list only the logging happens.
        /// </summary>
        private void RemoveAfferentCouplings()
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("RemoveAfferentCouplings started at: (" + afferentCouplingGlyphs.Count+")" + now.ToString());

            foreach (AbstractLineGlyph lineGlyph in afferentCouplingGlyphs)
            {
                m_viewport3D.Children.Remove(lineGlyph.Model);


                modelToGlyphMapper.RemoveMapping(lineGlyph);


            }
            // Clearing after the loop keeps the collection unchanged while it is being enumerated.
            afferentCouplingGlyphs.Clear();
            DateTime end = DateTime.Now;
            LOGGER.Info("RemoveAfferentCouplings finished at: " + end.ToString() + " Duration : " + (end - now).ToString()); 
        }

        /// <summary>
        /// Same removal as RemoveAfferentCouplings, applied to the efferent lines.
        /// </summary>
        private void RemoveEfferentCouplings()
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("RemoveEfferentCouplings started at: (" + efferentCouplingGlyphs.Count + ")" + now.ToString());
            foreach (AbstractLineGlyph lineGlyph in efferentCouplingGlyphs)
            {
                m_viewport3D.Children.Remove(lineGlyph.Model);
                modelToGlyphMapper.RemoveMapping(lineGlyph);


            }
            efferentCouplingGlyphs.Clear();
            DateTime end = DateTime.Now;
            LOGGER.Info("RemoveEfferentCouplings finished at: " + end.ToString() + " Duration : " + (end - now).ToString());
        }

        /// <summary>
        /// Same removal, applied to the base-type lines, including interface lines.
        /// </summary>
        private void RemoveBaseTypes()
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("RemovebaseTypes started at: (" + baseTypeGlyphs.Count + ")" +now.ToString());
            foreach (AbstractLineGlyph lineGlyph in baseTypeGlyphs)
            {
                m_viewport3D.Children.Remove(lineGlyph.Model);
               
                
                modelToGlyphMapper.RemoveMapping(lineGlyph);


            }
            baseTypeGlyphs.Clear();
            DateTime end = DateTime.Now;
            LOGGER.Info("RemovebaseTypes finished at: " + end.ToString() + " Duration : " + (end - now).ToString());
        }

        /// <summary>
        /// Same removal, applied to derived-type and implementing-type lines.
        /// </summary>
        private void RemoveDerivedTypes()
        {
            DateTime now = DateTime.Now;
            LOGGER.Info("RemoveDerivedTypes started at: (" + derivedTypeGlyphs.Count + ")" + now.ToString());
            foreach (AbstractLineGlyph lineGlyph in derivedTypeGlyphs)
            {
                m_viewport3D.Children.Remove(lineGlyph.Model);
                
                modelToGlyphMapper.RemoveMapping(lineGlyph);


            }
            derivedTypeGlyphs.Clear();
            DateTime end = DateTime.Now;
            LOGGER.Info("RemoveDerivedTypes finished at: " + end.ToString() + " Duration : " + (end - now).ToString());
        }

        /// <summary>
        /// Builds a line from a given source point to the top of the target cube, shifted by
        /// -lineOffset. It adds the line to the viewport and the mapper. The caller must put it in
        /// the right kind list and must be on the UI thread, as every caller is through
        /// Dispatcher.Invoke.
        /// </summary>
        private AbstractLineGlyph DrawLineGlyph(AbstractCubeGlyph source, Point3D sourcePoint, AbstractCubeGlyph target, Color color, double lineThickness)
        {
            Point3D targetPoint = new Point3D(target.Cube.X + (target.Cube.SizeX / 2) - lineOffset, target.Cube.Y + (target.Cube.SizeY / 2) - lineOffset, target.Cube.Z + target.Cube.SizeZ);

            DependencyLineGlyph lineGlyph = new DependencyLineGlyph(cityCubeBuilder.MaxHeight + 50, sourcePoint, source.Node.VisualModelElement.CodeModelElement, targetPoint, target.Node.VisualModelElement.CodeModelElement, color, lineThickness);

            m_viewport3D.Children.Add(lineGlyph.Model);
            modelToGlyphMapper.AddMapping(lineGlyph);

            return lineGlyph;
        }

       
        #endregion ModelChanged-Handlers

        /// <summary>
        /// Resets the scene before a rebuild. Tasks are asked to cancel but not awaited. Every
        /// mapped model, cubes and lines alike, is taken out of the viewport, and both maps are
        /// emptied. lastClickedGlyph is left in place for CalculateCity to use.
        /// </summary>
        private void CleanUp()
        {
            CancelCurrentTask();
            foreach (ModelVisual3D model in modelToGlyphMapper.AllGlyphs)
            {
                m_viewport3D.Children.Remove(model);
            }

            lastMovedOverGlyph = null;
            modelToGlyphMapper.ClearMapping();
            artifactToGlyphsMapping.Clear();

            // this should not be necessary as they are removed automatically with the child
            RemoveAfferentCouplings();
            // Empties the line lists, so no line from the old scene stays referenced once the new
            // city is built.
            RemoveEfferentCouplings();
            RemoveBaseTypes();
            RemoveDerivedTypes();
        }

        /// <summary>
        /// Sets the default configuration that allows visualizing couplings, type area and type height.
        /// </summary>
        private void SetDefaultConfiguration()
        {
            // Creates the default configuration and then switches on all three capability flags,
            // whatever the default values are.
            config = VisualModelConfiguration.CreateDefaultConfiguration();
        
            config.CanVisualizeCouplings = true;
            config.CanVisualizeTypeArea = true;
            config.CanVisualizeTypeHeight = true;
        }
    }
}
