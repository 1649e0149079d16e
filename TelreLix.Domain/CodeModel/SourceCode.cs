namespace TelreLix.Domain.CodeModel
{
    /// <summary>
    /// Source code of a type, with its language and where it came from.
    /// </summary>
    public class SourceCode
    {
        /// <summary>
        /// This is a plain holder; nothing here validates or links the three values.
        /// </summary>
        public string Code { get; set; }

        public Language CodeLanguage { get; set; }

        public Source SourceOfCode { get; set; }
    }
}
