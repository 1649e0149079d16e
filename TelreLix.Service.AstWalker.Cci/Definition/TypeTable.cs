/*
 * Keeps a single static registry that maps unsigned internal keys to CciTypeDefinition objects,
 * shared by all callers until Clear empties it. Callers obtain types through
 * FindOrCreateTypeByInternalKey, which returns the entry already held for a key or registers a new
 * placeholder flagged as a stub. Stub entries can then be listed separately from all registered
 * types.
 */
using log4net;
using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    public class TypeTable
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(TypeTable));

        /// <summary>
        /// Holds at most one definition per InternalKey.
        /// </summary>
        private static Dictionary<uint, CciTypeDefinition> knownTypes = new Dictionary<uint, CciTypeDefinition>();

        private static void AddTypeDefinition(CciTypeDefinition newType)
        {
            LOGGER.Debug("AddTypeDefinition(" + newType.FullQualifiedName + ") is being called, isStub = " + newType.IsStub + " ,isInterface " + newType.IsInterface);
            CciTypeDefinition type = GetTypeByInternalKey(newType.InternalKey);

            if (type == null)
            {
                try
                {
                    knownTypes.Add(newType.InternalKey, newType);
                    LOGGER.Debug("AddTypeDefinition(" + newType.Name + "interneal key " + newType.InternalKey.ToString() + " abgeschlosssen");
                }
                catch (System.Exception)
                {
                    LOGGER.Error("Interned Key " + newType.InternalKey + "ist bereits verwendet ");
                    throw;
                }
            }
            else
            {
                // An existing stub is kept and newType is not stored; an existing non-stub makes
                // the call throw.
                if(type.IsStub == false)
                {
                    throw new ArgumentException("Type '" + type.FullQualifiedName + "' is already registered ");
                }
            }
        }

        /// <summary>
        /// Example: key 7 absent creates, stores and returns a stub with InternalKey 7; a later
        /// call with 7 returns that same object.
        /// </summary>
        public static CciTypeDefinition FindOrCreateTypeByInternalKey(uint key)
        {
            LOGGER.Debug("TypeTable.FindOrCreateTypeByInternalKey() , key of type is " + key.ToString());
            
            CciTypeDefinition type = GetTypeByInternalKey(key);

            if (type == null)
            {
                type = new CciTypeDefinition();
                type.InternalKey = key;
                type.IsStub = true;
                AddTypeDefinition(type);
            }
            
            return type;
        }

        private static CciTypeDefinition GetTypeByInternalKey(uint key)
        {
            LOGGER.Debug("GetTypeByInternalKey(uint key) mit " + key + " collection elemente " + knownTypes.Count.ToString());

            // Returns null rather than throwing when the key is absent, which the callers rely on
            // to decide whether to insert.
            if (knownTypes.ContainsKey(key))
            {
                LOGGER.Debug("GetTypeByInternalKey(uint key) mit " + key + " gefunden hat den Name :" + knownTypes[key].Name);
                return knownTypes[key];
            }
            else
            {
                LOGGER.Debug("GetTypeByInternalKey(uint key) mit " + key + " NICHT gefunden");
                return null;
            }
        }

        /// <summary>
        /// Copies matching entries into a new list, so later changes to the table do not alter the
        /// returned result.
        /// </summary>
        public static IEnumerable<TypeDefinition> GetAllStubTypes()
        {
            IList<TypeDefinition> stubHolder = new List<TypeDefinition>();
            foreach (TypeDefinition td in knownTypes.Values)
            {
                if(td.IsStub)
                {
                    stubHolder.Add(td);
                }
            }
            return stubHolder;
        }

        public static IEnumerable<TypeDefinition> GetAllTypes()
        {
            // Returns the dictionary's live value collection, so later additions or Clear show
            // through it.
            return knownTypes.Values;
        }

        internal static void Clear()
        {
            knownTypes.Clear();
        }
    }
}
