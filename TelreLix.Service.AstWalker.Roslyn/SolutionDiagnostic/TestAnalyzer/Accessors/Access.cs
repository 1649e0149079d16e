/*
 * Abstract base for accessors that each read one syntax tree into a string-keyed dictionary of
 * text lists. Subclasses fill it in InitDictionary and merge entries through AddToDictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    internal abstract class Access
    {
        public Dictionary<string, IEnumerable<string>> Dictionary { get; private set; }
        public abstract void InitDictionary(Microsoft.CodeAnalysis.SemanticModel sem, Microsoft.CodeAnalysis.SyntaxTree tree);
        protected Access()
        {
            Dictionary = new Dictionary<string, IEnumerable<string>>();
        }
        protected void ClearDictionary()
        {
            Dictionary.Clear();
        }
        protected void AddToDictionary(string key, IEnumerable<string> names)
        {
            // An existing non-null entry is concatenated and materialized, so [A] then [B] gives
            // [A, B]. A missing or null entry is replaced by names exactly as passed.
            Dictionary[key] = Dictionary.TryGetValue(key, out IEnumerable<string> known) && known != null ? known.Concat(names).ToList() : names;
        }
    }
}
