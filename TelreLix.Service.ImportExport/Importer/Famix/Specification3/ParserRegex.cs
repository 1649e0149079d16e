/*
 * Builds the three token patterns the Parser tests. An attribute name is a letter followed by
 * letters or digits: name matches, id: does not. An element name is two such words joined by a
 * single dot, like FAMIX.Class, and an integer is a run of digits with no sign. The Regex objects
 * are built once in the constructor, so setting a pattern string afterwards does not change them.
 */
using System;
using System.Text.RegularExpressions;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    public class ParserRegex
    {
        public ParserRegex()
        {
            this.AttributeNodePattern = "^[a-zA-Z][a-zA-Z0-9]*$";
            this.AttributeNodeName = new Regex(this.AttributeNodePattern);

            this.ElementNodePattern = "^[a-zA-Z][a-zA-Z0-9]*\\.[a-zA-Z][a-zA-Z0-9]*$";
            this.ElementNode = new Regex(this.ElementNodePattern);

            this.IntPattern = "^[0-9]+$";
            this.Integer = new Regex(this.IntPattern);
        }
        public String IntPattern
        {
            get;
            set;
        }
        public Regex Integer
        {
            get;
            set;
        }


        public String AttributeNodePattern
        {
            get;
            set;
        }
        public Regex AttributeNodeName
        {
            get;
            set;
        }

        public String ElementNodePattern
        {
            get;
            set;
        }
        public Regex ElementNode
        {
            get;
            set;
        }

    }
}
