/*
 * Answers disharmony questions about types and methods from metric values already stored on them,
 * using keys from TelreLixDefinitions; nothing is computed here.
 */
using System.Linq;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;

namespace TelreLix.Domain.CodeModel.Utility
{
    public class DisharmonyUtility
    {
        /// <summary>
        /// Both private helpers return false, so this reduces to a type that is a data class and
        /// also has at least one brain method.
        /// </summary>
        public static bool HasMultipleDisharmonies(ITypeDefinition typeDefinition)
        {
            return HasMultipleDifferentMethodDisharmonies(typeDefinition) ||
                   HasMultipleTypeDisharmonies(typeDefinition) ||
                   (HasMethodDisharmony(typeDefinition) &&
                    HasTypeDisharmony(typeDefinition));
        }

        public static bool HasTypeDisharmony(ITypeDefinition typeDefinition)
        {
            return IsDataClass(typeDefinition);
        }

        private static bool HasMultipleTypeDisharmonies(ITypeDefinition typeDefinition)
        {
            return false;
        }

        private static bool HasMultipleDifferentMethodDisharmonies(ITypeDefinition typeDefinition)
        {
            return false;
        }

        /// <summary>
        /// The float is truncated toward zero before comparing, so 0.9 counts as no brain methods
        /// while 1.0 counts as one.
        /// </summary>
        public static bool HasBrainMethods(ITypeDefinition typeDefinition)
        {
            return (int) typeDefinition.GetFloatMetricValue(TelreLixDefinitions.TYPE_NUMBER_OF_BRAIN_METHODS) > 0;
        }

        public static bool HasMethodDisharmony(ITypeDefinition typeDefinition)
        {
            // Uses each method's own flag, not the type's count metric; a type with no methods
            // yields false.
            return typeDefinition.Methods.Any(m => HasDisharmonies(m));
        }

        public static bool HasDisharmonies(IMethodDefinition methodDefinition)
        {
            return IsBrainMethod(methodDefinition);
        }

        public static bool IsBrainMethod(IMethodDefinition methodDefinition)
        {
            return methodDefinition.GetBoolMetricValue(TelreLixDefinitions.METHOD_BRAIN_METHOD_DISHARMONY);
        }

        public static bool IsDataClass(ITypeDefinition typeDefinition)
        {
            return typeDefinition.GetBoolMetricValue(TelreLixDefinitions.TYPE_IS_DATA_CLASS);
        }
    }
}
