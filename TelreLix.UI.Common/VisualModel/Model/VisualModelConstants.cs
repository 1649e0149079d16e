namespace TelreLix.UI.Common.VisualModel.Model
{
    /// <summary>Names of the metrics the visual model's visitors write into the code model.</summary>
    public static class VisualModelConstants
    {
        /// <summary>A type's area metric plus its nested types' areas; summed up over namespaces, systems and the model.</summary>
        public const string VISUAL_MODEL_AREA_METRIC_NAME = "VisualModelArea";

        public const string VISUAL_MODEL_HEIGHT_METRIC_NAME = "VisualModelHeight";
    }
}
