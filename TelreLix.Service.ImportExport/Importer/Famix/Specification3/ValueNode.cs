/*
 * One parsed attribute value: Kind records what sort of token it was, and the text is always kept
 * as a string in Value.
 */
namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    using System.Text;

    public class ValueNode
    {
        public ValueNode(ValueNodeEnum valueNodeEnum, string value)
        {
            Kind = valueNodeEnum;
            Value = value;
        }

        public string Value { get; set; }

        public ValueNodeEnum Kind { get; set; }

        public enum ValueNodeEnum
        {
            Str, Number, Boolean, RefName, RefId, Element
        }

        /// <summary>
        /// Produces "Kind: &lt;kind&gt;, Value: &lt;value&gt;" ending in a line break, so joining
        /// several results gives one node per line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder ps = new StringBuilder();
            ps.Append("Kind: ");
            ps.Append(Kind);
            ps.Append(", Value: ");
            ps.AppendLine(Value);

            return ps.ToString();
        }
    }
}
