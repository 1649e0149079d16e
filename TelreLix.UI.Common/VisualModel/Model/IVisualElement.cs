namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using TelreLix.Domain.Model;

    /// <summary>A code model element as the views draw it: colour, size and the elements it contains.</summary>
    public interface IVisualElement
    {
        INamedCodeModelElement CodeModelElement { get; }

        Brush ColorBrush { get; }

        string Description { get; }

        double WidthValue { get; }

        double HeightValue { get; }

        /// <summary>The area sum the visual model's visitors wrote (VISUAL_MODEL_AREA_METRIC_NAME).</summary>
        double AreaValue { get; }

        bool IsType { get; }

        IEnumerable<IVisualElement> SubItems { get; }
    }
}
