/*
 * Namespace entry that takes its id and name from raw FAMIX namespace text through the parser's
 * static helpers.
 */
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser
{
    class FamixImportNamespaceDefinition : NamespaceDefinition
    {
        public string ParentNamespaceName { get; set; }

        public FamixImportNamespaceDefinition(string namespaceDefinitionString)
        {
            FamixId = Famix3Parser.GetIdFromContentString(namespaceDefinitionString);
            Name = Famix3Parser.GetNameFromContentString(namespaceDefinitionString);

            // The parent name is everything before the last "::", e.g. "A::B::C" gives "A::B".
            // Without "::" it stays null.
            if (Name.Contains("::"))
            {
                var lastNamespaceSeperator = Name.LastIndexOf("::");
                ParentNamespaceName = Name.Substring(0, lastNamespaceSeperator);
            }
        }
    }
}
