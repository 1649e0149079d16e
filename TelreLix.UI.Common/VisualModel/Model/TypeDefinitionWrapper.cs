/*
 * KindConfiguration picks the settings of the type's kind, and ColorBrush and Description both
 * read through it. Width and height use the type metrics only when the configuration enables them.
 * SubItems is always empty, so walks over the wrapper tree stop at types.
 */
namespace TelreLix.UI.Common.VisualModel.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using TelreLix.Domain.Model;

    /// <summary>A type: coloured by its kind's configuration, sized by the configured metrics; nested types are in its area, not its sub-items.</summary>
    public class TypeDefinitionWrapper : AbstractVisualElementWrapper
    {
        private readonly ITypeDefinition typeDefinition;

        public TypeDefinitionWrapper(ITypeDefinition typeDefinition, VisualModelConfiguration configuration)
            : base(typeDefinition, configuration)
        {
            this.typeDefinition = typeDefinition;
        }

        private TypeKindConfiguration KindConfiguration
        {
            get
            {
                // Interfaces, structs, enums and delegates get their own settings; classes and any
                // other TypeType value fall to the class settings.
                switch (typeDefinition.Type)
                {
                    case TypeType.Interface:
                        return Configuration.InterfaceConfiguration;
                    case TypeType.Struct:
                        return Configuration.StructConfiguration;
                    case TypeType.Enum:
                        return Configuration.EnumConfiguration;
                    case TypeType.Delegate:
                        return Configuration.DelegateConfiguration;
                    default:
                        return Configuration.ClassConfiguration;
                }
            }
        }

        /// <summary>The fixed colour, or the low..high colour at the selected metric's place between its minimum and maximum.</summary>
        public override Brush ColorBrush
        {
            get
            {
                TypeKindConfiguration kind = KindConfiguration;
                if (kind.UseFixedColor)
                {
                    return new SolidColorBrush(kind.FixedColor);
                }
                float value = typeDefinition.GetFloatMetricValue(kind.SelectedMetricName, 0f);
                float range = kind.MetricMaximum - kind.MetricMinimum;
                // For example, minimum 10, maximum 30 and value 15 give (15 - 10) / 20 = 0.25;
                // values outside the range clamp to 0 or 1. With a zero or negative range, as when
                // both bounds keep their default 0, place is 0 and the low colour is used.
                float place = range > 0 ? Math.Clamp((value - kind.MetricMinimum) / range, 0f, 1f) : 0f;
                Color low = kind.ComputedLowColor;
                Color high = kind.ComputedHighColor;
                // Each channel, alpha included, is mixed on its own: low red 100 and high red 200
                // at place 0.25 give 125.
                return new SolidColorBrush(Color.FromArgb(Mix(low.A, high.A, place), Mix(low.R, high.R, place), Mix(low.G, high.G, place), Mix(low.B, high.B, place)));
            }
        }

        private static byte Mix(byte low, byte high, float place)
        {
            // The bytes widen to int, so a high value below the low one gives a negative step: 200
            // to 100 at 0.5 gives 150. Math.Round rounds halves to even by default, so 0.5 becomes
            // 0 and 1.5 becomes 2; with place in 0..1 the result stays within 0..255.
            return (byte)Math.Round(low + (high - low) * place);
        }

        public override string Description
        {
            get
            {
                // Reports the kind's colour metric value even when that kind uses its fixed
                // colour.
                return string.Format("{0}: area {1}, height {2} ({3}), width {4} ({5}), colour {6} ({7})", typeDefinition.FullQualifiedName,
                    AreaValue, HeightValue, Configuration.TypeHeightMetricName, WidthValue, Configuration.TypeWidthMetricName,
                    typeDefinition.GetFloatMetricValue(KindConfiguration.SelectedMetricName, 0f), KindConfiguration.SelectedMetricName);
            }
        }

        /// <summary>The width metric, or 1 when the view does not draw width by a metric.</summary>
        public override double WidthValue
        {
            // The default configuration leaves CanVisualizeTypeWidth false, so widths stay 1 until
            // a view enables it.
            get { return Configuration.CanVisualizeTypeWidth ? typeDefinition.GetFloatMetricValue(Configuration.TypeWidthMetricName, 0f) : 1; }
        }

        /// <summary>The height metric, or 1 when the view does not draw height by a metric.</summary>
        public override double HeightValue
        {
            get { return Configuration.CanVisualizeTypeHeight ? typeDefinition.GetFloatMetricValue(Configuration.TypeHeightMetricName, 0f) : 1; }
        }

        public override bool IsType
        {
            get { return true; }
        }

        public override IEnumerable<IVisualElement> SubItems
        {
            get { return Enumerable.Empty<IVisualElement>(); }
        }
    }
}
