/*
 * Keeps one process-wide registry of metric definitions, with a dictionary per metric layer keyed
 * by abbreviation. CreateDefinition builds a definition and registers it, throwing
 * MetricAlreadyDefinedAtLayerException if the abbreviation is taken at that layer.
 * CreateDefinitionWithoutException instead returns whatever is already registered. The shorter
 * overloads forward to these two, reusing some arguments in other slots. Every caller shares the
 * instance from GetFactory, so ClearFactory wipes all registrations for everyone.
 */
using System;
using System.Collections.Generic;
using TelreLix.Domain.CodeModel.Utility;

namespace TelreLix.Domain.CodeModel.Factory
{
    public class MetricDefinitionFactory
    {
        /// <summary>
        /// Created once when the type is first used; the private constructor makes this the only
        /// instance.
        /// </summary>
        private static MetricDefinitionFactory factory=new MetricDefinitionFactory();
        /// <summary>
        /// Outer key is the layer, inner key the abbreviation; only the nine layers added in
        /// ClearFactory exist, so any other layer fails on lookup.
        /// </summary>
        private IDictionary<MetricLayer, IDictionary<string, MetricDefinition>> metricDefinitions;

        private MetricDefinitionFactory()
        {
            ClearFactory();
        }

        public static MetricDefinitionFactory GetFactory()
        {
            return factory;
        }

        public MetricDefinition CreateDefinition(string abbreviation, string concatenatedName,
                                                 string name, string description,
                                                 MetricLayer layer, MetricType type,
                                                 MetricDimension dimension,
                                                 string defaultValue)
        {
            var result = new MetricDefinition(abbreviation, concatenatedName, name, description, layer, type, dimension,
                                          defaultValue);

            if (!(layer == MetricLayer.Unspecified))
            {
                AddToLayerMetrics(abbreviation, layer, result);
            }
            else
            {
                // Unspecified registers the same instance in CodeModel, System, Namespace and
                // Type, but not in the method-level layers. If the abbreviation is already taken
                // in Namespace, the exception comes after CodeModel and System were filled, and
                // those two entries stay.
                AddToLayerMetrics(abbreviation, MetricLayer.CodeModel, result);
                AddToLayerMetrics(abbreviation, MetricLayer.System, result);
                AddToLayerMetrics(abbreviation, MetricLayer.Namespace, result);
                AddToLayerMetrics(abbreviation, MetricLayer.Type, result);
            }

            return result;
        }

        /// <summary>
        /// When the abbreviation already exists at the layer, the registered definition is returned
        /// and the other arguments are ignored.
        /// </summary>
        public MetricDefinition CreateDefinitionWithoutException(string abbreviation, string concatenatedName,
                                                                 string name,
                                                                 string description,
                                                                 MetricLayer layer, MetricType type,
                                                                 MetricDimension dimension,
                                                                 string defaultValue)
        {
            if (layer == MetricLayer.Unspecified)
            {
                MetricDefinition result = null;
                // Each layer goes through its own call, so missing layers get separate new
                // instances rather than one shared one, and only the Type layer's result is
                // returned.
                foreach (var eachLayer in new[] { MetricLayer.CodeModel, MetricLayer.System, MetricLayer.Namespace, MetricLayer.Type })
                    result = CreateDefinitionWithoutException(abbreviation, concatenatedName, name, description, eachLayer, type, dimension, defaultValue);
                return result;
            }
            var definitionsOfLayer = GetDefinitionsOfLayer(layer);
            if (definitionsOfLayer.ContainsKey(abbreviation))
                return definitionsOfLayer[abbreviation];
            return CreateDefinition(abbreviation, concatenatedName, name, description, layer, type, dimension, defaultValue);
        }

        private void AddToLayerMetrics(string abbreviation, MetricLayer layer, MetricDefinition definition)
        {
            var dict = GetDefinitionsOfLayer(layer);
            // Checking before Add gives a message naming the layer and the current holder, instead
            // of the dictionary's own ArgumentException.
            if (dict.ContainsKey(abbreviation))
            {
                throw new MetricAlreadyDefinedAtLayerException("The metric abbreviation '" + abbreviation +
                                                               " is already being used at Layer " + layer.ToString() +
                                                               " by: " + dict[abbreviation].Name);
            }
            dict.Add(abbreviation, definition);
        }

        /// <summary>
        /// Passes name as the abbreviation, description as both concatenated name and name,
        /// explanation as the description and range as the default value.
        /// </summary>
        public MetricDefinition CreateDefinition(string name, string description, string explanation, MetricLayer metricLayer,
                                                 MetricType metricType, MetricDimension metricDimension, string range)
        {
            return CreateDefinition(name, description, description, explanation, metricLayer, metricType, metricDimension, range);
        }

        /// <summary>
        /// Uses name for both the concatenated name and the name.
        /// </summary>
        public MetricDefinition CreateDefinitionWithoutException(string abbreviation, string name, string description,
                                                                 MetricLayer layer,
                                                                 MetricType type, MetricDimension dimension,
                                                                 string defaultValue)
        {
            return CreateDefinitionWithoutException(abbreviation, name, name, description, layer, type, dimension,
                                                    defaultValue);
        }

        public void ReadDefinitionFile(string pathToFile)
        {
        }

        public void WriteDefinitionFile(string pathToFile)
        {
        }

        /// <summary>
        /// Returns the live dictionary, so caller changes alter the registry; Unspecified has no
        /// entry and raises KeyNotFoundException.
        /// </summary>
        public IDictionary<string, MetricDefinition> GetDefinitionsOfLayer(MetricLayer layer)
        {
            return metricDefinitions[layer];
        }

        /// <summary>
        /// Throws KeyNotFoundException when the abbreviation is not registered at that layer.
        /// </summary>
        internal MetricDefinition GetDefinitionOfLayer(string abbreviation, MetricLayer metricLayer)
        {
            return GetDefinitionsOfLayer(metricLayer)[abbreviation];
        }

        /// <summary>
        /// Replaces the whole map instead of clearing it, so dictionaries handed out earlier keep
        /// their old entries and no longer affect the registry. The constructor also runs this to
        /// create the nine empty layers.
        /// </summary>
        public void ClearFactory()
        {
            metricDefinitions = new Dictionary<MetricLayer, IDictionary<string, MetricDefinition>>();
            metricDefinitions.Add(MetricLayer.CodeModel, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.System, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.Namespace, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.Type, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.Method, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.MethodDependency, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.Property, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.LocalField, new Dictionary<string, MetricDefinition>());
            metricDefinitions.Add(MetricLayer.Field, new Dictionary<string, MetricDefinition>());
        }
    }
}
