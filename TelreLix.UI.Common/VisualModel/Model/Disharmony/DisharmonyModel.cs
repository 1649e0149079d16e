namespace TelreLix.UI.Common.VisualModel.Model.Disharmony
{
    using System.Windows.Media;

    /// <summary>Whether the types with one disharmony are coloured, and in which colour.</summary>
    public class DisharmonyModel
    {
        public bool Visible { get; set; }

        public Color Color { get; set; }
    }
}
