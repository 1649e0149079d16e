/*
 * Holds paired brushes for one kind of type. Setting a non-stub brush also derives its stub
 * counterpart as a clone with opacity 0.6, so each pair stays in step. Three static instances
 * preset fixed colors for classes, interfaces and structs, and the computed-low pair starts unset.
 */
using System.Windows.Media;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    class GlyphConfiguration
    {
        /// <summary>
        /// Each preset sets only NonStubFixedColor, which also fills StubFixedColor; the
        /// computed-low brushes stay null on these instances.
        /// </summary>
        private static GlyphConfiguration classGlyphConfiguration = new GlyphConfiguration() { NonStubFixedColor = DefaultGlyphConfig.SOLID_BLUE };
        private static GlyphConfiguration interfaceGlyphConfiguration = new GlyphConfiguration() { NonStubFixedColor = DefaultGlyphConfig.SOLID_DARK_ORANGE };
        private static GlyphConfiguration structGlyphConfiguration = new GlyphConfiguration() { NonStubFixedColor = DefaultGlyphConfig.SOLID_GREEN };

        public static GlyphConfiguration ClassGlyphConfiguration
        {
            get {
                return classGlyphConfiguration;
            }
        }

        public static GlyphConfiguration InterfaceGlyphConfiguration
        {
            get {
                return interfaceGlyphConfiguration;
            }
        }

        public static GlyphConfiguration StructGlyphConfiguration
        {
            get {
                return structGlyphConfiguration;
            }
        }

        private Brush nonStubFixedColor;

        public Brush NonStubFixedColor
        {
            get {
                return nonStubFixedColor;
            }
            set {
                nonStubFixedColor = value;
                // Cloning keeps the opacity change off the non-stub brush; assigning null here
                // throws on Clone.
                StubFixedColor = nonStubFixedColor.Clone();
                StubFixedColor.Opacity = 0.6;
            }
        }
        public Brush StubFixedColor
        {
            get;
            private set;
        }

        private Brush nonStubComputedLowColor;
        public Brush NonStubComputedLowColor
        {
            get {
                return nonStubComputedLowColor;
            }
            set {
                nonStubComputedLowColor = value;
                // Same derivation as the fixed pair: each set replaces the stub brush, so it never
                // lags behind the non-stub one.
                StubComputedLowColor = nonStubComputedLowColor.Clone();
                StubComputedLowColor.Opacity = 0.6;
            }
        }
        public Brush StubComputedLowColor
        {
            get;
            private set;
        }
    }
}
