/*
 * Builds and caches model type entries from Microsoft CCI type references and definitions, keyed
 * by each type's interned key in TypeTable, so that every CCI type maps to one shared
 * CciTypeDefinition. The two FindOrCreateTypeByInternalKey overloads are the entry points. A first
 * visit fills in names, flags, kind, interfaces, base class, generic parameters and the enclosing
 * namespace or type. Several of those steps call back into the same overloads, so building one
 * type can pull in its base types, interfaces, containing types and generic arguments. Each
 * entry's IsNew flag is cleared before any of that recursion starts, so a cycle stops at the entry
 * that is already registered.
 */
using log4net;
using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci.Definition;
using System.Collections.Generic;
using System.Linq;
using ITypeDefinition = Microsoft.Cci.ITypeDefinition;

namespace TelreLix.Service.AstWalker.Cci
{
    /// <summary>
    /// Owns the per-type population logic; NamespaceCreator supplies the namespaces that
    /// namespace-level types are attached to.
    /// </summary>
    public class TypeCreator : AbstractModelArtifactCreator
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(TypeCreator));

        /// <summary>
        /// Resolves a type's containing unit namespace into a model namespace in
        /// SetContainingArtifact.
        /// </summary>
        private NamespaceCreator namespaceCreator;

        public TypeCreator(
            ICodeModel model,
            SystemDefinition system,
            NamespaceCreator namespaceCreator
            ) : base(model, system)
        {
            this.namespaceCreator = namespaceCreator;
        }

        /// <summary>
        /// Entry point for a bare reference: a reference whose resolved type has a nonzero key is
        /// handed to the definition overload, otherwise a lighter entry is built from the reference
        /// alone, without kind, visibility, interfaces or base class.
        /// </summary>
        public CciTypeDefinition FindOrCreateTypeByInternalKey(ITypeReference astTypeReferenceDef)
        {
            //
            // we create arrays for the produces code, they cannot be handled by type manipulation as they should be
            // this is a workaround for Roslyn mostly
            //
            if (astTypeReferenceDef is IArrayTypeReference)
            {
                // An array maps to its element type's entry, so int[] and int share one model
                // type.
                IArrayTypeReference arrayReference = astTypeReferenceDef as IArrayTypeReference;
                astTypeReferenceDef = arrayReference.ElementType;
            }

            CciTypeDefinition type;

            if (astTypeReferenceDef.ResolvedType.InternedKey != 0)
            {
                //
                // the full definition of the type has been constructed
                // use it
                //
                type = FindOrCreateTypeByInternalKey(astTypeReferenceDef.ResolvedType);
            }
            else
            {
                // TypeTable hands back the entry for this key; IsNew tells whether it still has to
                // be filled in.
                type = TypeTable.FindOrCreateTypeByInternalKey(astTypeReferenceDef.InternedKey);

                if (type.IsNew)
                {
                    // Cleared before SetContainingArtifact, which can recurse into a containing
                    // type that refers back to this one; the flag makes that second visit return
                    // the entry as it stands.
                    type.IsNew = false;
                    type.FullQualifiedName = GetFullQualifiedTypeName(astTypeReferenceDef);
                    type.Owner = model;

                    // Only the exact name System.Exception is flagged here; subclasses get the
                    // flag through SetSuperType.
                    if (type.FullQualifiedName.Equals("System.Exception"))
                    {
                        type.IsException = true;
                    }

                    type.Name = GetTypeName(astTypeReferenceDef);
                    type.InternalKey = astTypeReferenceDef.InternedKey;
                    SetContainingArtifact(type, astTypeReferenceDef);

                    // Registered in the model's type group only once, on the first visit.
                    model.AddTypeToTypeGroup(type);
                }
            }
            return type;
        }

        /// <summary>
        /// Find a Model type definition from an AST types
        ///
        /// NOTA: this function is missing one big piece of type description: constructed types. For instance
        /// List<X> is a constructed type.
        /// </summary>
        /// <param name="astTypeDef">AST type definition</param>
        /// <returns>The corresponding Model definition</returns>
        public CciTypeDefinition FindOrCreateTypeByInternalKey(ITypeDefinition astTypeDef)
        {
            // Working copy, because for arrays the element type is analysed in place of the array
            // type.
            ITypeDefinition astTypeDefinition = astTypeDef;
            //
            // we create arrays for the produces code, they cannot be handled by type manipulation as they should be
            // this is a workaround for Roslyn mostly
            //
            if (astTypeDef is IArrayType)
            {
                IArrayType arrayReference = astTypeDef as IArrayType;
                astTypeDefinition = arrayReference.ElementType.ResolvedType;
            }

            LOGGER.Debug("FindOrCreateTypeByInternalKey Type is '"
                + GetFullQualifiedTypeName(astTypeDefinition)
                + "' key = " + astTypeDefinition.InternedKey.ToString() + " generic?" + astTypeDefinition.IsGeneric.ToString());

            //
            // this type may have been already analysed, we don't want to analyse its description a second time
            //
            CciTypeDefinition type = TypeTable.FindOrCreateTypeByInternalKey(astTypeDefinition.InternedKey);

            // Everything in this block runs once per interned key; later calls return the cached
            // entry unchanged.
            if (type.IsNew)
            {
                //
                // no definition know so far
                // the next step is to create a model definition
                //
                type.Owner = this.model;

                // Must be cleared before the recursive steps below (interfaces, base class,
                // generic parameters and arguments, containing type); otherwise a type that
                // reaches itself, for example through a generic argument or a nested type's
                // container, would be analysed again and again.
                type.IsNew = false;

                //
                // this a first initialisation, we don't know all type information at this point
                // especially as the type description is not complete
                //
                type.IsStub = true;

                if (astTypeDefinition is IGenericTypeParameter)
                {
                    type.IsGenericTypeParameter = true;
                }

                // CCI's type visibility is converted to member visibility first, then mapped to
                // the model's visibility value.
                type.Visibility = MapVisibility(TypeHelper.TypeVisibilityAsTypeMemberVisibility(astTypeDefinition));
                // Needed before SetSuperType, which reads FullQualifiedName to decide whether to
                // copy IsException from the base class.
                type.FullQualifiedName = GetFullQualifiedTypeName(astTypeDefinition);

                // Set before SetSuperType so that System.Exception keeps the flag; every type that
                // derives from it, directly or not, then inherits it.
                if (type.FullQualifiedName.Equals("System.Exception"))
                {
                    type.IsException = true;
                }

                type.Name = GetTypeName(astTypeDefinition);
                type.InternalKey = astTypeDefinition.InternedKey;

                type.IsAbstract = astTypeDefinition.IsAbstract;
                type.IsGeneric = astTypeDefinition.IsGeneric;
                type.IsSealed = astTypeDefinition.IsSealed;
                type.IsStatic = astTypeDefinition.IsStatic;

                // Kind must be set before the interfaces are linked, since an interface reached
                // through AddImplementedInterfaces may be this same type.
                SetTypeType(astTypeDefinition, type);

                AddImplementedInterfaces(astTypeDefinition, type);

                // Recurses into the base class first, so its IsException value is final before it
                // is copied down; for MyError : ApplicationException : Exception the flag flows
                // Exception to ApplicationException to MyError.
                SetSuperType(astTypeDefinition, type);

                if (astTypeDefinition.IsGeneric)
                {
                    // Each parameter such as T in List<T> gets its own entry, marked as a type
                    // parameter and attached in declaration order.
                    foreach (IGenericTypeParameter typeParameter in astTypeDefinition.GenericParameters)
                    {
                        TypeDefinition genericTypeDef = FindOrCreateTypeByInternalKey(typeParameter);
                        genericTypeDef.IsGenericTypeParameter = true;
                        type.AddGenericTypeParameter(genericTypeDef);
                    }
                }

                // A constructed type such as List<int> is linked to its template List<T> through
                // GenericType; it is neither placed in a namespace nor added to the type group
                // here.
                if (astTypeDefinition is IGenericTypeInstance)
                {
                    IGenericTypeInstance genericType = astTypeDefinition as IGenericTypeInstance;
                    ITypeDefinition genericReference = genericType.GenericType.ResolvedType;

                    CciTypeDefinition genericTypeDefinition = FindOrCreateTypeByInternalKey(genericReference);
                    type.IsGenericTypeInstance = true;
                    type.GenericType = genericTypeDefinition;

                    // Each generic argument, int in List<int>, is looked up or created so that it
                    // has an entry in the type table.
                    foreach (ITypeReference genericReference2 in genericType.GenericArguments)
                    {
                        CciTypeDefinition argument_tdf = FindOrCreateTypeByInternalKey(genericReference2);
                    }
                }
                else
                {
                    // Only non-instance types are given a containing namespace or type and added
                    // to the type group.
                    SetContainingArtifact(type, astTypeDefinition);

                    model.AddTypeToTypeGroup(type);
                }
            }
            return type;
        }

        /// <summary>
        /// Full name formatted by CCI with reflection-style nested names, so a nested type comes
        /// out as Outer+Inner.
        /// </summary>
        public string GetFullQualifiedTypeName(ITypeReference typeDefinition)
        {
            return formatter.GetTypeName(typeDefinition, NameFormattingOptions.UseReflectionStyleForNestedTypeNames);
        }

        /// <summary>
        /// Uses the same options as GetFullQualifiedTypeName plus OmitTypeArguments, so the two
        /// strings differ only by the type argument list.
        /// </summary>
        public string GetTypeName(ITypeReference typeDefinition)
        {
            return formatter.GetTypeName(typeDefinition, NameFormattingOptions.OmitTypeArguments
                                                                       | NameFormattingOptions.UseReflectionStyleForNestedTypeNames);
        }

        /// <summary>
        /// The first matching test wins. Enum is tested before struct and value type, and struct
        /// before the general value-type case, so the more specific kind is recorded. Anything that
        /// matches none of the tests is recorded as a class.
        /// </summary>
        private static void SetTypeType(ITypeDefinition astTypeDefinition, CciTypeDefinition typeDefinition)
        {
            if (astTypeDefinition.IsClass)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.Class;
            }
            else if (astTypeDefinition.IsDelegate)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.Delegate;
            }
            else if (astTypeDefinition.IsInterface)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.Interface;
            }
            else if (astTypeDefinition.IsEnum)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.Enum;
            }
            else if (astTypeDefinition.IsStruct)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.Structure;
            }
            else if (astTypeDefinition.IsValueType)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.ValueType;
            }
            else if (astTypeDefinition.IsComObject)
            {
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.COMObject;
            }
            else
            {
                // can it be a type parameter
                typeDefinition.Type = TelreLix.Domain.Model.TypeType.Class;
            }
        }

        /// <summary>
        /// Links the type to each interface it lists, in both directions, creating interface
        /// entries when needed.
        /// </summary>
        private void AddImplementedInterfaces(ITypeDefinition namedType, TypeDefinition currentTypeDefinition)
        {
            foreach (ITypeReference iTypeReference in namedType.Interfaces)
            {
                CciTypeDefinition implementedInterface;

                // An unresolved interface can only be built from its reference, and that path
                // never runs SetTypeType, so its kind is forced to Interface just below.
                if (iTypeReference.ResolvedType.InternedKey == 0)
                {
                    //
                    // no interface definition so far
                    //
                    implementedInterface = FindOrCreateTypeByInternalKey(iTypeReference);
                    implementedInterface.Type = TelreLix.Domain.Model.TypeType.Interface;
                }
                else
                {
                    // A resolved interface goes through the full definition path, which sets its
                    // kind from CCI.
                    implementedInterface = FindOrCreateTypeByInternalKey(iTypeReference.ResolvedType);
                }

                implementedInterface.AddImplementingTypeBidirectional(currentTypeDefinition);
            }
        }

        //
        // a type could refine a super class
        // it is always unique, there is no multiple subclassing in CLR
        //
        private void SetSuperType(ITypeDefinition typeDefinition, TypeDefinition currentTypeDefinition)
        {
            // CCI returns a sequence, but a CLR type can have one base class; anything beyond the
            // first is only reported.
            IEnumerable<ITypeReference> iEnumerableBaseClasses = typeDefinition.BaseClasses;
            if (iEnumerableBaseClasses != null && iEnumerableBaseClasses.Count() > 0)
            {
                if (iEnumerableBaseClasses.Count() > 1)
                {
                    LOGGER.Warn("This is not a CLR type, only first base class is analysed");
                }

                ITypeReference type = iEnumerableBaseClasses.First();
                ITypeDefinition baseTypeAst = type.ResolvedType;
                // Recursion: the base class, and in turn its own base, is fully built before this
                // type is attached to it.
                TypeDefinition baseTypeDefinition = FindOrCreateTypeByInternalKey(baseTypeAst);

                LOGGER.Debug("Type '" + GetTypeName(typeDefinition) + "' is derived from " + baseTypeDefinition.FullQualifiedName);

                // Runs once per derived type because of the IsNew guard, so the count is the
                // number of direct subclasses seen.
                baseTypeDefinition.NumberOfChildren++;
                currentTypeDefinition.BaseClass = baseTypeDefinition;
                baseTypeDefinition.AddDerivedType(currentTypeDefinition);

                // We do not need to propagate the IsException value
                // It is applied only when compiling
                // i.e. Exception class is abstract and derives from Object but even if we do not propagate
                // its isException property, our check for raising exception is done through AbstractMethodCreator.IsRaisingException
                // method.
                // However, when the declared field is the type Exception then we need to propagate the information for
                // the evaluation.
                if (!currentTypeDefinition.FullQualifiedName.Equals("System.Exception"))
                {
                    currentTypeDefinition.IsException = baseTypeDefinition.IsException;
                }
            }
        }

        /// <summary>
        /// Attaches a type to its namespace or enclosing type according to the CCI reference kind.
        /// Several branches recurse through FindOrCreateTypeByInternalKey to reach the container.
        /// </summary>
        private void SetContainingArtifact(TypeDefinition typeDefinition, ITypeReference astTypeReferenceDef)
        {
            // Namespace-level type: its unit namespace is found or created and the type is added
            // to it.
            if (astTypeReferenceDef is INamespaceTypeReference)
            {
                INamespaceTypeReference namespaceTypeReference = astTypeReferenceDef as INamespaceTypeReference;
                typeDefinition.EnclosingNamespace = namespaceCreator.FindOrCreateNamespace(namespaceTypeReference.ContainingUnitNamespace);
                typeDefinition.EnclosingNamespace.AddTypeDefinition(typeDefinition);
            }
            else if (astTypeReferenceDef is INestedTypeDefinition)
            {
                INestedTypeDefinition nestedTypeDefinition = astTypeReferenceDef as INestedTypeDefinition;

                // The containing type is created or fetched first, and then holds this type in its
                // nested list.
                TypeDefinition containingType = FindOrCreateTypeByInternalKey(nestedTypeDefinition.ContainingTypeDefinition);

                containingType.AddNestedTypeDefinition(typeDefinition);

                typeDefinition.EnclosingType = containingType;
            }
            else if (astTypeReferenceDef is INestedTypeReference)
            {
                INestedTypeReference nestedTypeReference = astTypeReferenceDef as INestedTypeReference;

                // The container comes through the reference overload, which builds it from the
                // reference if no resolved definition has a nonzero key.
                TypeDefinition containingType = FindOrCreateTypeByInternalKey(nestedTypeReference.ContainingType);

                containingType.AddNestedTypeDefinition(typeDefinition);
            }
            else if (astTypeReferenceDef is IGenericTypeInstanceReference)
            {
                IGenericTypeInstanceReference typeReference = astTypeReferenceDef as IGenericTypeInstanceReference;

                //
                // recursively get to the namespace
                //
                SetContainingArtifact(typeDefinition, typeReference.GenericType);
            }
            else if (astTypeReferenceDef is IGenericTypeParameterReference)
            {
                //
                // nothing to do
                // the type will be defined further in the model
                //
                IGenericTypeParameterReference typeReference = astTypeReferenceDef as IGenericTypeParameterReference;
            }
            else if (astTypeReferenceDef is IPointerTypeReference)
            {
                IPointerTypeReference typeReference = astTypeReferenceDef as IPointerTypeReference;

                //
                // recursively get to the namespace
                //
                TypeDefinition pointedType = FindOrCreateTypeByInternalKey(typeReference.TargetType);

                // A pointer such as int* or Outer+Inner* takes its target's container; a namespace
                // is preferred over an enclosing type.
                typeDefinition.EnclosingType = pointedType.EnclosingType;

                if (pointedType.EnclosingNamespace != null)
                {
                    typeDefinition.EnclosingNamespace = pointedType.EnclosingNamespace;
                    typeDefinition.EnclosingNamespace.AddTypeDefinition(typeDefinition);
                }
                else if (pointedType.EnclosingType != null)
                {
                    typeDefinition.EnclosingType = pointedType.EnclosingType;

                    pointedType.EnclosingType.AddNestedTypeDefinition(typeDefinition);
                }
            }
            else if (astTypeReferenceDef is IManagedPointerTypeReference) // reference are by ref ?
            {
                IManagedPointerTypeReference typeReference = astTypeReferenceDef as IManagedPointerTypeReference;

                //
                // recursively get to the namespace
                //
                TypeDefinition pointedType = FindOrCreateTypeByInternalKey(typeReference.TargetType);

                if (pointedType.EnclosingNamespace != null)
                {
                    typeDefinition.EnclosingNamespace = pointedType.EnclosingNamespace;
                    typeDefinition.EnclosingNamespace.AddTypeDefinition(typeDefinition);
                }
                else if (pointedType.EnclosingType != null)
                {
                    typeDefinition.EnclosingType = pointedType.EnclosingType;

                    pointedType.EnclosingType.AddNestedTypeDefinition(typeDefinition);
                }
            }
            else if (astTypeReferenceDef is IGenericMethodParameterReference)
            {
                // Method type parameters get no container; only an error entry with the CCI
                // runtime type is logged.
                LOGGER.Error("TypeDefinition " + typeDefinition.FullQualifiedName + " is a type, which is not handled so far: type " + astTypeReferenceDef.GetType());
            }
            else
            {
                // Any other reference kind ends the same way: the type stays without a container
                // and the error log records its CCI runtime type.
                LOGGER.Error("TypeDefinition " + typeDefinition.FullQualifiedName + " is a type, which is not handled so far: type " + astTypeReferenceDef.GetType());
            }
        }
    }
}
