/*
 * Base class for code model elements that keeps one metric value per abbreviation, seeded from the
 * definitions the shared MetricDefinitionFactory reports for the element's Layer. Subclasses
 * supply Layer, Accept and AllMetrics. The constructor reads Layer to fill the table. The getters
 * and setters ask the factory again for abbreviations not yet stored and add them on demand.
 * Unknown abbreviations throw MetricValueException unless a fallback value is passed.
 */
namespace TelreLix.Domain.Model.Definition {
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using TelreLix.Domain.CodeModel;
	using TelreLix.Domain.CodeModel.Factory;

	[DataContract(IsReference = true)]
	public abstract class AbstractCodeModelElement : ICodeModelElement {
		/// <summary>
		/// Keyed by metric abbreviation, with one MetricValue per key, so repeated sets overwrite
		/// the value instead of adding entries.
		/// </summary>
		private IDictionary<string, MetricValue> values = new Dictionary<string, MetricValue>();

		/// <summary>
		/// Layer is an abstract property read here, before the subclass constructor body runs, so
		/// an override must not depend on fields the subclass sets in its own constructor.
		/// </summary>
		protected AbstractCodeModelElement() {
			MetricDefinitionFactory metricDefinitionFactory = MetricDefinitionFactory.GetFactory();
			IDictionary<string, MetricDefinition> definitions = metricDefinitionFactory.GetDefinitionsOfLayer(Layer);

			foreach (string key in definitions.Keys) {
				values.Add(key, new MetricValue(definitions[key]));
			}
		}

		#region Properties
		public virtual string Name {
			get; set;
		}

		public virtual int FamixId {
			get; set;
		}
		public virtual long Id {
			get; set;
		}
		public virtual ICodeModel Owner {
			get; set;
		}

		/// <summary>
		/// Live view of the dictionary values, so entries that the accessors add later show up here
		/// too.
		/// </summary>
		public ICollection<MetricValue> MetricValues {
			get { return values.Values; }
		}
		#endregion Properties

		#region ICodeModelElement Members

		/// <summary>
		/// Updates an existing entry. If the abbreviation is missing but the factory now defines it
		/// for this Layer, a fresh MetricValue is created, set and stored, so later calls take the
		/// first branch.
		/// </summary>
		public void SetMetricValue(string abbreviation, float value) {
			if (values.ContainsKey(abbreviation)) {
				values[abbreviation].Value = value;
			} else if (MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(Layer).ContainsKey(abbreviation)) {
				MetricValue dynamicMetricValue = CreateDynamicMetricValue(abbreviation);
				dynamicMetricValue.Value = value;
				values.Add(abbreviation, dynamicMetricValue);
			} else {
				throw new MetricValueException("Unknown metric abbreviation " + abbreviation + "'  " + " for artifact" + Name);
			}
		}

		public void SetMetricValue(string abbreviation, bool value) {
			MetricDefinitionFactory metricDefinitionFactory = MetricDefinitionFactory.GetFactory();
			if (values.ContainsKey(abbreviation)) {
				values[abbreviation].BoolValue = value;
			} else if (MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(Layer).ContainsKey(abbreviation)) {
				MetricValue dynamicMetricValue = CreateDynamicMetricValue(abbreviation);
				dynamicMetricValue.BoolValue = value;
				values.Add(abbreviation, dynamicMetricValue);
			} else {
				throw new MetricValueException("Unknown metric abbreviation " + abbreviation + "'  " + " for artifact" + Name);
			}
		}

		/// <summary>
		/// A defined but not yet stored abbreviation is stored first and its freshly constructed
		/// Value returned, so a read can also grow the table.
		/// </summary>
		public float GetFloatMetricValue(string abbreviation) {
			if (values.ContainsKey(abbreviation)) {
				return values[abbreviation].Value;
			} else if (MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(Layer).ContainsKey(abbreviation)) {
				MetricValue dynamicMetricValue = CreateDynamicMetricValue(abbreviation);
				values.Add(abbreviation, dynamicMetricValue);
				return values[abbreviation].Value;
			} else {
				throw new MetricValueException("Unknown metric abbreviation " + abbreviation + "'  " + " for artifact" + Name);
			}
		}

		/// <summary>
		/// Same lookup as the one-argument overload, except that an abbreviation not defined for
		/// this Layer returns valueIfUnknown instead of throwing.
		/// </summary>
		public float GetFloatMetricValue(string abbreviation, float valueIfUnknown) {
			if (values.ContainsKey(abbreviation)) {
				return values[abbreviation].Value;
			} else if (MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(Layer).ContainsKey(abbreviation)) {
				MetricValue dynamicMetricValue = CreateDynamicMetricValue(abbreviation);
				values.Add(abbreviation, dynamicMetricValue);
				return values[abbreviation].Value;
			} else {
				return valueIfUnknown;
			}
		}

		/// <summary>
		/// Boolean counterpart of GetFloatMetricValue: it reads BoolValue, adds an entry for a
		/// defined abbreviation and throws for an unknown one.
		/// </summary>
		public bool GetBoolMetricValue(string abbreviation) {
			if (values.ContainsKey(abbreviation)) {
				return values[abbreviation].BoolValue;
			} else if (MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(Layer).ContainsKey(abbreviation)) {
				MetricValue dynamicMetricValue = CreateDynamicMetricValue(abbreviation);
				values.Add(abbreviation, dynamicMetricValue);
				return values[abbreviation].BoolValue;
			} else {
				throw new MetricValueException("Unknown metric abbreviation " + abbreviation + "'  " + " for artifact" + Name);
			}
		}

		public bool GetBoolMetricValue(string abbreviation, bool valueIfUnknown) {
			if (values.ContainsKey(abbreviation)) {
				return values[abbreviation].BoolValue;
			} else if (MetricDefinitionFactory.GetFactory().GetDefinitionsOfLayer(Layer).ContainsKey(abbreviation)) {
				MetricValue dynamicMetricValue = CreateDynamicMetricValue(abbreviation);
				values.Add(abbreviation, dynamicMetricValue);
				return values[abbreviation].BoolValue;
			} else {
				return valueIfUnknown;
			}
		}

		/// <summary>
		/// Callers check the factory's definitions first, because this indexer throws
		/// KeyNotFoundException for an abbreviation not defined for Layer.
		/// </summary>
		private MetricValue CreateDynamicMetricValue(string abbreviation) {
			MetricDefinitionFactory metricDefinitionFactory = MetricDefinitionFactory.GetFactory();

			MetricDefinition metricDefinition = metricDefinitionFactory.GetDefinitionsOfLayer(Layer)[abbreviation];
			return new MetricValue(metricDefinition);
		}

		/// <summary>
		/// Does nothing by default; SystemDefinition overrides it to accept namespaces.
		/// </summary>
		public virtual void AddBidirectional(ICodeModelElement element) {
		}

		public abstract void Accept(ICodeModelVisitor visitor);
		public abstract IList<MetricDetail> AllMetrics();
		public abstract MetricLayer Layer { get; }

		#endregion
	}
}
