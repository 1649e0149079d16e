using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Represents a parameter passed to a method, a catch variable of a try-catch block, a setter, a lambda expression.
    /// </summary>
    public interface IParameterDefinition : INamedCodeModelElement
    {
        ITypeDefinition Type { get; set; }

        /// <summary>
        /// Method where the variable is declared.
        /// </summary>
        IMethodDefinition EnclosingMethod { get; set; }
        
        bool IsOptional { get; set; }
        
        bool IsRef { get; set; }
        
        bool IsOut { get; set; }
        
        bool IsParamArray { get; set; }
        
        /// <summary>
        /// Held as object so a default of any parameter type fits; value types are boxed.
        /// </summary>
        object DefaultValue { get; set; }
        
        /// <summary>
        /// A ushort, so Position is never negative and its maximum is 65535.
        /// </summary>
        ushort Position { get; set; }

        void AddTypeDefinition(ITypeDefinition typeDefinition);
        
        IPropertyDefinition EnclosingProperty { get; set; }
    }
}
