/*
 * A separate exception type that callers can catch apart from other exceptions. It carries a
 * message and, optionally, the exception that caused it.
 */
using System;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser
{
    public class Famix3ParserException : Exception
    {
        public Famix3ParserException(string message) : base(message)
        {
        }

        public Famix3ParserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
