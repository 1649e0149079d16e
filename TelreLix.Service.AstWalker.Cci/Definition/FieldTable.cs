/*
 * Keeps one static cache of CciFieldDefinition objects keyed by a uint id, shared by every caller
 * in the process. A lookup with a given id always yields the same instance until Clear empties the
 * table.
 */
using System.Collections.Generic;
using log4net;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    class FieldTable
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(FieldTable));
        private static Dictionary<uint, CciFieldDefinition> knownFields = new Dictionary<uint, CciFieldDefinition>();
       
        /// <summary>
        /// Returns the cached definition for the id, or creates an empty one and stores it. A
        /// second call with the same id gets that same object back.
        /// </summary>
        public static CciFieldDefinition FindOrCreateFieldDefinition(uint uniqueID)
        {
            LOGGER.Debug("Getting FieldDefinition using unique id" + uniqueID.ToString());
            CciFieldDefinition result = null;
            if (knownFields.ContainsKey(uniqueID))
            {
                result = knownFields[uniqueID];
            }
            else
            {
                result = new CciFieldDefinition();
                knownFields.Add(uniqueID, result);
            }
            return result;
        }

        internal static void Clear()
        {
            knownFields.Clear();
        }
    }
}
