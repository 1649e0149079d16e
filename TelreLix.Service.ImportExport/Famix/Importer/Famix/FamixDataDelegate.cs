/*
 * Thin wrapper that creates its own FamixData and forwards each attribute call to it, so every
 * delegate builds a separate attribute table that subclasses can reach through the protected
 * field.
 */
namespace TelreLix.Service.ImportExport.Famix.Importer.Famix
{
    using System.Collections.Generic;
    using TelreLix.Domain.Model;
    using TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3;
    using TelreLix.Service.ImportExport.Importer.Famix.Specification3;

    public class FamixDataDelegate
    {
        protected FamixData famixData;

        public FamixDataDelegate()
        {
            famixData = new FamixData();
        }


        public void AddAttributeReference(string attributeName, int refId)
        {
            famixData.AddAttributeReference(attributeName, refId);
        }

        /// <summary>
        /// Same as the id overload, except the reference target is given by name instead of a
        /// numeric id.
        /// </summary>
        public void AddAttributeReference(string attributeName, string refName)
        {
            famixData.AddAttributeReference(attributeName, refName);
        }

        public void AddAttribute(string attributeName, string token)
        {
            famixData.AddAttribute(attributeName, token);
        }

        /// <summary>
        /// Returns FamixData.Attributes as it is, keyed by attribute name, with the ValueNode list
        /// recorded for each attribute.
        /// </summary>
        public IDictionary<string, List<ValueNode>> GetAttributes()
        {
            return famixData.Attributes;
        }
    }
}
