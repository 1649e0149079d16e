/*
 * Keeps a process-wide registry of type definitions keyed by full qualified name, in static state
 * shared by every caller. Callers add only through FindOrCreateTypeByFullQualifiedName, which
 * returns the stored definition or registers a new stub. The stub is built by an optional
 * ITypeFactory, or is a plain TypeDefinition otherwise. The getters read the table back, and Clear
 * empties it.
 */
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelreLix.Service.AstWalker.Utility
{
    public class TypeTable
    {
        private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(TypeTable));


        private static Dictionary<string, ITypeDefinition> knownTypes = new Dictionary<string, ITypeDefinition>();

        /// <summary>
        /// Stores the definition if its name is free. If the name is taken by a stub, the stub
        /// stays and the new definition is dropped without error; if the name is taken by a
        /// non-stub, an ArgumentException is thrown.
        /// </summary>
        private static void AddTypeDefinition(ITypeDefinition newType)
        {
            LOGGER.Debug("AddTypeDefinition(" + newType.FullQualifiedName + ") is being called, isStub = " +
                newType.IsStub + " ,isInterface " + newType.IsInterface);

            ITypeDefinition previousTypeDefinition = TypeTable.GetTypeByFullQualifiedName(newType.FullQualifiedName);
            if (previousTypeDefinition == null)
            {
                try
                {
                    knownTypes.Add(newType.FullQualifiedName, newType);
                    LOGGER.Debug("AddTypeDefinition(" + newType.Name + "interneal key " + newType.FullQualifiedName + " abgeschlosssen");
                }
                catch (Exception)
                {
                    LOGGER.Error("Interned Key " + newType.FullQualifiedName + "ist bereits verwendet ");
                    throw;
                }

            }
            else
            {
                if (previousTypeDefinition.IsStub == false)
                {
                    throw new ArgumentException("Type '" + previousTypeDefinition.FullQualifiedName + "' is already registered ");
                }
            }
        }

        public static ITypeDefinition FindOrCreateTypeByFullQualifiedName(string fqn, ITypeFactory typeFactory = null)
        {
            LOGGER.Debug("TypeTable.FindOrCreateTypeByFullQualifiedName():" + fqn);
            ITypeDefinition typeDef = GetTypeByFullQualifiedName(fqn);
            // For an unknown name, the new definition is registered before being returned. The
            // same instance then comes back on every later call for this name until Clear, and
            // changes to it, such as clearing IsStub, are what GetAllStubTypes sees.
            if (typeDef == null)
            {
                if (typeFactory == null)
                {
                    typeDef = new TypeDefinition(); // asume a class per default
                }
                else
                {
                    typeDef = typeFactory.Create();
                }
                typeDef.FullQualifiedName = fqn;
                typeDef.IsStub = true;
                TypeTable.AddTypeDefinition(typeDef);
            }
            return typeDef;
        }


        private static ITypeDefinition GetTypeByFullQualifiedName(string fqn)
        {
            if (knownTypes.ContainsKey(fqn))
            {
                return knownTypes[fqn];
            }

            return null;
        }

        /// <summary>
        /// This is a lazy filter over the live dictionary: IsStub is read during enumeration, and
        /// registering a type while enumerating throws InvalidOperationException.
        /// </summary>
        public static IEnumerable<ITypeDefinition> GetAllStubTypes()
        {
            return knownTypes.Values.Where(t => t.IsStub);
        }

        public static IEnumerable<ITypeDefinition> GetAllTypes()
        {
            return knownTypes.Values;
        }


        // this is needed only for testing
        public static void Clear()
        {
            knownTypes.Clear();
        }
    }
}
