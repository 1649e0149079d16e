using System.Collections.Generic;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    public interface IPropertyDefinition : INamedCodeModelElement
    {
        /// <summary>
        /// The flags are read-only while Getter and Setter are settable, so the implementation
        /// decides how the flags are derived.
        /// </summary>
        bool HasSetter { get; }
        bool HasGetter { get; }

        ITypeDefinition EnclosingType { get; set; }

        /// <summary>
        /// Parameters of the getter or setter of the property. 
        /// 
        /// Implicit parameters such as value or key are not included.
        /// </summary>
        ICollection<IParameterDefinition> Parameters { get; }
        /// <summary>
        /// Implicit value or key parameters are not added here.
        /// </summary>
        void AddParameterDefinitionWithTypeDependency(IParameterDefinition parameterDefinition);

        IMethodDefinition Getter { get; set; }
        IMethodDefinition Setter { get; set; }
        
        void AddGetMethodDefinition(IMethodDefinition methodDefinition);
        void AddSetMethodDefinition(IMethodDefinition methodDefinition);
    }
}
