using TelreLix.Domain.CodeModel;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.UI.Common.VisualModel.Model;
using log4net;
using System;

namespace TelreLix.UI.Control.MetricTreemap
{
    /// <summary>
    /// Visitor to create metrics for visual model, especially for metrics area and metrics height.
    /// Will be used for visualizing as 2d map and 3d sky hights.
    /// </summary>
    public class PolyMetricViewMetricsVisitor : AbstractCodeModelVisitor
    {
        /// <summary>
        /// the logger.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(PolyMetricViewMetricsVisitor));

        /// <summary>
        /// Gets or sets the abbreviation for the type metric.
        /// </summary>
        public String TypeMetricAbbreviation { get; set; }

        /// <summary>
        /// Gets the shared visual model configuration
        /// </summary>
        public VisualModelConfiguration Configuration { get; private set; }


        /// <summary>
        /// Gets or sets the lowest value of the metric
        /// </summary>
        public float MetricLowValue { get; set; }

        /// <summary>
        /// Gets or sets the highest value of the metric
        /// </summary>
        public float MetricHighValue { get; set; }

        /// <summary>
        /// Gets or sets the name of the selected metric (width)
        /// </summary>
        public String MetricColorName { get; set; }




        /// <summary>
        /// Creates a new <code>PolyMetricViewMetricsVisitor</code> instance.
        /// </summary>
        public PolyMetricViewMetricsVisitor(string initialTypeMetricAbbreviation, VisualModelConfiguration config)
            : base()
        {
            //remember the config
            Configuration = config;

            //init default metric definitions
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();




            // Registered on every construction. The area metric is defined for the unknown, class,
            // namespace and system layers, and the height metric for all of them except system.
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.UNKNOWN, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.CLASS, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.NAMESPACE, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.SYSTEM, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "0");

            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_HEIGHT_METRIC_NAME, "treemapMetric", "", MetricLayer.UNKNOWN, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "1");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_HEIGHT_METRIC_NAME, "treemapMetric", "", MetricLayer.CLASS, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "1");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_HEIGHT_METRIC_NAME, "treemapMetric", "", MetricLayer.NAMESPACE, MetricType.UNKNOWN, MetricDimension.ABSOLUTE, "1");

            //init default metric selector for area and height
            TypeMetricAbbreviation = initialTypeMetricAbbreviation;


            //init with extreme values
            MetricHighValue = -999999;
            // High starts very low and Low very high, so the first class metric between -999999
            // and 999999 replaces both. If no class is visited, or UseFixedColor is set, the
            // configuration's minimum and maximum keep their previous values.
            MetricLowValue = 999999;

        }


        #region ICodemodelVisitor Overriden Members

        /// <summary>
        /// Dispatches only the container kinds. A type, a method or null is ignored, so nothing is
        /// computed for them here.
        /// </summary>
        public void VisitElement(ICodeModelElement codemodel)
        {
            if (codemodel != null)
            {
                if (codemodel is ICodeModel)
                {
                    this.Visit(codemodel as ICodeModel);
                }
                else if (codemodel is ISystemDefinition)
                {
                    this.Visit(codemodel as ISystemDefinition);
                }
                else if (codemodel is INamespaceDefinition)
                {
                    this.Visit(codemodel as INamespaceDefinition);
                }
            }
        }

        /// <summary>
        /// create the metrics for a code model
        /// </summary>
        /// <param name="codemodel">the codeModel to compute metrics</param>
        public override void Visit(ICodeModel codemodel)
        {
            // A null model is ignored.
            if (codemodel != null)
            {
                DateTime start = DateTime.Now;
                if (LOGGER.IsInfoEnabled)
                {
                    LOGGER.Info("Create metrics for VisualModel, start time is" + start.ToString());
                }

                float areaSum = 0;

                foreach (ISystemDefinition eachsystem in codemodel.Systems)
                {
                    // Children are visited before their area is read, so each level's area is the
                    // sum of the already computed levels below it.
                    eachsystem.Accept(this);

                    // E.g. two systems with areas 12 and 30 give the model an area of 42.
                    areaSum += eachsystem.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
                }

                codemodel.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, areaSum);

                if (LOGGER.IsInfoEnabled)
                {
                    DateTime end = DateTime.Now;
                    LOGGER.Info("Create metrics for VisualModel finished, end time is " + end.ToString() + " , Duration :" + (end - start).ToString());
                }

            }
        }

        /// <summary>
        /// create the metrics for a system
        /// </summary>
        /// <param name="systemDefinition">the system to compute metrics</param>
        public override void Visit(ISystemDefinition systemDefinition)
        {
            if (LOGGER.IsDebugEnabled)
            {
                DateTime start = DateTime.Now;
                LOGGER.Debug("Create metrics for VisualModel (at System layer), start time is" + start.ToString());
            }

            float areaSum = 0;
            // Entries are cast to the concrete NamespaceDefinition. Any other INamespaceDefinition
            // implementation throws InvalidCastException here.
            foreach (NamespaceDefinition eachNamespaceDefinition in systemDefinition.Namespaces)
            {
                eachNamespaceDefinition.Accept(this);
                areaSum += eachNamespaceDefinition.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }

            //save it in the code model!
            systemDefinition.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, areaSum);

            if (LOGGER.IsDebugEnabled)
            {
                DateTime end = DateTime.Now;
                LOGGER.Debug("Create metrics for VisualModel (at System layer): Value is " + (areaSum).ToString());
                LOGGER.Debug("Create metrics for VisualModel (at System layer) finished, end time is" + end.ToString());
            }
        }

        /// <summary>
        /// create the visual model for a namespace
        /// </summary>
        /// <param name="namespaceDefinition">the namespace to compute metrics</param>
        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            LOGGER.Debug("Create metrics for VisualModel (at namespace layer)" + namespaceDefinition.FullQualifiedName);


            float areaSum = 0;

            // A namespace's area is its types' areas plus its nested namespaces' areas, each
            // computed recursively first.
            foreach (ITypeDefinition eachType in namespaceDefinition.Types)
            {
                eachType.Accept(this);
                areaSum += eachType.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }

            foreach (INamespaceDefinition eachNamespace in namespaceDefinition.NestedNamespaces)
            {
                eachNamespace.Accept(this);
                areaSum += eachNamespace.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }

            //save it in the code model!
            namespaceDefinition.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, areaSum);


            LOGGER.Debug("Create metrics for VisualModel (at namespace layer): Value is " + (areaSum).ToString());
        }

        /// <summary>
        /// create the metrics for a type
        /// </summary>
        /// <param name="classDefinition">the type to compute metrics</param>
        public override void Visit(ITypeDefinition classDefinition)
        {
            LOGGER.Debug("Create metrics for VisualModel (at type layer) " + classDefinition.FullQualifiedName);
            
            //find the color that is to use for the metric (computed values)
            if (classDefinition.IsClass && !Configuration.ClassConfiguration.UseFixedColor)
            {
                // Only classes feed the colour range, and only in computed-colour mode. The metric
                // is the one named in the configuration, not TypeMetricAbbreviation. Other kinds
                // of type still get an area.
                float metric = classDefinition.GetFloatMetricValue(Configuration.ClassConfiguration.SelectedMetricName);
                
                // The range is written into the shared configuration as it widens. A new visitor's
                // first class therefore overwrites both bounds left by an earlier visit.
                if (metric > this.MetricHighValue)
                {
                    Configuration.ClassConfiguration.MetricMaximum = metric;
                    this.MetricHighValue = metric;
                }
                if (metric < MetricLowValue)
                {
                    Configuration.ClassConfiguration.MetricMinimum = metric;
                    this.MetricLowValue = metric;
                }
            }



            float areaSum = 0;

            // Nested types are visited first, and their areas are added to this type's own. E.g.
            // an own area of 5 with nested areas 2 and 3 gives 10.
            foreach (ITypeDefinition eachInnerType in classDefinition.NestedTypes)
            {
                eachInnerType.Accept(this);
                areaSum += eachInnerType.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }

            // The own area comes from Configuration.TypeAreaMetricName, not from the area metric
            // this visitor writes.
            areaSum += classDefinition.GetFloatMetricValue(Configuration.TypeAreaMetricName);

            //save the area metrics
            classDefinition.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, areaSum);

            LOGGER.Debug("Create metrics for VisualModel (at type layer): Value is " + classDefinition.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME).ToString());
        }


        /// <summary>
        /// create the metrics for a method
        /// </summary>
        /// <param name="methodDefinition">the method to compute metrics</param>
        public override void Visit(IMethodDefinition methodDefinition)
        {
        }

        #endregion
    }
}
