/*
 * Holds a name and an ordered list of value nodes. The overload that takes a kind and a string
 * wraps them in a new ValueNode and passes it to the other overload, which appends it, so both
 * paths keep insertion order and accept duplicates.
 */
using System.Collections.Generic;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    public class AttributeNode
    {

        private string name;
        private List<ValueNode> valueNodes = new List<ValueNode>();

        /// <summary>
        /// Constructor
        /// </summary>
        public AttributeNode(string name)
        {
            this.name = name;
        }

        public void AddValueNode(ValueNode.ValueNodeEnum valueNodeEnum, string value)
        {
            AddValueNode(new ValueNode(valueNodeEnum, value));
        }

        public void AddValueNode(ValueNode valueNode)
        {
            this.valueNodes.Add(valueNode);
        }
    }
}
