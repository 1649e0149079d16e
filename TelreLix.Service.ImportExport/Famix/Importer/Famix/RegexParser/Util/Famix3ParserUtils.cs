/*
 * Extracts numeric reference ids from Famix entry text, where a reference appears as a clause such
 * as (container (ref: 42)). Each reader first does a cheap substring test for the clause name,
 * then takes the first regex match of the clause pattern. It strips the outer parentheses and
 * parses the number after the colon. A missing clause gives null, and a clause whose number cannot
 * be parsed is reported as a Famix3ParserException carrying the whole content string.
 */
using System;
using System.Text.RegularExpressions;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Util
{
    public class Famix3ParserUtils
    {
        /// <summary>
        /// Matches a sourceAncor reference clause together with any whitespace after it; none of
        /// the readers in this class use it.
        /// </summary>
        public const string SOURCE_ANCOR_PATTERN = @"\(sourceAncor\s*\(ref:\s*\d*\s*\)\s*\)\s*";

        /// <summary>
        /// The plain clause names serve only for the Contains pre-checks; the patterns do the
        /// actual matching.
        /// </summary>
        private const string CONTAINER = "container";
        /// <summary>
        /// \d* also accepts an empty number, so "(container (ref: ))" matches and then fails in
        /// int.Parse.
        /// </summary>
        public const string CONTAINER_PATTERN = @"\(container\s*\(ref:\s*\d*\s*\)\s*\)";

        private const string PARENT_TYPE = "parentType";
        public const string PARENT_TYPE_PATTERN = @"\(parentType\s*\(ref:\s*\d*\s*\)\s*\)";

        private const string DECLARED_TYPE = "declaredType";
        public const string DECLARED_TYPE_PATTERN = @"\(declaredType\s*\(ref:\s*\d*\s*\)\s*\)";

        private const string SUBCLASS = "subclass";
        public const string SUBCLASS_PATTERN = @"\(subclass\s*\(ref:\s*\d*\s*\)\s*\)";

        private const string SUPERCLASS = "superclass";
        public const string SUPERCLASS_PATTERN = @"\(superclass\s*\(ref:\s*\d*\s*\)\s*\)";

        /// <summary>
        /// Trace for "(container (ref: 42))": Substring drops the first and last characters to
        /// leave "container (ref: 42)", and Split on ':' gives " 42)". Trimming and removing ")"
        /// then leaves "42", which parses to 42. If several container clauses exist, only the first
        /// is read.
        /// </summary>
        public static int? GetContainerRefFromContentString(string contentString)
        {
            if (!contentString.Contains(CONTAINER)) return null;

            string containerId = Regex.Match(contentString, CONTAINER_PATTERN).ToString().Trim();
            // An empty match means the name occurred without a well-formed clause. Returning null
            // here keeps Substring from being called with a negative length.
            if (containerId.Length == 0) return null;
            containerId = containerId.Substring(1, containerId.Length - 2).Trim();

            try
            {
                return int.Parse(containerId.Split(':')[1].Trim().Replace(")", ""));
            }
            catch (Exception)
            {
                // Any parse failure, including an empty or out-of-range number, is rethrown as
                // Famix3ParserException without the original exception attached.
                throw new Famix3ParserException(string.Format("Could not extract container ref id from '{0}'", contentString));
            }
        }

        public static int? GetParentTypeRefFromContentString(string contentString)
        {
            if (!contentString.Contains(PARENT_TYPE)) return null;

            string parentTypeId = Regex.Match(contentString, PARENT_TYPE_PATTERN).ToString().Trim();
            if (parentTypeId.Length == 0) return null;
            parentTypeId = parentTypeId.Substring(1, parentTypeId.Length - 2).Trim();

            try
            {
                return int.Parse(parentTypeId.Split(':')[1].Trim().Replace(")", ""));
            }
            catch (Exception)
            {
                throw new Famix3ParserException(string.Format("Could not extract parentType ref id from '{0}'", contentString));
            }
        }

        /// <summary>
        /// Unlike the container, parentType and declaredType readers, this one has no empty-match
        /// check. Content that contains "subclass" without a matching clause reaches Substring with
        /// length -2 and throws ArgumentOutOfRangeException outside the try block.
        /// </summary>
        public static int? GetSubclassRefFromContentString(string contentString)
        {
            if (!contentString.Contains(SUBCLASS)) return null;

            string typeId = Regex.Match(contentString, SUBCLASS_PATTERN).ToString().Trim();
            typeId = typeId.Substring(1, typeId.Length - 2).Trim();

            try
            {
                return int.Parse(typeId.Split(':')[1].Trim().Replace(")", ""));
            }
            catch (Exception)
            {
                throw new Famix3ParserException(string.Format("Could not extract subclass ref id from '{0}'", contentString));
            }
        }

        /// <summary>
        /// Same steps as the subclass reader, including the absence of an empty-match check before
        /// Substring.
        /// </summary>
        public static int? GetSuperclassRefFromContentString(string contentString)
        {
            if (!contentString.Contains(SUPERCLASS)) return null;

            string typeId = Regex.Match(contentString, SUPERCLASS_PATTERN).ToString().Trim();
            typeId = typeId.Substring(1, typeId.Length - 2).Trim();
            try
            {
                return int.Parse(typeId.Split(':')[1].Trim().Replace(")", ""));
            }
            catch (Exception)
            {
                throw new Famix3ParserException(string.Format("Could not extract superclass ref id from '{0}'", contentString));
            }
        }
        public static int? GetDeclaredTypeRefFromContentString(string contentString)
        {
            return GetRefFromContentString(DECLARED_TYPE, DECLARED_TYPE_PATTERN, contentString);
        }

        /// <summary>
        /// Shared form of the readers above, parameterised by clause name and pattern, with the
        /// clause name included in the error message. In this class only the declaredType reader
        /// uses it.
        /// </summary>
        private static int? GetRefFromContentString(string typeOfRef, string patternOfRef, string contentString)
        {
            if (!contentString.Contains(typeOfRef)) return null;

            string typeId = Regex.Match(contentString, patternOfRef).ToString().Trim();
            if (typeId.Length == 0) return null;
            typeId = typeId.Substring(1, typeId.Length - 2).Trim();
            try
            {
                return int.Parse(typeId.Split(':')[1].Trim().Replace(")", ""));
            }
            catch (Exception)
            {
                throw new Famix3ParserException(string.Format("Could not extract '{0}' ref id from '{1}'", typeOfRef, contentString));
            }
        }
    }
}
