/*
 * Named entry tied to one type definition; TypeDefinition keeps these in a list.
 */
namespace TelreLix.Domain.Model
{
    public interface IAttribute
    {
        string Name { get; set; }
        ITypeDefinition TypeDefinition { get; set; }

    }
}
