// Stand-in for WPFExtensions' ZoomControl (served by no registry): only the members TelreLix calls.
// Zoom and TranslateX/TranslateY scale and move the content; the wheel zooms at the mouse, a left drag pans.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFExtensions.Controls
{
    public enum ZoomControlModes
    {
        Fill,
        Original,
        Custom
    }

    public class ZoomControl : ContentControl
    {
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            "Zoom", typeof(double), typeof(ZoomControl), new PropertyMetadata(1.0, OnTransformChanged));

        public static readonly DependencyProperty TranslateXProperty = DependencyProperty.Register(
            "TranslateX", typeof(double), typeof(ZoomControl), new PropertyMetadata(0.0, OnTransformChanged));

        public static readonly DependencyProperty TranslateYProperty = DependencyProperty.Register(
            "TranslateY", typeof(double), typeof(ZoomControl), new PropertyMetadata(0.0, OnTransformChanged));

        /// <summary>
        /// Mode has no change callback in this stub: setting it only records the mode. Fill is
        /// applied on the next size change or ZoomToFill call, and Original is never applied.
        /// WPFExtensions' ZoomControl instead zooms to fill or to original size as soon as Mode
        /// changes.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
            "Mode", typeof(ZoomControlModes), typeof(ZoomControl), new PropertyMetadata(ZoomControlModes.Fill));

        private readonly ScaleTransform scale = new ScaleTransform();
        private readonly TranslateTransform translate = new TranslateTransform();
        private Point panStart;
        private Vector translateAtPanStart;

        public ZoomControl()
        {
            Background = Brushes.Transparent;
            ClipToBounds = true;
            SizeChanged += (sender, e) => { if (Mode == ZoomControlModes.Fill) ZoomToFill(); };
        }

        public double Zoom
        {
            get { return (double)GetValue(ZoomProperty); }
            set { SetValue(ZoomProperty, value); }
        }

        public double TranslateX
        {
            get { return (double)GetValue(TranslateXProperty); }
            set { SetValue(TranslateXProperty, value); }
        }

        public double TranslateY
        {
            get { return (double)GetValue(TranslateYProperty); }
            set { SetValue(TranslateYProperty, value); }
        }

        public ZoomControlModes Mode
        {
            get { return (ZoomControlModes)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>Scales the content to fit the control and centres it.</summary>
        public void ZoomToFill()
        {
            var content = Content as FrameworkElement;
            if (content == null)
                return;
            double width = double.IsNaN(content.Width) ? content.ActualWidth : content.Width;
            double height = double.IsNaN(content.Height) ? content.ActualHeight : content.Height;
            if (width <= 0 || height <= 0 || ActualWidth <= 0 || ActualHeight <= 0)
                return;

            Mode = ZoomControlModes.Fill;
            Zoom = Math.Min(ActualWidth / width, ActualHeight / height);
            TranslateX = (ActualWidth - width * Zoom) / 2;
            TranslateY = (ActualHeight - height * Zoom) / 2;
        }

        // the content keeps its full size at the top left corner; the transform and the clip do the rest
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new Size();
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (VisualChildrenCount > 0)
            {
                var child = (UIElement)GetVisualChild(0);
                child.Arrange(new Rect(child.DesiredSize));
            }
            return arrangeBounds;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            var element = newContent as UIElement;
            if (element != null)
                element.RenderTransform = new TransformGroup { Children = { scale, translate } };
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            Point at = e.GetPosition(this);
            double factor = e.Delta > 0 ? 1.2 : 1 / 1.2;
            Mode = ZoomControlModes.Custom;
            TranslateX = at.X - (at.X - TranslateX) * factor;
            TranslateY = at.Y - (at.Y - TranslateY) * factor;
            Zoom *= factor;
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            panStart = e.GetPosition(this);
            translateAtPanStart = new Vector(TranslateX, TranslateY);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured)
                return;
            Vector moved = e.GetPosition(this) - panStart;
            Mode = ZoomControlModes.Custom;
            TranslateX = translateAtPanStart.X + moved.X;
            TranslateY = translateAtPanStart.Y + moved.Y;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
        }

        private static void OnTransformChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ZoomControl)d;
            control.scale.ScaleX = control.scale.ScaleY = control.Zoom;
            control.translate.X = control.TranslateX;
            control.translate.Y = control.TranslateY;
        }
    }
}
