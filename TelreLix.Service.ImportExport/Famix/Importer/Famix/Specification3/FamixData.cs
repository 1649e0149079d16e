/*
 * Holds one parsed MSE element: its element name, its MSE id, and, for each attribute name, a list
 * of value nodes. Each value node is a plain string, a numeric reference id or a reference name.
 * Callers fill the attributes through the AddAttribute overloads, then read them back through
 * typed retrievals that use the first value and fall back to empty, false or zero. References are
 * resolved through the static IdDictonary, which every instance shares and which must be assigned
 * before any reference lookup.
 */
using log4net;
using TelreLix.Domain.Model;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3
{
    public class FamixData
    {
        /// <summary>
        /// Keyed by attribute name. One name can collect several values, kept in the order they
        /// were added.
        /// </summary>
        private IDictionary<string, List<ValueNode>> attributes = new Dictionary<string, List<ValueNode>>();

        /// <summary>
        /// Maps an MSE id to its builder. Because it is static, all instances share it.
        /// </summary>
        public static IDictionary<int, IMseBuilder> IdDictonary { get; set; }


        public string ElementName { get; set; }

        ///<summary>
        /// eg "(15 (name 'Foo'),
        /// eg "(16 (name 'Bar')"
        /// The first of these is the MSE id. Foo has id 15 and Bar has id 16
        /// </summary>
        public int MSEId { get; set; }

        public IDictionary<string, List<ValueNode>> Attributes
        {
            get
            {
                return attributes;
            }
        }

        /// <summary>
        /// Retrieve the CodeModelElement that this attribute refers to.
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public ICodeModelElement CodeModelElementFromRefDict(string attributeName)
        {
            // Gives null when the referenced id has no entry in IdDictonary.
            return IMseBuilderFromRefDict(attributeName)?.GetCodeModelElement;
        }

        private void AddAttribute(ValueNode.ValueNodeEnum refEnum, string attributeName, string refWhatever)
        {

            List<ValueNode> attrs = null;
            ValueNode node = null;
            // The first value for a name creates its list, and later values are appended, so
            // repeated attributes accumulate.
            if (!attributes.TryGetValue(attributeName, out attrs))
            {
                attrs = new List<ValueNode>();
                attributes.Add(attributeName, attrs);
            }
            node = new ValueNode(refEnum, refWhatever);
            attrs.Add(node);
        }

        public void AddAttributeReference(string attributeName, int refId)
        {
            // The id is stored as a decimal string, and IMseBuilderFromRefDict parses it back.
            AddAttribute(ValueNode.ValueNodeEnum.RefId, attributeName, refId.ToString());
        }


        public void AddAttributeReference(string attributeName, string refName)
        {
            AddAttribute(ValueNode.ValueNodeEnum.RefName, attributeName, refName);
        }

        public void AddAttribute(string attributeName, string token)
        {
            AddAttribute(ValueNode.ValueNodeEnum.Str, attributeName, token);
        }

        public void AddAttribute(string key, List<ValueNode> valudNodes)
        {
            // Unlike the other overloads, this does not append: Dictionary.Add throws
            // ArgumentException if the key is already present.
            attributes.Add(key, valudNodes);
        }



        public string RetrieveStringValueOrEmpty(string attrName)
        {
            List<ValueNode> valueNodes = null;
            if (attributes.TryGetValue(attrName, out valueNodes))
            {
                // Only the first value counts. A key whose list is empty would throw here.
                return valueNodes[0].Value;
            }
            return "";
        }

        public bool RetrieveMetricBoolValueOrFalse(string attrName)
        {
            var strValue = RetrieveStringValueOrEmpty(attrName);
            // bool.TryParse accepts "true" or "false" in any case. Anything else, including a
            // missing attribute, yields false.
            if (bool.TryParse(strValue, out bool result))
            {
                return result;
            }
            return false;
        }

        public int RetrieveMetricValueOrDefaultValue(string attrName)
        {
            var strValue = RetrieveStringValueOrEmpty(attrName);
            // Parsed as a double with '.' as the decimal separator, then truncated toward zero, so
            // "3.7" gives 3 and "-2.5" gives -2. An unparseable or missing value gives 0.
            if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
            {
                return (int)result;
            }
            return 0;
        }

        public float RetrieveFloatMetricValueOrDefaultValue(string attrName)
        {
            var strValue = RetrieveStringValueOrEmpty(attrName);
            if (float.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float result))
            {
                return result;
            }
            return 0;
        }

        public MemberVisibility RetrieveMemberVisibility()
        {
            bool isPublic = RetrieveMetricBoolValueOrFalse("isPublic");
            bool isPrivate = RetrieveMetricBoolValueOrFalse("isPrivate");
            bool isProtected = RetrieveMetricBoolValueOrFalse("isProtected");
            // The flags are checked in the order private, protected, public, and each wins only if
            // the other two are not both set. With isPrivate and isPublic set, the result is
            // Private. With all three set, or none, the result is Public.
            if (!(isPublic && isProtected) && isPrivate)
            {
                return MemberVisibility.Private;
            } 
            else if (!(isPublic && isPrivate) && isProtected)
            {
                return MemberVisibility.Protected;
            }
            else if(!(isPrivate && isProtected) && isPublic)
            {
                return MemberVisibility.Public;
            }
            
            return MemberVisibility.Public;
        }

        public IMseBuilder IMseBuilderFromRefDict(string attributeName)
        {
            // A missing attribute or a RefName value does not parse, so id 0 is looked up.
            var value = RetrieveMetricValueOrDefaultValue(attributeName);
            if (IdDictonary.TryGetValue(value, out IMseBuilder builder))
            {
                return builder;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// File Dependency.csv naming is different for C# assemblys and namespaces.
        /// </summary>
        public string GetNameReverseDot()
        {
            var attrName = "name";
            var name = RetrieveStringValueOrEmpty(attrName);
            if (attributes.ContainsKey(attrName))
            {
                // For example, "System__Text" becomes "System::Text" and then "System.Text". A
                // single underscore leaves a lone colon.
                name = name.Replace("_", ":");
                name = name.Replace("::", ".");
                return name;
            }
            // The check comes after the retrieval because an empty result cannot tell a missing
            // name from an empty one.
            throw new Exception("Missing attribute 'name'");
        }
    }

}
