using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    /// <summary>
    /// This class is the lexer. It readsthe MSE-Stream and transforms it to MSE-tokens.
    /// Lexer is storng the current line number of the MSE-File for error reporting and debugging.
    /// </summary>
    public class Lexer : IMseLexer, IEnumerable, IEnumerator
    {
        /// <summary>
        /// Tokens of the current line only. A new enumerator replaces it each time a line is read.
        /// </summary>
        private IEnumerator<string> enumerator;
        private bool endOfTokens;

        private StringBuilder completeString; //Can be null
        private bool stringStart;
        private bool stringAvailable;

        public int LineNumber { get; set; }

        public TextReader TextReader { get; set; }

        /// <summary>
        /// Reads the next line, truns it into a a enumerator of tokens and stores it in isntance variabel enumerator.
        /// </summary>
        private void ReadLine()
        {
            string line = this.TextReader.ReadLine();
            // Also counts the final read that returns null, so at end of input LineNumber is one
            // past the last line.
            this.LineNumber++;
            
            if (line != null)
            {
                // The capture group keeps the delimiters as tokens, and empty strings appear
                // between adjacent delimiters. Example: "(FAMIX.Class (id: 1))" gives "", "(",
                // "FAMIX.Class", " ", "", "(", "id:", " ", "1", ")", "", ")", "".
                string[] tokenArray = System.Text.RegularExpressions.Regex.Split(line, "(\\(|\\)|\\ |\\t|')");
                List<string> tokens = new List<string>(tokenArray);
                this.enumerator = tokens.GetEnumerator();
            }
            else
            {
                // End of input: an empty enumerator plus endOfTokens makes MoveNext return false.
                this.enumerator = Enumerable.Empty<string>().GetEnumerator();
                this.endOfTokens = true;
            }

            
            
        }

        /// <summary>
        /// Returns the lexer itself, so it can be enumerated only once; Reset is not supported.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (this.enumerator == null)
            {
                this.ReadLine();                
            }
            return this;
        }

        /// <summary>
        /// A quoted string comes out as three tokens: "'", then the text between the quotes, then
        /// the closing "'". Example: 'a b' gives "'", "a b", "'", and '' gives "'", "", "'".
        /// </summary>
        public bool MoveNext()
        {
            if (this.stringStart == true)
            {
                this.stringStart = false;                
                return true;
            }
            else if (this.stringAvailable == true)
            {
                this.stringAvailable = false;                
                return true;
            }
            else
            {
                // Starts as a space so the loop runs at least once. Empty tokens, single spaces
                // and tabs are skipped.
                string t = " ";

                while (t.Length == 0 || t.Equals(" ") || t.StartsWith("\t")) // Skip whitespace and tab
                {
                    if (this.enumerator.MoveNext())
                    {
                        t = this.enumerator.Current;                        
                        if (t.Equals("'")) //String detected: TextStart
                        {
                            this.stringStart = true;

                            string s = "";
                            this.completeString = new StringBuilder();

                            while (!s.Equals("'"))
                            {
                                if (this.enumerator.MoveNext()) // No string end yet                                
                                {
                                    s = this.enumerator.Current; // Read from Exisitng line       
                                    if (!s.Equals("'"))
                                    {
                                        this.completeString.Append(s);
                                    }
                                }
                                else
                                {
                                    // Read next line string end or end of file
                                    this.ReadLine();
                                    if (this.endOfTokens)
                                    {
                                        return false;
                                    }
                                    // Text spanning lines gets "\n" at each line break. A quote
                                    // left open at end of file ends enumeration, and the partial
                                    // text is dropped.
                                    this.completeString.Append("\n"); // the string goes on in the next line
                                }
                            }

                            this.stringAvailable = true;
                        }                        
                    }
                    else
                    { // Current line is exhausted. Load new.           

                        this.ReadLine();
                        if (this.endOfTokens)
                        {
                            return false;
                        }

                    }
                }
            }
            return true;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Provides the next token
        /// </summary>
        public object Current
        {
            get 
            {
                // The collected text is trimmed, so leading and trailing blanks and line breaks
                // inside the quotes are lost.
                if (this.stringStart == false && this.stringAvailable == true)
                {
                    return this.completeString.ToString().Trim();
                }
                else if (this.stringStart == true && this.stringAvailable == true)
                {
                    return "\'";
                }
                else
                {
                    return this.enumerator.Current;
                }
                
            }
        }
    }
}
