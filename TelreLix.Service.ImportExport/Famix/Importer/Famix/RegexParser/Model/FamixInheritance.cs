/*
 * Holds one FAMIX inheritance entry parsed from its text: the entry's own id and the ids of the
 * subclass and superclass it links.
 */
using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Util;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Model
{
    class FamixInheritance
    {
        public virtual int FamixId
        {
            get;
            set;
        }

        public virtual int Subclass
        {
            get;
            set;
        }

        public virtual int Superclass
        {
            get;
            set;
        }

        /// <summary>
        /// The same entry string is scanned three times, once for each value, by the parser
        /// helpers.
        /// </summary>
        public FamixInheritance(string typeInheritanceDefinitionContent)
        {
            this.FamixId = Famix3Parser.GetIdFromContentString(typeInheritanceDefinitionContent);
            this.Subclass = (int)Famix3ParserUtils.GetSubclassRefFromContentString(typeInheritanceDefinitionContent);
            this.Superclass = (int)Famix3ParserUtils.GetSuperclassRefFromContentString(typeInheritanceDefinitionContent);
        }
    }
}
