using log4net;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.UI.Common.VisualModel.Model;
using TelreLix.UI.Control.MetricTreemap3D.Glyphs;
using TelreLix.UI.Control.MetricTreemap3D.Visitor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;

namespace TelreLix.UI.Control.MetricTreemap3D
{
    /// <summary>
    /// Builds the treemap glyphs
    /// </summary>
    public class CityBuilder : ITooSmallCallback
    {
        /// <summary>
        /// Service to use logging
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(CityBuilder));

        /// <summary>
        /// Mapping from 3D glyph to the abstract glyphs
        /// </summary>
        private ModelVisual3dToAbstractGlyphMapper modelToGlyphMapper;

        /// <summary>
        /// Mapping from code model to 3D glyph
        /// Key : Code model element
        /// Value : 3D glyph
        /// </summary>
        private IDictionary<ICodeModelElement, AbstractGlyph> artifactToGlyphsMapping;

        /// <summary>
        /// The producer
        /// </summary>
        private SquarifiedTreemapProducer producer = new SquarifiedTreemapProducer();

        /// <summary>
        /// The visitor that calculates values
        /// </summary>
        private TreeMap3DMetricsVisitor modelVisitor;

        /// <summary>
        /// The maximum height of the glyphs
        /// </summary>
        public double MaxHeight { get; private set; }

        /// <summary>
        /// The configuration
        /// </summary>
        private VisualModelConfiguration config;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelToGlyphMapper">Mapping from 3D glyph to the abstract glyphs</param>
        /// <param name="artifactToGlyphsMapping">Mapping from code model to 3D glyph
        /// Key : Code model element
        /// Value : 3D glyph
        /// </param>
        /// <param name="config">The configuration</param>
        /// <param name="selectedMetricAbbreviation">Abbreviation of the metric</param>
        public CityBuilder(ModelVisual3dToAbstractGlyphMapper modelToGlyphMapper,
            IDictionary<ICodeModelElement, AbstractGlyph> artifactToGlyphsMapping,
            VisualModelConfiguration config, String selectedMetricAbbreviation)
        {
            this.modelToGlyphMapper = modelToGlyphMapper;
            this.artifactToGlyphsMapping = artifactToGlyphsMapping;
            this.config = config;
            // One visitor per builder, bound to the metric chosen at construction.
            this.modelVisitor = new TreeMap3DMetricsVisitor(selectedMetricAbbreviation, config);
        }

        /// <summary>
        /// Calculates the city
        /// </summary>
        /// <param name="model">The Root object for the treemap that shall be created</param>
        /// <returns>The 3D glyphs</returns>
        public IList<AbstractCubeGlyph> CalculateCity(ICodeModelElement model)
        {
            DateTime start = DateTime.Now;
            LOGGER.Info("CalculateCity started at: " + start.ToString());

            IList<AbstractCubeGlyph> cubeGlyphs = new List<AbstractCubeGlyph>();

            // A null model skips everything and returns an empty list.
            if (model != null)
            {
                IVisualElement visualModelRoot = null;

                // Seeded with opposite extremes so visited values replace them. The reset on each
                // call keeps an earlier city from widening the ranges.
                this.modelVisitor.ClassMetricHighValue = -9999999f;
                this.modelVisitor.ClassMetricLowValue = 9999999f;

                this.modelVisitor.InterfaceMetricHighValue = -9999999f;
                this.modelVisitor.InterfaceMetricLowValue = 9999999f;

                this.modelVisitor.StructMetricHighValue = -9999999f;
                this.modelVisitor.StructMetricLowValue = 9999999f;

                this.modelVisitor.EnumMetricHighValue = -9999999f;
                this.modelVisitor.EnumMetricLowValue = 9999999f;

                this.modelVisitor.DelegateMetricHighValue = -9999999f;
                this.modelVisitor.DelegateMetricLowValue = 9999999f;

                this.modelVisitor.Configuration = config;

                //for determining the metric ranges, visit all the elements
                this.modelVisitor.VisitElement(model);

                if (model is ICodeModel)
                {
                    visualModelRoot = new CodeModelWrapper(model as ICodeModel, config);
                    // The float? cast makes Max return null on an empty TypeGroup, so MaxHeight
                    // becomes 0 instead of throwing.
                    MaxHeight = (model as ICodeModel).TypeGroup.Max((t) => (float?)t.GetFloatMetricValue(config.TypeHeightMetricName)) ?? 0;

                }
                else if (model is INamespaceDefinition)
                {
                    INamespaceDefinition nSpace = (model as INamespaceDefinition);
                    NamespaceDefinition ns = new NamespaceDefinition();
                    ns.AddNameSpaceDefinition(nSpace);
                    visualModelRoot = new NamespaceDefinitionWrapper(ns, config);
                    // The maximum is taken over all types of the namespace's owner, not only this
                    // namespace. visualModelRoot stays null for any other model type.
                    MaxHeight = model.Owner.TypeGroup.Max((t) => (float?)t.GetFloatMetricValue(config.TypeHeightMetricName)) ?? 0;
                }

                // A square of side 1000 from -500 to 500, centred on the origin.
                double rectangleWidth = 1000;
                double rectangleStartPoint = -500;

                double thicknessWidth = 5;

                IEnumerable<Tuple<Rect, TreeMapNode>> newMeasuredRectangles = null;

                RectangleTooSmall = true;

                int i = 0;

                // At most three passes. A retry doubles the square (2000, then 4000, still
                // centred) and widens the margin 5, 7, 9. The third pass's result is kept even if
                // still too small.
                while (RectangleTooSmall && i < 3)
                {
                    // The producer sets RectangleTooSmall through the ITooSmallCallback passed as
                    // this, so it is cleared before each pass.
                    RectangleTooSmall = false;

                    newMeasuredRectangles = this.producer.ComputeRectangles(visualModelRoot,
                        new Rect(new Point(rectangleStartPoint, rectangleStartPoint), new Size(rectangleWidth, rectangleWidth)),
                        new Thickness(thicknessWidth), this);

                    IEnumerable<Tuple<Rect, TreeMapNode>> reducedRectangles =
                        ReduceRectangleSize(newMeasuredRectangles, new Thickness(5));

                    cubeGlyphs = ComputeCubes(reducedRectangles);

                    ++i;

                    if (RectangleTooSmall)
                    {
                        if (i < 3)
                        {
                            //clear the mappings
                            this.modelToGlyphMapper.ClearMapping();
                            // ComputeCubes adds to both mappings, and IDictionary.Add throws on a
                            // repeated key, so a retry must start empty.
                            this.artifactToGlyphsMapping.Clear();

                            //increase size of everything
                            rectangleWidth = rectangleWidth * 2;
                            rectangleStartPoint = rectangleStartPoint * 2;
                            thicknessWidth += 2;
                        }

                    }
                }

            }

            DateTime end = DateTime.Now;
            LOGGER.Info("CalculateCity finished at: " + end.ToString() + " Duration : " + (end - start).ToString());

            return cubeGlyphs;
        }

        /// <summary>
        /// Reduces the rectangle size to avoid overlapping
        /// </summary>
        /// <param name="measuredRectangles">A list of Tuple of Rect and TreeMapNodes, where the rect will be 
        /// shrinked by the given thickness
        /// </param>
        /// <param name="thickness">The thickness to use to modify the rects</param>
        /// <returns>A new list of Tuple of Rect and TreeMapNodes, where the rect is shrinked by the thickness</returns>
        private IEnumerable<Tuple<Rect, TreeMapNode>> ReduceRectangleSize(IEnumerable<Tuple<Rect, TreeMapNode>> measuredRectangles,
            Thickness thickness)
        {
            //create a new map 
            IList<Tuple<Rect, TreeMapNode>> newMeasuredRectangles = new List<Tuple<Rect, TreeMapNode>>();

            //reduce all the rectangles
            foreach (Tuple<Rect, TreeMapNode> elem in measuredRectangles)
            {
                Rect r = elem.Item1;

                // Both sides are added to form the total margin. With Thickness(5) that is 10.
                double thicknessWidth = thickness.Left + thickness.Right;  //the same as thickness.Top + thickness.Bottom
                double rectangleWidthLength = r.Width;

                double newX;
                double newWidth;

                //If the rear is blocked by parent
                if (rectangleWidthLength <= thicknessWidth)
                {
                    // A rectangle no wider than the total margin becomes width/margin, at most 1,
                    // shifted left by half that. Example: width 6, margin 10 gives width 0.6 and X
                    // minus 0.3.
                    newWidth = rectangleWidthLength / thicknessWidth; //make it minimum
                    newX = r.X - (newWidth / 2);
                }
                else
                {
                    // Otherwise inset on both sides. Example: X 0, width 100 gives X 5, width 90.
                    newX = r.X + thickness.Left;
                    newWidth = rectangleWidthLength - thicknessWidth;
                }

                //If the rear is blocked by parent
                double thicknessHeight = thickness.Top + thickness.Bottom;  //the same as thickness.Left + thickness.Right
                double rectangleHeight = r.Height;

                double newY;
                double newHeight;

                // Same rule as the width. Example: height 4, margin 10 gives height 0.4 and Y
                // minus 0.2.
                if (rectangleHeight <= thicknessHeight)
                {
                    newHeight = rectangleHeight / thicknessHeight;  //make it minimum
                    newY = r.Y - (newHeight / 2);
                }
                else
                {
                    newY = r.Y + thickness.Top;
                    newHeight = r.Height - thicknessHeight;
                }

                Rect newR = new Rect(newX, newY, newWidth, newHeight);
                newMeasuredRectangles.Add(new Tuple<Rect, TreeMapNode>(newR, elem.Item2));
            }

            return newMeasuredRectangles;
        }

        /// <summary>
        /// Is a helper mehtod to create the proper AbstractCubeGlyph depending on the source type
        /// </summary>
        /// <param name="cube">The cube for the glyph</param>
        /// <param name="tooltip">The tooltip for the glyph</param>
        /// <param name="source">The source for the glyph</param>
        /// <returns>A glyph of the proper type</returns>
        private AbstractCubeGlyph CreateGlyph(Rect3D cube, String tooltip, TreeMapNode source)
        {
            AbstractCubeGlyph retValue = null;

            // Matches on concrete domain classes, not interfaces. Any other element, including a
            // null one, throws.
            if (source.VisualModelElement.CodeModelElement is TypeDefinition)
            {
                retValue = new TypeGlyph(cube, tooltip, source);
            }
            else if (source.VisualModelElement.CodeModelElement is NamespaceDefinition)
            {
                retValue = new NamespaceGlyph(cube, tooltip, source);
            }
            else if (source.VisualModelElement.CodeModelElement is SystemDefinition)
            {
                retValue = new SystemGlyph(cube, tooltip, source);
            }
            else if (source.VisualModelElement.CodeModelElement is CodeModel)
            {
                retValue = new CodeModelGlyph(cube, tooltip, source);
            }
            else
            {
                throw new ArgumentException("Unknown CodeModelElement " + source.VisualModelElement.CodeModelElement?.ToString());
            }

            return retValue;
        }

        /// <summary>
        /// Creates the 3d glyphs
        /// </summary>
        /// <param name="measuredRectangles">A list of Tuple of Rect and TreeMapNodes</param>
        /// <returns>A list of 3D glyphs</returns>
        private IList<AbstractCubeGlyph> ComputeCubes(IEnumerable<Tuple<Rect, TreeMapNode>> measuredRectangles)
        {
            IList<AbstractCubeGlyph> glyphs = new List<AbstractCubeGlyph>();

            foreach (Tuple<Rect, TreeMapNode> elem in measuredRectangles)
            {


                double top = elem.Item1.Top;
                double left = elem.Item1.Left;
                double height = elem.Item1.Height + elem.Item1.Top - top;
                double width = elem.Item1.Width + elem.Item1.Left - left;

                // Nesting level becomes the z base, so each level stands one unit above its
                // parent.
                double depth = 0 + elem.Item2.Level * 1;

                double metricHeightValue = Math.Max(elem.Item2.HeightValue, 1); // a least height, so that a type of metric 0 stands above its platform

                Rect3D cube = new Rect3D(new Point3D(left, top, depth), new Size3D(width, height, metricHeightValue));
                AbstractCubeGlyph cubeGlyph = CreateGlyph(cube, elem.Item2.Name, elem.Item2);
                glyphs.Add(cubeGlyph);

                //Creates a mapping for Model <-> Glyph 
                modelToGlyphMapper.AddMapping(cubeGlyph);
                // Throws if the same code model element yields two glyphs in one pass.
                artifactToGlyphsMapping.Add((cubeGlyph.Node.VisualModelElement.CodeModelElement), cubeGlyph);
            }

            return glyphs;
        }

        /// <summary>
        /// Traverses the visual model to create the boxes
        /// </summary>
        /// <param name="visualModel">The visual model that shall be traversed</param>
        private void TraverseVisualModel(IVisualElement visualModel)
        {

            foreach (IVisualElement element in visualModel.SubItems)
            {
                TraverseVisualModel(element);

            }
        }

        #region ITooSmallCallback implementation

        /// <summary>
        /// Flag that determines if the rectangle was too small
        /// </summary>
        public bool RectangleTooSmall { get; set; }

        #endregion
    }
}
