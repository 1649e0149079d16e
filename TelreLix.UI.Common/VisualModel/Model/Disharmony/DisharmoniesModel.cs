/*
 * Holds one process-wide instance, made by the static initializer and reached through
 * GetDisharmoniesModel. Its two DisharmonyModel objects are mutable, so a change made through one
 * view is seen by all.
 */
namespace TelreLix.UI.Common.VisualModel.Model.Disharmony
{
    using System.Windows.Media;

    /// <summary>The disharmonies the views colour types by, shared by all views.</summary>
    public class DisharmoniesModel
    {
        private static readonly DisharmoniesModel INSTANCE = new DisharmoniesModel();

        private DisharmoniesModel()
        {
            // Both disharmonies start visible, brain methods in red and data classes in gold.
            BrainMethodDisharmony = new DisharmonyModel { Visible = true, Color = Colors.Red };
            DataClassDisharmony = new DisharmonyModel { Visible = true, Color = Colors.Gold };
        }

        public static DisharmoniesModel GetDisharmoniesModel()
        {
            return INSTANCE;
        }

        public DisharmonyModel BrainMethodDisharmony { get; private set; }

        public DisharmonyModel DataClassDisharmony { get; private set; }
    }
}
