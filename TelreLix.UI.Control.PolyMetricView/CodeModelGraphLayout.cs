/*
 * Watches the size of a GraphSharp layout hosted in a Canvas that may sit inside a ZoomControl,
 * and keeps that canvas and the zoom in step. While the left button is pressed over a vertex, each
 * resize shifts the layout's own Canvas.Left/Top by how much it shrank, as long as the dragged
 * vertex lies near the new right or bottom edge. When the button is released, or on any resize
 * without a pressed button, the layout's offset is set back to zero and the parent canvas is
 * resized to fit. The zoom then either fills again or absorbs the removed offset in its
 * translation. Drag state lives in dragging and overElement, which TryInitializeDragging sets and
 * EndDragging clears.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using GraphSharp.Controls;
using System.Windows.Input;
using WPFExtensions.Controls;


namespace TelreLix.UI.Control.PolyMetricView
{
    public class CodeModelGraphLayout : GraphLayout<CodeModelVertex, CodeModelEdge, CodeModelGraph>
    {
        private Canvas parentCanvas;
        private VertexControl overElement;
        private Boolean dragging = false;

        public CodeModelGraphLayout()
        {
            this.Initialized += CodeModelGraphLayout_Initialized;
        }

        private void CodeModelGraphLayout_Initialized(object sender, EventArgs e)
        {
            // Read once at Initialized; ResetInSurroundingCanvas and TryZoomToFill dereference it,
            // so the layout has to be a direct child of a Canvas.
            parentCanvas = (this.VisualParent as Canvas);
            // Subscribed only after parentCanvas is captured, so no size change is handled before
            // the canvas is known.
            this.SizeChanged += this.HandleCodeModelGraphLayoutSizeChanged;
        }

        private void HandleCodeModelGraphLayoutSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A pressed left button during a resize is taken as a vertex drag in progress.
            if(Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.TryHandleInnerDragging(e);
            }
            else
            {
                this.ResetInSurroundingCanvas();
                this.TryZoomToFill();
            }
        }

        private void TryHandleInnerDragging(SizeChangedEventArgs e)
        {
            // The first resize of a drag records the vertex under the mouse; if there is none,
            // EndDragging clears the state and the method returns without moving anything.
            if(!dragging)
                this.TryInitializeDragging();
            if (overElement == null)
                this.EndDragging();

            if (!dragging)
                return;

            // Right edge of the dragged vertex measured from the leftmost child edge, which is
            // zero or negative; e.g. X 120, width 40, lowest -30 gives 190.
            Double draggedElementRight = GraphCanvas.GetX(overElement) + overElement.ActualWidth - this.GetLowestChildX();
            if ((overElement != null) && (draggedElementRight < e.NewSize.Width + 10))
            {
                // Shifts by how much the width shrank; e.g. 500 to 480 moves Left right by 20, and
                // a growth moves it left.
                Double widthDif = e.PreviousSize.Width - e.NewSize.Width;
                Double offsetLeft = Canvas.GetLeft(this);
                Canvas.SetLeft(this, offsetLeft + widthDif);
            }

            Double draggedElementBottom = GraphCanvas.GetY(overElement) + overElement.ActualHeight - this.GetLowestChildY();
            // Diagnostic output only; it does not affect the layout.
            Debug.WriteLine("VisualOffset {0}", this.VisualOffset);
            Debug.WriteLine("GetY {0}, ActualHeight {1}, GetLowestChildY {2}", GraphCanvas.GetY(overElement), overElement.ActualHeight, this.GetLowestChildY());
            Debug.WriteLine("draggedElementBottom {0}, e.NewSize.Height {1}", draggedElementBottom, e.NewSize.Height);
            if ((overElement != null) && (draggedElementBottom < e.NewSize.Height + 10))
            {
                Double differenceHeight = e.PreviousSize.Height - e.NewSize.Height;
                Double offsetTop = Canvas.GetTop(this);
                Canvas.SetTop(this, offsetTop + differenceHeight);
            }
        }

        private void TryInitializeDragging()
        {
            overElement = Mouse.DirectlyOver as VertexControl;
            if (overElement != null)
            {
                dragging = true;
                // EndDragging removes this handler again, so a vertex never holds more than one
                // subscription from a single drag.
                overElement.PreviewMouseUp += this.HandleOverElementPreviewMouseUp;
            }
        }

        private void EndDragging()
        {
            dragging = false;
            VertexControl savedOverElement = overElement;
            if (savedOverElement != null)
                savedOverElement.PreviewMouseUp -= this.HandleOverElementPreviewMouseUp;
            overElement = null;
        }

        private Double GetLowestChildX()
        {
            // Starting at 0 means only negative left edges count; NaN positions from unmeasured
            // vertices are skipped. GraphCanvas X is treated as the centre, hence half the width
            // is subtracted.
            Double lowestChildX = 0;
            foreach (var childElement in this.Children)
            {
                if (childElement is VertexControl)
                {
                    VertexControl vertexControlChild = childElement as VertexControl;
                    Double vertexControlChildLeft = GraphCanvas.GetX(vertexControlChild) - vertexControlChild.ActualWidth / 2;
                    if (vertexControlChildLeft < lowestChildX && !Double.IsNaN(vertexControlChildLeft))
                        lowestChildX = vertexControlChildLeft;
                }
            }
            return lowestChildX;
        }

        private Double GetLowestChildY()
        {
            // Same rule vertically: result is the most negative top edge, or 0 if none lies above
            // zero.
            Double lowestChildY = 0;
            foreach (var childElement in this.Children)
            {
                if (childElement is VertexControl)
                {
                    VertexControl vertexControlChild = childElement as VertexControl;
                    Double vertexControlChildTop = GraphCanvas.GetY(vertexControlChild) - vertexControlChild.ActualHeight / 2;
                    if (vertexControlChildTop < lowestChildY && !Double.IsNaN(vertexControlChildTop))
                        lowestChildY = vertexControlChildTop;
                }
            }
            return lowestChildY;
        }

        private void HandleOverElementPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (overElement != null)
            {
                // Order matters: state is cleared first, then the accumulated drag offset is
                // folded into the zoom.
                this.EndDragging();
                this.ResetInSurroundingCanvas();
            }
        }

        private void ResetInSurroundingCanvas()
        {
            Double offsetLeft = Canvas.GetLeft(this);
            Double offsetTop = Canvas.GetTop(this);
            // Canvas.Left/Top are NaN when never set, which counts as no offset.
            if (Double.IsNaN(offsetLeft))
                offsetLeft = 0;
            if (Double.IsNaN(offsetTop))
                offsetTop = 0;
            Canvas.SetLeft(this, 0);
            Canvas.SetTop(this, 0);
            // Canvas is resized to the layout's measured size so the ZoomControl sees the real
            // content extent.
            parentCanvas.Height = this.DesiredSize.Height;
            parentCanvas.Width = this.DesiredSize.Width;
            ZoomControl parentZoomControl = parentCanvas.Parent as ZoomControl;
            if (parentZoomControl != null)
            {
                if (parentZoomControl.Mode.Equals(ZoomControlModes.Fill))
                {
                    parentZoomControl.ZoomToFill();
                }
                else
                {
                    // The removed offset moves into the zoom translation scaled by Zoom; e.g.
                    // offset 20 at Zoom 1.5 adds 30 to TranslateX.
                    parentZoomControl.TranslateX += offsetLeft*parentZoomControl.Zoom;
                    parentZoomControl.TranslateY += offsetTop * parentZoomControl.Zoom;
                }
            }
         }

        private void TryZoomToFill()
        {
            // Does nothing if the canvas is not inside a ZoomControl.
            ZoomControl parentZoomControl = parentCanvas.Parent as ZoomControl;
            if (parentZoomControl != null)
                parentZoomControl.ZoomToFill();
        }
    }
}
