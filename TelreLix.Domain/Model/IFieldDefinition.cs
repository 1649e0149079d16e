using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Represents a type member: method, variable, property, etc.
    /// </summary>
    public interface IFieldDefinition : INamedCodeModelElement
    {
        ITypeDefinition Type { get; set; }
        MemberVisibility Visibility { get; set; }

        /// <summary>
        /// The type definition where this member is defined.
        /// </summary>
        ITypeDefinition EnclosingType { get; set; }

        /// <summary>
        /// IsStatic and IsReadOnly are independent flags; a static read-only field has both true.
        /// </summary>
        bool IsStatic { get; set; }

        bool IsReadOnly { get; set; }

        /// <summary>
        /// This is an entry point separate from setting Type directly.
        /// </summary>
        void AddTypeDefinition(ITypeDefinition typeDefinition);
    }
}
