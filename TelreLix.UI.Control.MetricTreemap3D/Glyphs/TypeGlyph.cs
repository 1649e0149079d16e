/*
 * Cube glyph for a type that can show the type's name on its faces. The base color comes from a
 * disharmony check when one applies, otherwise from the node's color brush. Non-stub types get a
 * Label with that color as background, wrapped in a VisualBrush; stubs get the plain color made
 * translucent. Selection uses green, also labeled while names are drawn.
 */
using HelixToolkit.Wpf;
using TelreLix.Domain.CodeModel.Utility;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.UI.Common.VisualModel.Model.Disharmony;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D.Glyphs
{
    public class TypeGlyph  : AbstractCubeGlyph
    {
        /// <summary>
        /// Never changed in this class, so every non-stub type and every selected type is labeled.
        /// </summary>
        private Boolean shallDrawTypeName = true;

        public TypeGlyph(Rect3D cube, string name, TreeMapNode source) : base(cube,name,source)
        {
        }

        public override Brush GlyphBrush
        {
            get
            {
                ITypeDefinition typedef = Node.VisualModelElement.CodeModelElement as ITypeDefinition;
                // A null disharmony result falls back to the node's brush; typedef must not be
                // null, because IsStub is read below.
                Brush solidBrush = GetDisharmonyBrush(typedef) ?? Node.VisualModelElement.ColorBrush;

                if (shallDrawTypeName && !typedef.IsStub)
                {
                    VisualBrush brush = new VisualBrush();

                    brush.Visual = new Label()
                    {
                        Content = typedef.Name,
                        Background = solidBrush,
                        Foreground = Brushes.White
                    };
                    return brush;
                }
                // Reached only for stubs or when names are off; a stub's brush drops to 0.6
                // opacity.
                if (typedef.IsStub)
                {
                    solidBrush.Opacity = this.STUB_OPACITY;
                }

                return solidBrush;
            }
        }

        public override Brush SelectedGlyphBrush
        {
            get {
                Brush result = DefaultGlyphConfig.SOLID_GREEN;
                // The label keeps green as its background, so a selected cube still shows its
                // name.
                if (shallDrawTypeName)
                {
                    ITypeDefinition typedef = Node.VisualModelElement.CodeModelElement as ITypeDefinition;

                    VisualBrush brush = new VisualBrush();

                    brush.Visual = new Label()
                    {
                        Content = typedef.Name,
                        Background = result,
                        Foreground = Brushes.White
                    };
                    result = brush;
                }
                return result;
            }
        }
        /// <summary>
        /// Multiple disharmonies come first and give black, then brain methods, then data class,
        /// each of the last two only if that disharmony is set visible; any other type gets null.
        /// </summary>
        private Brush GetDisharmonyBrush(ITypeDefinition typeDef)
        {
            Brush result = null;
            // Any exception from the checks is swallowed and leaves null, so the caller uses the
            // node's brush.
            try
            {
                bool hasBrainMethod = DisharmonyUtility.HasBrainMethods(typeDef);
                bool isDataClass = DisharmonyUtility.IsDataClass(typeDef);
                bool hasMultipleDisharmony = DisharmonyUtility.HasMultipleDisharmonies(typeDef);

                if (hasMultipleDisharmony)
                {
                    result = new SolidColorBrush(Colors.Black);
                }
                else if (hasBrainMethod && DisharmoniesModel.GetDisharmoniesModel().BrainMethodDisharmony.Visible)
                {
                    result = new SolidColorBrush(DisharmoniesModel.GetDisharmoniesModel().BrainMethodDisharmony.Color);
                }
                else if (isDataClass && DisharmoniesModel.GetDisharmoniesModel().DataClassDisharmony.Visible)
                {
                    result = new SolidColorBrush(DisharmoniesModel.GetDisharmoniesModel().DataClassDisharmony.Color);
                }
            }
            catch
            {
            }
            return result;
        }


    }
}
