namespace TelreLix.UI.Control.MetricTreemap3D
{
    using TelreLix.UI.Common.VisualModel.Model;

    /// <summary>
    /// An element of the visual model placed in the treemap at a nesting level.
    /// </summary>
    public class TreeMapNode
    {
        public TreeMapNode(IVisualElement visualModelElement, int level)
        {
            VisualModelElement = visualModelElement;
            Level = level;
        }

        public IVisualElement VisualModelElement { get; private set; }

        public int Level { get; private set; }

        /// <summary>
        /// HeightValue and Name read through VisualModelElement on every access, so they follow its
        /// current values and throw NullReferenceException when it is null.
        /// </summary>
        public double HeightValue
        {
            get { return VisualModelElement.HeightValue; }
        }

        public string Name
        {
            get { return VisualModelElement.CodeModelElement.Name; }
        }
    }
}
