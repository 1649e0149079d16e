/*
 * Value type passed to CreateCodeModel, bundling assembly paths with a UsePDB flag.
 */
namespace TelreLix.Service.AstWalker
{
    public struct AssemblyContainer
    {
        public string[] AssemblyPaths { get; set; }

        public bool UsePDB { get; set; }
    }
}
