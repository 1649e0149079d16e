/*
 * Mutable snapshot of where an MSE parser currently is: the source, line, last two tokens and last
 * two parser states, plus a free-text Info field. UpdateState keeps the two state properties in
 * step, and ToString renders everything as a multi-line report for diagnostics.
 */
namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{
    public class ParserStatus : IMseParserStatus
    {
        public string Info { get; set; }
        public string Source { get; set; }
        public int LineNumber { get; set; }
        public string Line { get; set; }
        public string CurrentToken { get; set; }
        public string PreviousToken { get; set; }

        public ParserStates CurrentParserState { get; set; }

        public ParserStates PreviousParserState { get; set; }

        public string CurrentState
        {
            get { return CurrentParserState.ToString(); }
        }

        public string PreviousState
        {
            get { return PreviousParserState.ToString(); }
        }

        /// <summary>
        /// Shifts the current state into previous before storing the new one, so calling
        /// UpdateState(A) and then UpdateState(B) leaves Current as B and Previous as A; assigning
        /// CurrentParserState directly skips this shift.
        /// </summary>
        public void UpdateState(ParserStates newParserState)
        {
            PreviousParserState = CurrentParserState;
            CurrentParserState = newParserState;
        }
        
        /// <summary>
        /// The report begins with an empty line and gives each field its own labelled line; null
        /// strings add only their label, and the states print as enum names.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder ps = new System.Text.StringBuilder();
            ps.AppendLine();
            ps.Append("Info: ");
            ps.Append(Info);
            ps.AppendLine();
            ps.Append("Source: ");
            ps.Append(Source);
            ps.AppendLine();
            ps.Append("Line number: ");
            ps.Append(LineNumber);
            ps.AppendLine();
            ps.Append("Line: ");
            ps.Append(Line);
            ps.AppendLine();
            ps.Append("CurrentToken: ");
            ps.Append(CurrentToken);
            ps.AppendLine();
            ps.Append("PreviousToken: ");
            ps.Append(PreviousToken);
            ps.AppendLine();
            ps.Append("CurrentParserState: ");
            ps.Append(CurrentParserState);
            ps.AppendLine();
            ps.Append("PreviousParserState: ");
            ps.Append(PreviousParserState);
            ps.AppendLine();

            return ps.ToString();
        }
    }
}
