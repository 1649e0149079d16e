// Stand-in for GraphSharp.Controls (Graph#'s WPF controls; served by no registry): only the members TelreLix calls.
// VertexControl shows its Vertex through a ContentPresenter, so a DataTemplate for the vertex type applies.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GraphSharp.Controls
{
    public class VertexControl : Control
    {
        public static readonly DependencyProperty VertexProperty = DependencyProperty.Register(
            "Vertex", typeof(object), typeof(VertexControl), new PropertyMetadata(null));

        private static readonly ControlTemplate PresenterTemplate = CreateTemplate();

        public VertexControl()
        {
            Template = PresenterTemplate;
        }

        public object Vertex
        {
            get { return GetValue(VertexProperty); }
            set { SetValue(VertexProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("Vertex") { RelativeSource = RelativeSource.TemplatedParent });
            var template = new ControlTemplate(typeof(VertexControl)) { VisualTree = presenter };
            template.Seal();
            return template;
        }
    }
}
