/*
 * A mutable name and type pair implementing IAttribute, without behavior.
 */
namespace TelreLix.Domain.Model
{
    public class Attribute : IAttribute
    {
        public string Name { get; set; }
        public ITypeDefinition TypeDefinition { get; set; }
    }
}
