// Stand-in for Microsoft CCI's metadata and code model interfaces (CCI is served by no registry).
// It declares only the interfaces and members that TelreLix.Service.AstWalker.Cci uses; no metadata is read.
using System.Collections.Generic;

namespace Microsoft.Cci
{
    /// <summary>
    /// Like every member here, OperationCode returns a plain int, while in CCI
    /// IOperation.OperationCode is of the OperationCode enum type.
    /// </summary>
    public enum TypeMemberVisibility { Default = 0, Assembly = 1, Family = 2, FamilyAndAssembly = 3, FamilyOrAssembly = 4, Other = 5, Private = 6, Public = 7 }

    [System.Flags]
    public enum NameFormattingOptions { None = 0, OmitTypeArguments = 1, UseReflectionStyleForNestedTypeNames = 2 }

    public interface IName { string Value { get; } }
    public interface INamedEntity { IName Name { get; } }
    public interface IObjectWithLocations { IEnumerable<ILocation> Locations { get; } }
    public interface ILocation { IDocument Document { get; } }
    public interface IDocument : INamedEntity { }

    // units and namespaces
    public interface IAssembly : INamedEntity { string Location { get; } }
    public interface IAssemblyReference : INamedEntity { }
    public interface IModule { }
    public interface IModuleReference { }
    public interface IUnitReference { }
    public interface INamespaceDefinition : INamedEntity { }
    public interface IUnitNamespaceReference { }
    public interface INestedUnitNamespaceReference : IUnitNamespaceReference, INamedEntity { IUnitNamespaceReference ContainingUnitNamespace { get; } }
    public interface IRootUnitNamespaceReference : IUnitNamespaceReference { }
    public interface IRootUnitNamespace : INamespaceDefinition, IRootUnitNamespaceReference { }
    public interface INestedUnitNamespace : INamespaceDefinition, INestedUnitNamespaceReference { }
    public interface IUnitSetNamespace { }
    public interface IRootUnitSetNamespace { }
    public interface INestedUnitSetNamespace { }
    public interface IAliasForType { }
    public interface INamespaceAliasForType { }
    public interface INestedAliasForType { }

    // types
    public interface ITypeReference
    {
        ITypeDefinition ResolvedType { get; }
        uint InternedKey { get; }
    }

    public interface ITypeDefinition : ITypeReference
    {
        bool IsAbstract { get; }
        bool IsGeneric { get; }
        bool IsSealed { get; }
        bool IsStatic { get; }
        bool IsClass { get; }
        bool IsDelegate { get; }
        bool IsInterface { get; }
        bool IsEnum { get; }
        bool IsStruct { get; }
        bool IsValueType { get; }
        bool IsComObject { get; }
        IEnumerable<IGenericTypeParameter> GenericParameters { get; }
        IEnumerable<ITypeReference> Interfaces { get; }
        IEnumerable<ITypeReference> BaseClasses { get; }
        IEnumerable<ICustomAttribute> Attributes { get; }
    }

    public interface INamedTypeDefinition : ITypeDefinition { }
    public interface INamespaceTypeReference : ITypeReference { IUnitNamespaceReference ContainingUnitNamespace { get; } }
    /// <summary>
    /// In this stub this interface derives from no other interface, while in CCI a namespace type
    /// definition is also a named type definition.
    /// </summary>
    public interface INamespaceTypeDefinition { }
    public interface INestedTypeReference { ITypeReference ContainingType { get; } }
    public interface INestedTypeDefinition : ITypeDefinitionMember { }
    public interface IArrayTypeReference : ITypeReference { ITypeReference ElementType { get; } }
    public interface IArrayType : ITypeDefinition, IArrayTypeReference { }
    public interface IGenericTypeInstanceReference : ITypeReference { ITypeReference GenericType { get; } }
    public interface IGenericTypeInstance : ITypeDefinition, IGenericTypeInstanceReference { IEnumerable<ITypeReference> GenericArguments { get; } }
    public interface IGenericParameter { }
    public interface IGenericTypeParameter : ITypeDefinition { }
    public interface IGenericTypeParameterReference { }
    public interface IGenericMethodParameter { }
    public interface IGenericMethodParameterReference { }
    public interface IPointerTypeReference { ITypeReference TargetType { get; } }
    public interface IManagedPointerTypeReference { ITypeReference TargetType { get; } }
    public interface IFunctionPointerTypeReference { }
    public interface IModifiedTypeReference { }
    public interface ICustomAttribute { ITypeReference Type { get; } }
    public interface ICustomModifier { }
    public interface ISecurityAttribute { }

    // type members
    public interface ITypeDefinitionMember : INamedEntity
    {
        ITypeDefinition ContainingTypeDefinition { get; }
        TypeMemberVisibility Visibility { get; }
    }

    public interface IFieldReference : INamedEntity
    {
        IFieldDefinition ResolvedField { get; }
        uint InternedKey { get; }
        ITypeReference Type { get; }
        ITypeReference ContainingType { get; }
    }

    public interface IFieldDefinition : ITypeDefinitionMember, IFieldReference
    {
        bool IsReadOnly { get; }
        bool IsStatic { get; }
    }

    public interface IMethodReference : INamedEntity
    {
        IMethodDefinition ResolvedMethod { get; }
        uint InternedKey { get; }
        ITypeReference Type { get; }
    }

    public interface IMethodDefinition : ITypeDefinitionMember, IMethodReference
    {
        bool IsStatic { get; }
        bool IsAbstract { get; }
        bool IsConstructor { get; }
        bool IsGeneric { get; }
    }

    public interface IParameterDefinition : INamedEntity
    {
        ITypeReference Type { get; }
        bool IsByReference { get; }
        bool IsIn { get; }
        bool IsOut { get; }
        ushort Index { get; }
        bool IsOptional { get; }
        bool IsModified { get; }
        bool IsParameterArray { get; }
    }

    public interface IPropertyDefinition : INamedEntity
    {
        IMethodReference Setter { get; }
        IMethodReference Getter { get; }
    }

    public interface IEventDefinition { }
    public interface IGlobalFieldDefinition { }
    public interface IGlobalMethodDefinition { }
    public interface IGenericMethodInstanceReference { }
    public interface IMethodImplementation { }
    public interface IParameterTypeInformation { }
    public interface IPlatformInvokeInformation { }
    public interface IMarshallingInformation { }
    public interface IFileReference { }
    public interface IResourceReference { }
    public interface IWin32Resource { }
    public interface IMetadataExpression { }
    public interface IMetadataConstant { }
    public interface IMetadataCreateArray { }
    public interface IMetadataNamedArgument { }
    public interface IMetadataTypeOf { }

    // method bodies
    public interface IMethodBody { }
    public interface ISourceMethodBody : IMethodBody { }
    public interface IOperation { int OperationCode { get; } }
    public interface IOperationExceptionInformation { }
    public interface ILocalDefinition : INamedEntity
    {
        ITypeReference Type { get; }
        bool IsConstant { get; }
        bool IsModified { get; }
    }

    public interface IStatement { }
    public interface IBlockStatement { }
    public interface IConditionalStatement { }
    public interface ISwitchStatement { }
    public interface ISwitchCase { }
    public interface ICatchClause { }
    public interface IForEachStatement { }
    public interface IForStatement { }
    public interface IWhileDoStatement { }
    public interface IContinueStatement { }
    public interface IGotoStatement { }
    public interface IGotoSwitchCaseStatement { }
    public interface IReturnStatement { }
    public interface IReturnValue { }
    public interface IExpression { ITypeReference Type { get; } }
    public interface IMethodCall { IMethodReference MethodToCall { get; } }
    public interface IConditional { IExpression ResultIfTrue { get; } }
    public interface IAddressableExpression { object Definition { get; } }
    public interface ITargetExpression { object Definition { get; } }
    public interface IBoundExpression { object Definition { get; } }
    public interface IArrayIndexer { IExpression IndexedObject { get; } }
    public interface IThisReference { }
    public interface IAnonymousDelegate { }
}
