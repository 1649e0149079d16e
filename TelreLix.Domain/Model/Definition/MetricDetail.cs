/*
 * Value-type record of one metric's short and long names, description and text value; it is copied
 * on assignment.
 */
namespace TelreLix.Domain.Model.Definition {
	public struct MetricDetail {
		public string ShortName { get; set; }
		public string LongName { get; set; }
		public string Description { get; set; }
		public string ValueAsString { get; set; }
	}
}
