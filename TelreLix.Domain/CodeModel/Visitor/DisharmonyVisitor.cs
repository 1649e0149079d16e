/*
 * Walks the code model from systems through namespaces to types and their methods, and sets three
 * disharmony metrics using the thresholds in Config. The constructor registers the three
 * definitions at the shared MetricDefinitionFactory, each with default "0", before any value is
 * set. Each type visits its methods first, so every method is marked before the type counts its
 * brain methods. The type then judges from its own metrics whether it is a data class.
 */
using System;
using System.Linq;
using log4net;
using TelreLix.Domain.CodeModel.Config;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.CodeModel.Utility;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.CodeModel.Visitor
{
    /// <summary>
    /// Marks brain methods ("BM"), counts them per type ("NOBM") and marks data classes ("DataClass"),
    /// after the detection strategies of Lanza and Marinescu, "Object-Oriented Metrics in Practice".
    /// </summary>
    public class DisharmonyVisitor : AbstractCodeModelVisitor
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(DisharmonyVisitor));

        public DisharmonyVisitor(DisharmonyConfig config)
        {
            Config = config;
            MetricDefinitionFactory factory = MetricDefinitionFactory.GetFactory();
            factory.CreateDefinitionWithoutException(TelreLixDefinitions.METHOD_BRAIN_METHOD_DISHARMONY, "BrainMethod", "The method centralizes the functionality of its class",
                MetricLayer.Method, MetricType.Boolean, MetricDimension.Disharmony, "0");
            factory.CreateDefinitionWithoutException(TelreLixDefinitions.TYPE_NUMBER_OF_BRAIN_METHODS, "NumberOfBrainMethods", "The number of brain methods of the type",
                MetricLayer.Type, MetricType.Integer, MetricDimension.Disharmony, "0");
            factory.CreateDefinitionWithoutException(TelreLixDefinitions.TYPE_IS_DATA_CLASS, "DataClass", "The class holds data and offers little functionality of its own",
                MetricLayer.Type, MetricType.Boolean, MetricDimension.Disharmony, "0");
        }

        public DisharmonyConfig Config { get; private set; }

        public override void Visit(ICodeModel codeModel)
        {
            foreach (var system in codeModel.Systems)
            {
                system.Accept(this);
            }
        }

        public override void Visit(ISystemDefinition systemDefinition)
        {
            foreach (var namespaceDefinition in systemDefinition.Namespaces)
            {
                namespaceDefinition.Accept(this);
            }
        }

        /// <summary>
        /// Types of a namespace are visited before its nested namespaces, and every nested
        /// namespace is reached through its parent, so the whole namespace tree is covered.
        /// </summary>
        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            foreach (var type in namespaceDefinition.Types)
            {
                type.Accept(this);
            }
            foreach (var nestedNamespace in namespaceDefinition.NestedNamespaces)
            {
                nestedNamespace.Accept(this);
            }
        }

        public override void Visit(ITypeDefinition classDefinition)
        {
            int numberOfBrainMethods = 0;
            foreach (var method in classDefinition.Methods)
            {
                method.Accept(this);
                if (DisharmonyUtility.IsBrainMethod(method))
                {
                    numberOfBrainMethods++;
                }
            }
            // Set for every type, so a type with no methods or no brain methods gets 0.
            classDefinition.SetMetricValue(TelreLixDefinitions.TYPE_NUMBER_OF_BRAIN_METHODS, numberOfBrainMethods);

            // Data Class: WOC < 1/3 and NOPA + NOAM > FEW and WMC < HIGH
            ITypeMetrics metrics = classDefinition.Metrics;
            // Only classes qualify, and every bound is strict. With Few 4 and High 122, a class
            // with WOC 0.2, 3 public attributes, 2 accessors and WMC 20 is a data class (5 > 4);
            // with 2 attributes and 2 accessors the sum 4 is not over Few, so it is not.
            bool isDataClass = classDefinition.IsClass
                               && metrics.WeightOfClass < 1.0F / 3.0F
                               && metrics.NumberOfPublicAttributes + metrics.NumberOfAccessorMethods > Config.Few
                               && metrics.WeightedMethodCount < Config.High;
            classDefinition.SetMetricValue(TelreLixDefinitions.TYPE_IS_DATA_CLASS, isDataClass);
            if (isDataClass)
            {
                LOGGER.Debug("DataClass " + classDefinition.FullQualifiedName);
            }
        }

        public override void Visit(IMethodDefinition methodDefinition)
        {
            // Brain Method: LOC > HIGH(class) / 2 and CYCLO >= HIGH and MAXNESTING >= SEVERAL and NOAV > MANY
            float linesOfCode = methodDefinition.GetFloatMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE, 0);
            // Takes the larger of two counts: the stored count, truncated to int and 0 when
            // absent, and parameters plus locals plus distinct accessed members. For example, 2
            // parameters, 3 locals and 8 distinct members give 13 even when the stored count is
            // lower.
            int accessedVariables = Math.Max((int)methodDefinition.GetFloatMetricValue(TelreLixDefinitions.METHOD_NUMBER_OF_ACCESSED_VARIABLES, 0),
                methodDefinition.Parameters.Count + methodDefinition.LocalVariables.Count + methodDefinition.AccessedMembers.Distinct().Count());
            // With ClassHighThreshold 130, CyclomaticComplexityPerMethodHigh 3, Serveral 5 and
            // Many 12, a method of 70 lines with complexity 4, nesting 5 and 13 accessed variables
            // is a brain method. One of 65 lines, or with exactly 12 accessed variables, fails the
            // strict tests.
            bool isBrainMethod = linesOfCode > Config.ClassHighThreshold / 2.0F
                                 && methodDefinition.Metrics.CyclomaticComplexity >= Config.CyclomaticComplexityPerMethodHigh
                                 && methodDefinition.Metrics.MaximumNesting >= Config.Serveral
                                 && accessedVariables > Config.Many;
            methodDefinition.SetMetricValue(TelreLixDefinitions.METHOD_BRAIN_METHOD_DISHARMONY, isBrainMethod);
        }
    }
}
