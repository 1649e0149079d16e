// Stand-in for Microsoft CCI's CodeTraverser (CCI is served by no registry).
// It has the TraverseChildren virtuals that the Walker of TelreLix.Service.AstWalker.Cci overrides; they visit nothing further,
// because the stand-in's namespace roots are empty.
namespace Microsoft.Cci
{
    public class CodeTraverser
    {
        public bool TraverseIntoMethodBodies { get; set; }

        public virtual void Traverse(INamespaceDefinition namespaceDefinition)
        {
            TraverseChildren(namespaceDefinition);
        }

        /// <summary>
        /// Every TraverseChildren here has an empty body, unlike CCI's CodeTraverser, whose
        /// overloads visit the node's children.
        /// </summary>
        public virtual void TraverseChildren(IAddressableExpression addressableExpression) { }
        public virtual void TraverseChildren(IAliasForType aliasForType) { }
        public virtual void TraverseChildren(IAnonymousDelegate anonymousDelegate) { }
        public virtual void TraverseChildren(IArrayIndexer arrayIndexer) { }
        public virtual void TraverseChildren(IArrayTypeReference arrayTypeReference) { }
        public virtual void TraverseChildren(IAssembly assembly) { }
        public virtual void TraverseChildren(IAssemblyReference assemblyReference) { }
        public virtual void TraverseChildren(IBlockStatement blockStatement) { }
        public virtual void TraverseChildren(IBoundExpression boundExpression) { }
        public virtual void TraverseChildren(ICatchClause catchClause) { }
        public virtual void TraverseChildren(IConditional conditional) { }
        public virtual void TraverseChildren(IConditionalStatement conditionalStatement) { }
        public virtual void TraverseChildren(IContinueStatement continueStatement) { }
        public virtual void TraverseChildren(ICustomAttribute customAttribute) { }
        public virtual void TraverseChildren(ICustomModifier customModifier) { }
        public virtual void TraverseChildren(IEventDefinition eventDefinition) { }
        public virtual void TraverseChildren(IExpression expression) { }
        public virtual void TraverseChildren(IFieldDefinition fieldDefinition) { }
        public virtual void TraverseChildren(IFieldReference fieldReference) { }
        public virtual void TraverseChildren(IFileReference fileReference) { }
        public virtual void TraverseChildren(IForEachStatement forEachStatement) { }
        public virtual void TraverseChildren(IForStatement forStatement) { }
        public virtual void TraverseChildren(IFunctionPointerTypeReference functionPointerTypeReference) { }
        public virtual void TraverseChildren(IGenericMethodInstanceReference genericMethodInstanceReference) { }
        public virtual void TraverseChildren(IGenericMethodParameter genericMethodParameter) { }
        public virtual void TraverseChildren(IGenericMethodParameterReference genericMethodParameterReference) { }
        public virtual void TraverseChildren(IGenericParameter genericParameter) { }
        public virtual void TraverseChildren(IGenericTypeInstanceReference genericTypeInstanceReference) { }
        public virtual void TraverseChildren(IGenericTypeParameter genericTypeParameter) { }
        public virtual void TraverseChildren(IGenericTypeParameterReference genericTypeParameterReference) { }
        public virtual void TraverseChildren(IGlobalFieldDefinition globalFieldDefinition) { }
        public virtual void TraverseChildren(IGlobalMethodDefinition globalMethodDefinition) { }
        public virtual void TraverseChildren(IGotoStatement gotoStatement) { }
        public virtual void TraverseChildren(IGotoSwitchCaseStatement gotoSwitchCaseStatement) { }
        public virtual void TraverseChildren(ILocalDefinition localDefinition) { }
        public virtual void TraverseChildren(IManagedPointerTypeReference managedPointerTypeReference) { }
        public virtual void TraverseChildren(IMarshallingInformation marshallingInformation) { }
        public virtual void TraverseChildren(IMetadataConstant metadataConstant) { }
        public virtual void TraverseChildren(IMetadataCreateArray metadataCreateArray) { }
        public virtual void TraverseChildren(IMetadataExpression metadataExpression) { }
        public virtual void TraverseChildren(IMetadataNamedArgument metadataNamedArgument) { }
        public virtual void TraverseChildren(IMetadataTypeOf metadataTypeOf) { }
        public virtual void TraverseChildren(IMethodBody methodBody) { }
        public virtual void TraverseChildren(IMethodCall methodCall) { }
        public virtual void TraverseChildren(IMethodDefinition methodDefinition) { }
        public virtual void TraverseChildren(IMethodImplementation methodImplementation) { }
        public virtual void TraverseChildren(IModifiedTypeReference modifiedTypeReference) { }
        public virtual void TraverseChildren(IModule module) { }
        public virtual void TraverseChildren(IModuleReference moduleReference) { }
        public virtual void TraverseChildren(INamespaceAliasForType namespaceAliasForType) { }
        public virtual void TraverseChildren(INamespaceDefinition namespaceDefinition) { }
        public virtual void TraverseChildren(INamespaceTypeDefinition namespaceTypeDefinition) { }
        public virtual void TraverseChildren(INamespaceTypeReference namespaceTypeReference) { }
        public virtual void TraverseChildren(INestedAliasForType nestedAliasForType) { }
        public virtual void TraverseChildren(INestedTypeDefinition nestedTypeDefinition) { }
        public virtual void TraverseChildren(INestedTypeReference nestedTypeReference) { }
        public virtual void TraverseChildren(INestedUnitNamespace nestedUnitNamespace) { }
        public virtual void TraverseChildren(INestedUnitNamespaceReference nestedUnitNamespaceReference) { }
        public virtual void TraverseChildren(INestedUnitSetNamespace nestedUnitSetNamespace) { }
        public virtual void TraverseChildren(IOperation operation) { }
        public virtual void TraverseChildren(IOperationExceptionInformation operationExceptionInformation) { }
        public virtual void TraverseChildren(IParameterDefinition parameterDefinition) { }
        public virtual void TraverseChildren(IParameterTypeInformation parameterTypeInformation) { }
        public virtual void TraverseChildren(IPlatformInvokeInformation platformInvokeInformation) { }
        public virtual void TraverseChildren(IPointerTypeReference pointerTypeReference) { }
        public virtual void TraverseChildren(IPropertyDefinition propertyDefinition) { }
        public virtual void TraverseChildren(IResourceReference resourceReference) { }
        public virtual void TraverseChildren(IReturnStatement returnStatement) { }
        public virtual void TraverseChildren(IReturnValue returnValue) { }
        public virtual void TraverseChildren(IRootUnitNamespace rootUnitNamespace) { }
        public virtual void TraverseChildren(IRootUnitNamespaceReference rootUnitNamespaceReference) { }
        public virtual void TraverseChildren(IRootUnitSetNamespace rootUnitSetNamespace) { }
        public virtual void TraverseChildren(ISecurityAttribute securityAttribute) { }
        public virtual void TraverseChildren(IStatement statement) { }
        public virtual void TraverseChildren(ISwitchCase switchCase) { }
        public virtual void TraverseChildren(ISwitchStatement switchStatement) { }
        public virtual void TraverseChildren(ITargetExpression targetExpression) { }
        public virtual void TraverseChildren(ITypeDefinition typeDefinition) { }
        public virtual void TraverseChildren(ITypeDefinitionMember typeDefinitionMember) { }
        public virtual void TraverseChildren(ITypeReference typeReference) { }
        public virtual void TraverseChildren(IUnitNamespaceReference unitNamespaceReference) { }
        public virtual void TraverseChildren(IUnitReference unitReference) { }
        public virtual void TraverseChildren(IUnitSetNamespace unitSetNamespace) { }
        public virtual void TraverseChildren(IWhileDoStatement whileDoStatement) { }
        public virtual void TraverseChildren(IWin32Resource win32Resource) { }
    }
}
