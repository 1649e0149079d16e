/*
 * Declares one Visit overload per kind of code model element, from the whole model down to local
 * variables.
 */
namespace TelreLix.Domain.Model.Definition
{
    public interface ICodeModelVisitor
    {
        void Visit(ICodeModel codeModel);
        void Visit(ISystemDefinition systemDefinition);
        void Visit(INamespaceDefinition nameSpaceDefinition);
        /// <summary>
        /// Takes every type definition, not only classes, whatever the parameter name says.
        /// </summary>
        void Visit(ITypeDefinition classDefinition);
        void Visit(IFieldDefinition memberDefinition);
        void Visit(IMethodDefinition methodDefinition);
        void Visit(IParameterDefinition parameterDefinition);
        void Visit(ILocalVariableDefinition localVariableDefinition);
    }
}
