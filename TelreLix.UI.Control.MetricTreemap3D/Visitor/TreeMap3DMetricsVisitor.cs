/*
 * Walks a code model bottom-up, giving each element an area metric for the treemap and tracking
 * the metric range of each kind of type for dynamic coloring. The constructor registers the area
 * and height metric definitions, then sets each kind's high and low trackers to sentinels. A walk
 * descends through systems, namespaces with their nested namespaces, and types with their nested
 * types. Each level first visits its children, then stores the sum of their areas on itself. At
 * type level the type's own configured area metric is added, and the type's color metric widens
 * its kind's range in the shared Configuration.
 */
using System;
using TelreLix.Domain.CodeModel.Factory;
using log4net;
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.Model;
using TelreLix.UI.Common.VisualModel.Model;
using TelreLix.Domain.CodeModel;

namespace TelreLix.UI.Control.MetricTreemap3D.Visitor
{
    public class TreeMap3DMetricsVisitor : AbstractCodeModelVisitor
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(TreeMap3DMetricsVisitor));

        public String TypeMetricAbbreviation { get; set; }
        /// <summary>
        /// Shared with the caller: type visits read the area metric name and each kind's color
        /// settings from it, and write computed minimum and maximum values back into it.
        /// </summary>
        public VisualModelConfiguration Configuration { get; set; }

        // class
        public float ClassMetricLowValue { get; set; }
        /// <summary>
        /// Largest and smallest class color metric seen so far. The trackers are reset only by the
        /// constructor, so reusing one visitor for a second walk keeps widening the earlier range.
        /// The pairs below follow the same rule for their kinds.
        /// </summary>
        public float ClassMetricHighValue { get; set; }

        // interface
        public float InterfaceMetricLowValue { get; set; }
        public float InterfaceMetricHighValue { get; set; }

        // struct
        public float StructMetricLowValue { get; set; }
        public float StructMetricHighValue { get; set; }

        // enum
        public float EnumMetricLowValue { get; set; }
        public float EnumMetricHighValue { get; set; }

        // delegate
        public float DelegateMetricLowValue { get; set; }
        public float DelegateMetricHighValue { get; set; }

        public TreeMap3DMetricsVisitor(string initialTypeMetricAbbreviation, VisualModelConfiguration config)
        {
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();
            // The area metric is registered on five layers, from code model down to method, with
            // default "0".
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.CodeModel, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.System, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.Namespace, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.Class, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "0");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, "treemapMetric", "", MetricLayer.Method, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "0");
            // The height metric is registered only on the system, namespace and class layers, with
            // default "1".
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_HEIGHT_METRIC_NAME, "treemapMetric", "", MetricLayer.System, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "1");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_HEIGHT_METRIC_NAME, "treemapMetric", "", MetricLayer.Namespace, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "1");
            factory.CreateDefinitionWithoutException(VisualModelConstants.VISUAL_MODEL_HEIGHT_METRIC_NAME, "treemapMetric", "", MetricLayer.Class, MetricType.BytecodeDependent, MetricDimension.NumberOfAssociations, "1");
            TypeMetricAbbreviation = initialTypeMetricAbbreviation;
            Configuration = config;

            // class 
            ClassMetricHighValue = -999999.0f;
            ClassMetricLowValue = 999999.0f;

            // interface
            InterfaceMetricHighValue = -999999.0f;
            InterfaceMetricLowValue = 999999.0f;

            // struct
            StructMetricHighValue = -999999.0f;
            StructMetricLowValue = 999999.0f;

            // enum
            EnumMetricHighValue = -999999.0f;
            EnumMetricLowValue = 999999.0f;

            // delegate
            DelegateMetricHighValue = -999999.0f;
            DelegateMetricLowValue = 999999.0f;
        }

        /// <summary>
        /// Dispatches on the runtime type to start the walk at code model, system or namespace
        /// level; a null element, a type definition or a method is ignored. The checks run in this
        /// order, which matters only for an element implementing several of these interfaces.
        /// </summary>
        public void VisitElement(ICodeModelElement codemodel)
        {
            if (codemodel != null)
            {
                if (codemodel is ICodeModel)
                {
                    Visit(codemodel as ICodeModel);
                }
                else if (codemodel is ISystemDefinition)
                {
                    Visit(codemodel as ISystemDefinition);
                }
                else if (codemodel is INamespaceDefinition)
                {
                    Visit(codemodel as INamespaceDefinition);
                }
            }
        }

        /// <summary>
        /// Top-level entry: the code model's area is the sum over all its systems. Null input does
        /// nothing, and timing is logged only when info logging is enabled.
        /// </summary>
        public override void Visit(ICodeModel codemodel)
        {
            if (codemodel != null)
            {
                DateTime starttime = DateTime.Now;

                if (LOGGER.IsInfoEnabled)
                {
                    LOGGER.Info("Create metrics for VisualModel, start time is" + starttime.ToString());
                }
                float totalAreaValue = 0;
                foreach (ISystemDefinition system in codemodel.Systems)
                {
                    // Accept must come first: the area read on the next line is the value this
                    // walk has just stored for the system.
                    system.Accept(this);
                    totalAreaValue += system.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);

                }
                codemodel.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, totalAreaValue);
                if (LOGGER.IsInfoEnabled)
                {
                    DateTime endtime = DateTime.Now;

                    LOGGER.Info("Create metrics for VisualModel finished, end time is " + endtime.ToString() + " , Duration :" +
                       endtime.Subtract(starttime).ToString());
                }
            }

        }



        /// <summary>
        /// Sums the areas of the system's namespaces into the system's own area. The foreach casts
        /// each entry to NamespaceDefinition, so every element of Namespaces must be one.
        /// </summary>
        public override void Visit(ISystemDefinition systemDefinition)
        {
            if (LOGGER.IsDebugEnabled)
            {
                DateTime starttime = DateTime.Now;

                LOGGER.Debug("Create metrics for VisualModel (at System layer), start time is" + starttime.ToString());
            }
            float totalAreaValue = 0;

            foreach (NamespaceDefinition nspd in systemDefinition.Namespaces)
            {
                nspd.Accept(this);
                totalAreaValue += nspd.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }
            systemDefinition.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, totalAreaValue);
            if (LOGGER.IsDebugEnabled)
            {
                DateTime endtime = DateTime.Now;
                LOGGER.Debug("Create metrics for VisualModel (at System layer): Value is " + totalAreaValue.ToString());
                LOGGER.Debug("Create metrics for VisualModel (at System layer) finished, end time is" + endtime.ToString());
            }


        }



        /// <summary>
        /// Namespace area is the sum of its types' areas plus the sum of its nested namespaces'
        /// areas, each computed recursively before it is read. Example: types worth 3 and 4 plus a
        /// nested namespace worth 10 give 17; an empty namespace gets 0.
        /// </summary>
        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            // Called without a level check, so the string is built even when debug output is off.
            LOGGER.Debug("Create metrics for VisualModel (at namespace layer)" + namespaceDefinition.FullQualifiedName);

            float totalAreaValue = 0;

            foreach (ITypeDefinition typedef in namespaceDefinition.Types)
            {
                typedef.Accept(this);
                totalAreaValue += typedef.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);

            }

            foreach (INamespaceDefinition nspd in namespaceDefinition.NestedNamespaces)
            {
                nspd.Accept(this);
                totalAreaValue += nspd.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }

            namespaceDefinition.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, totalAreaValue);
            LOGGER.Debug("Create metrics for VisualModel (at namespace layer): Value is " + totalAreaValue.ToString());


        }

        /// <summary>
        /// The color range is updated from this type before its nested types are visited. The
        /// stored area is the nested types' areas plus this type's own value of
        /// Configuration.TypeAreaMetricName. Example: an own value of 6 with nested types worth 2
        /// and 3 stores 11.
        /// </summary>
        public override void Visit(ITypeDefinition classDefinition)
        {
            LOGGER.Debug("Create metrics for VisualModel (at type layer) " + classDefinition.FullQualifiedName);

            CalculateDynamicColorMinAndMaxForType(classDefinition);

            float totalAreaValue = 0;

            foreach (ITypeDefinition nestedType in classDefinition.NestedTypes)
            {
                nestedType.Accept(this);
                totalAreaValue += nestedType.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME);
            }

            // The type's own metric is read under the configurable name, while the result is
            // written under the fixed area metric name.
            totalAreaValue += classDefinition.GetFloatMetricValue(Configuration.TypeAreaMetricName);

            classDefinition.SetMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME, totalAreaValue);
            LOGGER.Debug("Create metrics for VisualModel (at type layer): Value is " + classDefinition.GetFloatMetricValue(VisualModelConstants.VISUAL_MODEL_AREA_METRIC_NAME).ToString());

        }

        /// <summary>
        /// Routes to the range tracker for the type's kind; any other TypeType value leaves every
        /// range unchanged.
        /// </summary>
        private void CalculateDynamicColorMinAndMaxForType(ITypeDefinition classDefinition)
        {
            switch (classDefinition.Type)
            {

                case TypeType.Class:
                    CalculateDynamicColorMinAndMaxForClasses(classDefinition);
                    break;
                case TypeType.Interface:
                    CalculateDynamicColorMinAndMaxForInterfaces(classDefinition);
                    break;
                case TypeType.Struct:
                    CalculateDynamicColorMinAndMaxForStructs(classDefinition);
                    break;
                case TypeType.Enum:
                    CalculateDynamicColorMinAndMaxForEnums(classDefinition);
                    break;
                case TypeType.Delegate:
                    CalculateDynamicColorMinAndMaxForDelegates(classDefinition);
                    break;
            }
        }

        /// <summary>
        /// Skipped entirely when classes use a fixed color. Otherwise the type's selected color
        /// metric can become the new maximum and minimum, written both to the tracker and to
        /// Configuration. Example: values 4, 9, 2 in that order give a maximum of 9 and a minimum
        /// of 2, with the first value 4 setting both. A value equal to the current bound changes
        /// nothing.
        /// </summary>
        private void CalculateDynamicColorMinAndMaxForClasses(ITypeDefinition classDefinition)
        {
            if (false == Configuration.ClassConfiguration.UseFixedColor)
            {
                // calculate dynamically
                float typeValue = classDefinition.GetFloatMetricValue(Configuration.ClassConfiguration.SelectedMetricName);
                if (typeValue > ClassMetricHighValue)
                {
                    Configuration.ClassConfiguration.MetricMaximum = typeValue;
                    ClassMetricHighValue = typeValue;
                }
                if (typeValue < ClassMetricLowValue)
                {
                    Configuration.ClassConfiguration.MetricMinimum = typeValue;
                    ClassMetricLowValue = typeValue;
                }
            }
        }

        /// <summary>
        /// Same as for classes, using InterfaceConfiguration and the interface trackers.
        /// </summary>
        private void CalculateDynamicColorMinAndMaxForInterfaces(ITypeDefinition classDefinition)
        {
            if (false == Configuration.InterfaceConfiguration.UseFixedColor)
            {
                // calculate dynamically
                float typeValue = classDefinition.GetFloatMetricValue(Configuration.InterfaceConfiguration.SelectedMetricName);
                if (typeValue > InterfaceMetricHighValue)
                {
                    Configuration.InterfaceConfiguration.MetricMaximum = typeValue;
                    InterfaceMetricHighValue = typeValue;
                }
                if (typeValue < InterfaceMetricLowValue)
                {
                    Configuration.InterfaceConfiguration.MetricMinimum = typeValue;
                    InterfaceMetricLowValue = typeValue;
                }
            }
        }

        /// <summary>
        /// Same as for classes, using StructConfiguration and the struct trackers.
        /// </summary>
        private void CalculateDynamicColorMinAndMaxForStructs(ITypeDefinition classDefinition)
        {
            if (false == Configuration.StructConfiguration.UseFixedColor)
            {
                // calculate dynamically
                float typeValue = classDefinition.GetFloatMetricValue(Configuration.StructConfiguration.SelectedMetricName);
                if (typeValue > StructMetricHighValue)
                {
                    Configuration.StructConfiguration.MetricMaximum = typeValue;
                    StructMetricHighValue = typeValue;
                }
                if (typeValue < StructMetricLowValue)
                {
                    Configuration.StructConfiguration.MetricMinimum = typeValue;
                    StructMetricLowValue = typeValue;
                }
            }
        }

        /// <summary>
        /// Same as for classes, using EnumConfiguration and the enum trackers.
        /// </summary>
        private void CalculateDynamicColorMinAndMaxForEnums(ITypeDefinition classDefinition)
        {
            if (false == Configuration.EnumConfiguration.UseFixedColor)
            {
                // calculate dynamically
                float typeValue = classDefinition.GetFloatMetricValue(Configuration.EnumConfiguration.SelectedMetricName);
                if (typeValue > EnumMetricHighValue)
                {
                    Configuration.EnumConfiguration.MetricMaximum = typeValue;
                    EnumMetricHighValue = typeValue;
                }
                if (typeValue < EnumMetricLowValue)
                {
                    Configuration.EnumConfiguration.MetricMinimum = typeValue;
                    EnumMetricLowValue = typeValue;
                }
            }
        }

        /// <summary>
        /// Same as for classes, using DelegateConfiguration and the delegate trackers.
        /// </summary>
        private void CalculateDynamicColorMinAndMaxForDelegates(ITypeDefinition classDefinition)
        {
            if (false == Configuration.DelegateConfiguration.UseFixedColor)
            {
                // calculate dynamically
                float typeValue = classDefinition.GetFloatMetricValue(Configuration.DelegateConfiguration.SelectedMetricName);
                if (typeValue > DelegateMetricHighValue)
                {
                    Configuration.DelegateConfiguration.MetricMaximum = typeValue;
                    DelegateMetricHighValue = typeValue;
                }
                if (typeValue < DelegateMetricLowValue)
                {
                    Configuration.DelegateConfiguration.MetricMinimum = typeValue;
                    DelegateMetricLowValue = typeValue;
                }
            }
        }

        /// <summary>
        /// Methods add no area and no range. The type visit above descends only into nested types,
        /// so the walk itself never reaches this method.
        /// </summary>
        public override void Visit(IMethodDefinition methodDefinition)
        {
        }

    }
}
