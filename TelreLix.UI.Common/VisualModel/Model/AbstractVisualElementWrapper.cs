/*
 * Base of the wrappers that turn code model elements into visual elements: it keeps the element
 * and the shared configuration, gives containers a unit size and a grey colour, and reads the area
 * from the element's metrics. Subclasses supply SubItems and may override colour, size,
 * description and IsType.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using TelreLix.Domain.Model;

    /// <summary>What the wrappers share: the element, the configuration and the area sum the visitors wrote.</summary>
    public abstract class AbstractVisualElementWrapper : IVisualElement
    {
        protected AbstractVisualElementWrapper(INamedCodeModelElement codeModelElement, VisualModelConfiguration configuration)
        {
            CodeModelElement = codeModelElement;
            Configuration = configuration;
        }

        public INamedCodeModelElement CodeModelElement { get; private set; }

        protected VisualModelConfiguration Configuration { get; private set; }

        /// <summary>Containers are drawn grey; types override this.</summary>
        public virtual Brush ColorBrush
        {
            // A new brush is made on every read.
            get { return new SolidColorBrush(Colors.LightGray); }
        }

        public virtual string Description
        {
            // For example, a namespace "Core" whose area metric is 12 reads "Core (area 12)".
            get { return string.Format("{0} (area {1})", CodeModelElement.Name, AreaValue); }
        }

        public virtual double WidthValue
        {
            get { return 1; }
        }

        public virtual double HeightValue
        {
            get { return 1; }
        }

        public double AreaValue
        {
            // 0f is passed as the fallback for an element without this metric.
            get { return CodeModelElement.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, 0f); }
        }

        public virtual bool IsType
        {
            get { return false; }
        }

        public abstract IEnumerable<IVisualElement> SubItems { get; }
    }
}
