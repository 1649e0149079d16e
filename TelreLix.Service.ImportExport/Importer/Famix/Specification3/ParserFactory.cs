using System.IO;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using System;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    public class ParserFactory
    {
        /// <summary>
        /// This method creates a Parser and fills it with the parameters
        /// </summary>
        /// <param name="source">The source to be parsed</param>
        public static IMseParser CreateParser(String source, StreamReader streamReader)
        {
            // Neither argument is checked here; a null source or reader is assigned as given, and
            // callers see only the IMseParser interface.
            Parser parser = new Parser();
            parser.Source = source;
            parser.FamixStreamReader = streamReader;
            
            return parser;
        }
    }
}
