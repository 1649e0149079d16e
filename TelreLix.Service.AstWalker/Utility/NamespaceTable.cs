/*
 * Keeps a process-wide registry of NamespaceDefinition objects keyed by full qualified name, in
 * static state shared by every caller. Lookups only find, returning null for an unknown name.
 * Registration rejects null and duplicate names, and Clear empties the registry.
 */
using TelreLix.Domain.Model;
using System;
using System.Collections.Generic;
using TelreLix.Domain.Model.Definition;


namespace TelreLix.Service.AstWalker.Utility
{

    public class NamespaceTable
    {
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(NamespaceTable));


        private static Dictionary<string, NamespaceDefinition> knownNamespaces = new Dictionary<string, NamespaceDefinition>();

        public static NamespaceDefinition FindNamespaceByFullQualifiedName(string name)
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
            // The name is checked up front, so a duplicate raises an ArgumentException naming the
            // clashing name, and the first registration is kept.
            if (knownNamespaces.ContainsKey(namespaceDefinition.FullQualifiedName))
            {
                throw new ArgumentException("A NamespaceDefinition with FQName '" +
                                            namespaceDefinition.FullQualifiedName + "' is already registered");
            }
            knownNamespaces.Add(namespaceDefinition.FullQualifiedName, namespaceDefinition);
        }


        /// <summary>
        /// Registrations otherwise last for the life of the process, so re-adding the same
        /// namespaces in a later run throws unless this is called first.
        /// </summary>
        public static void Clear()
        {
            knownNamespaces.Clear();
        }
    }
}
