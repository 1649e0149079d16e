/*
 * Keeps one static registry of CciMethodDefinition objects keyed by InternalKey, shared by all
 * callers until Clear empties it. FindOrCreateMethodDefinitionByInternalKey returns an existing
 * entry or creates and stores a new one with its key set. AddMethodDefinition stores a prebuilt
 * definition and throws if its key is already present. GetMethodFullQualifiedName builds the
 * signature text used in log messages. GetAllMethods exposes the stored entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelreLix.Domain.Model.Definition;
using log4net;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    public class MethodTable
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(MethodTable));
        private static Dictionary<uint, CciMethodDefinition> knownMethods = new Dictionary<uint, CciMethodDefinition>();

        /// <summary>
        /// The new object gets its InternalKey set before it is stored, so its key and its
        /// dictionary slot always agree. Repeated calls with the same key return that one instance.
        /// </summary>
        public static CciMethodDefinition FindOrCreateMethodDefinitionByInternalKey(uint internalKey)
        {
            CciMethodDefinition result = null;
            if (ContainsMethodDefinition(internalKey))
            {
                // The Name logged here is read from the stored entry, so it shows whatever name an
                // earlier caller assigned.
                LOGGER.Debug("FindOrCreateMethodDefinitionByInternalKey(uint key) mit " + internalKey.ToString() + " gefunden hat den Name :" +
                knownMethods[internalKey].Name);

                result = knownMethods[internalKey];
            }
            else
            {
                LOGGER.Debug("FindOrCreateMethodDefinitionByInternalKey(uint key) erzeuge neue MethodDefinition mit key" + internalKey.ToString());
                result = new CciMethodDefinition();
                result.InternalKey = internalKey;

                knownMethods.Add(internalKey, result);

            }
            return result;
        }

        public static bool ContainsMethodDefinition(uint internalKey)
        {
            if (knownMethods.ContainsKey(internalKey))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public static void AddMethodDefinition(CciMethodDefinition newMethod)
        {
            // The log text is built before Debug is called, even when debug logging is off. A null
            // Parameters, ReturnType or EnclosingType therefore throws here, before the insert is
            // attempted.
            LOGGER.Debug("Adding Method " + newMethod.Name + " using full qualified name " + MethodTable.GetMethodFullQualifiedName(newMethod));
            try
            {
                // Dictionary.Add throws ArgumentException when InternalKey is already stored; the
                // catch logs it and "throw;" rethrows the same exception with its stack trace.
                knownMethods.Add(newMethod.InternalKey, newMethod);
            }
            catch (Exception ex)
            {
                LOGGER.Error("Error while inserting new method definition '" + newMethod.Name + "' with key '" + GetMethodFullQualifiedName(newMethod) + "' in Type " + newMethod.EnclosingType.FullQualifiedName + "'", ex);
                throw;
            }
        }

        /// <summary>
        /// Example: generic method Foo with parameters System.Int32 and System.String, returning
        /// System.Void, in type A.B, gives "Foo&lt;T&gt;( System.Int32 System.String
        /// ):System.Void::A.B". Without parameters it gives "Foo( ):System.Void::A.B". "&lt;T&gt;"
        /// is appended once, however many type parameters there are.
        /// </summary>
        public static string GetMethodFullQualifiedName(CciMethodDefinition method)
        {
            StringBuilder sb = new StringBuilder(method.Name);
            if (method.IsGeneric)
            {
                sb.Append("<T>");
            }
            sb.Append("( ");
            foreach (ParameterDefinition p in method.Parameters)
            {
                sb.Append(p.Type.FullQualifiedName);
                sb.Append(" ");
            }
            sb.Append("):");
            sb.Append(method.ReturnType.FullQualifiedName);
            sb.Append("::");
            sb.Append(method.EnclosingType.FullQualifiedName);
            return sb.ToString();
        }


        /// <summary>
        /// Returns the dictionary's live Values view, not a copy; adding or clearing methods while
        /// a caller enumerates it makes the enumeration throw InvalidOperationException.
        /// </summary>
        public static IEnumerable<CciMethodDefinition> GetAllMethods()
        {
            return knownMethods.Values;
        }

        internal static void Clear()
        {
            knownMethods.Clear();
        }
    }
}
