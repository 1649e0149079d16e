/*
 * Maps a namespace's full qualified name to its NamespaceDefinition in one static dictionary
 * shared across the process. The lookup only reads and returns null for unknown names;
 * registration is a separate step. AddNamespaceDefinition rejects null and already registered
 * names. Clear empties the map.
 */
using System;
using System.Collections.Generic;
using TelreLix.Domain.Model.Definition;
using log4net;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    public class NamespaceTable
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(NamespaceTable));
        private static Dictionary<string, NamespaceDefinition> knownNamespaces = new Dictionary<string, NamespaceDefinition>();

        /// <summary>
        /// Returns null rather than creating a definition when the name is unknown, so callers must
        /// add one themselves. A null name makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static NamespaceDefinition FindNamespaceByFullQualifiedName(String name)
        {
            LOGGER.Debug("FindOrCreateNamespaceByFullQualifiedName() , name of namespace is " + name);
            if (knownNamespaces.ContainsKey(name))
            {
                return knownNamespaces[name];
            }
            else
            {
                return null;
            }
        }
        public static void AddNamespaceDefinition(NamespaceDefinition namespaceDefinition)
        {
            if (namespaceDefinition == null)
            {
                throw new ArgumentNullException("A null NamespaceDefinition can not be inserted");
            }

            // Duplicates are checked explicitly so that the exception message carries the
            // conflicting name instead of Dictionary's generic one.
            if (knownNamespaces.ContainsKey(namespaceDefinition.FullQualifiedName))
            {
                throw new ArgumentException("A NamespaceDefinition with FQName '" + namespaceDefinition.FullQualifiedName + "' is already registered");
            }
            knownNamespaces.Add(namespaceDefinition.FullQualifiedName, namespaceDefinition);
        }





        internal static void Clear()
        {
            knownNamespaces.Clear();
        }
    }
}
