/*
 * The wrappers read it for every colour and size, and VisualModelConfigurationUtil compares two of
 * them to decide what changed. CreateDefaultConfiguration gives a starting set, and GetDeepCopy
 * gives a copy that can change without touching the original.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using TelreLix.Domain.RelationshipViolation;

    /// <summary>Which metrics give a type's area, height, width and colour, and how the dependency lines are drawn.</summary>
    public class VisualModelConfiguration
    {
        /// <summary>
        /// TypeDefinitionWrapper looks up each kind's settings here; the class settings also stand
        /// for any type kind not listed.
        /// </summary>
        public TypeKindConfiguration ClassConfiguration { get; set; }
        public TypeKindConfiguration InterfaceConfiguration { get; set; }
        public TypeKindConfiguration StructConfiguration { get; set; }
        public TypeKindConfiguration EnumConfiguration { get; set; }
        public TypeKindConfiguration DelegateConfiguration { get; set; }

        /// <summary>
        /// The default configuration leaves all four flags false.
        /// </summary>
        public bool CanVisualizeTypeArea { get; set; }
        public bool CanVisualizeTypeHeight { get; set; }
        public bool CanVisualizeTypeWidth { get; set; }
        public bool CanVisualizeCouplings { get; set; }

        public string TypeAreaMetricName { get; set; }
        public string TypeHeightMetricName { get; set; }
        public string TypeWidthMetricName { get; set; }

        public bool ShowBaseTypes { get; set; }
        public bool ShowDerivedTypes { get; set; }
        public bool ShowEfferentCouplings { get; set; }
        public bool ShowAfferentCouplings { get; set; }
        public bool ShowViolations { get; set; }

        public Color AfferentCouplingColor { get; set; }
        public Color EfferentCouplingColor { get; set; }
        public Color BaseTypeColor { get; set; }
        public Color DerivedTypeColor { get; set; }
        public Color ViolationColor { get; set; }
        public double LineThickness { get; set; }

        public List<ViolationRule> ViolationRules { get; set; }

        /// <summary>Classes and structs coloured by WMC, the other kinds by a fixed colour; area NOS, height and width NOM.</summary>
        public static VisualModelConfiguration CreateDefaultConfiguration()
        {
            // Every CanVisualize flag, ShowBaseTypes, ShowDerivedTypes and ShowViolations keep
            // their false default, so type widths and heights start at 1 and the NOM names take
            // effect only once a flag is set.
            return new VisualModelConfiguration
            {
                ClassConfiguration = CreateKindConfiguration(Colors.SteelBlue, false),
                InterfaceConfiguration = CreateKindConfiguration(Colors.MediumSeaGreen, true),
                StructConfiguration = CreateKindConfiguration(Colors.Goldenrod, false),
                EnumConfiguration = CreateKindConfiguration(Colors.Plum, true),
                DelegateConfiguration = CreateKindConfiguration(Colors.IndianRed, true),
                TypeAreaMetricName = "NOS",
                TypeHeightMetricName = "NOM",
                TypeWidthMetricName = "NOM",
                ShowEfferentCouplings = true,
                ShowAfferentCouplings = true,
                AfferentCouplingColor = Colors.DodgerBlue,
                EfferentCouplingColor = Colors.Orange,
                BaseTypeColor = Colors.ForestGreen,
                DerivedTypeColor = Colors.MediumPurple,
                ViolationColor = Colors.Red,
                LineThickness = 2,
                ViolationRules = new List<ViolationRule>()
            };
        }

        private static TypeKindConfiguration CreateKindConfiguration(Color fixedColor, bool useFixedColor)
        {
            // Every kind shares the same low and high colours and WMC; MetricMinimum and
            // MetricMaximum stay 0, so computed colours give the low colour until a range is set.
            return new TypeKindConfiguration
            {
                FixedColor = fixedColor,
                ComputedLowColor = Colors.LightSkyBlue,
                ComputedHighColor = Colors.DarkRed,
                SelectedMetricName = "WMC",
                UseFixedColor = useFixedColor
            };
        }

        public VisualModelConfiguration GetDeepCopy()
        {
            // MemberwiseClone copies the flags, names, colours and LineThickness by value; the
            // five kind objects and the rule list would still be shared, so the lines below
            // replace them.
            VisualModelConfiguration copy = (VisualModelConfiguration)MemberwiseClone();
            // All five kind configurations and ViolationRules must be non-null, or the copy
            // throws.
            copy.ClassConfiguration = ClassConfiguration.GetDeepCopy();
            copy.InterfaceConfiguration = InterfaceConfiguration.GetDeepCopy();
            copy.StructConfiguration = StructConfiguration.GetDeepCopy();
            copy.EnumConfiguration = EnumConfiguration.GetDeepCopy();
            copy.DelegateConfiguration = DelegateConfiguration.GetDeepCopy();
            // Each rule is rebuilt from its FromNamespace, ToNamespace and Kind, so editing a
            // copy's rules leaves the original's rules unchanged.
            copy.ViolationRules = ViolationRules.Select(r => new ViolationRule { FromNamespace = r.FromNamespace, ToNamespace = r.ToNamespace, Kind = r.Kind }).ToList();
            return copy;
        }
    }
}
