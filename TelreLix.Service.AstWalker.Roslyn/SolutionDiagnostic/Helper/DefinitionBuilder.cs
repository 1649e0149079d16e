/*
 * Turns Roslyn symbols for namespaces, types, methods, parameters, properties, fields and locals
 * into the domain's definition objects, reusing the one Storage already holds for a symbol. Each
 * public Get…OrCreateNew method checks its input with CheckParams and asks Storage whether the
 * symbol is known. It then either fetches the stored definition or calls the matching Create
 * method. Every Create method builds the definition, stamps it with the system's Owner and
 * registers it in Storage under the symbol, which later ContainsDefinition checks look for.
 * Namespaces, types and methods are also added to the owner's matching group, with names coming
 * from per-kind symbol conventions and enums mapped through InfoConverter.
 */
using System;
using System.Linq;
using Microsoft.CodeAnalysis;
using TelreLix.Domain;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace SolutionDiagnostic.Helper
{

    /// <summary>
    /// The constructor sets both properties once and does not check them for null, so a null store
    /// or system fails only later, in CheckParams or in a Create method's ArgumentNullException.
    /// </summary>
    internal class DefinitionBuilder
    {

        /// <summary>
        /// Supplies the Owner stamped on each new definition, and its Owner collects namespace,
        /// type and method definitions into groups.
        /// </summary>
        SystemDefinition System { get; }
        /// <summary>
        /// Keys definitions by Roslyn symbol: the Get methods query it before creating, and the
        /// Create methods add to it.
        /// </summary>
        Storage Storage { get; }

        public DefinitionBuilder(SystemDefinition system, Storage storage)
        {
            System = system;
            Storage = storage;
        }

        /// <summary>
        /// Returns the stored definition when Storage already contains the symbol and otherwise
        /// builds a stub through CreateNamespaceDefinition, which also registers it. The other Get
        /// methods below repeat this pattern for their own symbol kind.
        /// </summary>
        public INamespaceDefinition GetNamespaceDefinitionOrCreateNew(INamespaceSymbol namespaceSymbol)
        {
            CheckParams(Storage, namespaceSymbol);
            if (!Storage.ContainsDefinition(namespaceSymbol))
            {
                return CreateNamespaceDefinition(namespaceSymbol);
            }
            else
            {
                return Storage.TryGetDefinition(namespaceSymbol);
            }
        }

        /// <summary>
        /// Only named types and type parameters get through; any other type symbol, such as an
        /// array type, reaches the NotImplementedException in CreateTypeDefinition.
        /// </summary>
        public ITypeDefinition GetTypeDefinitionOrCreateNew(ITypeSymbol typeSymbol)
        {
            CheckParams(Storage, typeSymbol);
            if (!Storage.ContainsDefinition(typeSymbol))
            {
                return CreateTypeDefinition(typeSymbol);
            }
            else
            {
                return Storage.TryGetDefinition(typeSymbol);
            }
        }

        public IMethodDefinition GetMethodDefinitionOrCreateNew(IMethodSymbol methodSymbol)
        {
            CheckParams(Storage, methodSymbol);
            if (!Storage.ContainsDefinition(methodSymbol))
            {
                return CreateMethodDefinition(methodSymbol);
            }
            else
            {
                return Storage.TryGetDefinition(methodSymbol);
            }
        }

        public IParameterDefinition GetParameterDefinitionOrCreateNew(IParameterSymbol parameterSymbol)
        {
            CheckParams(Storage, parameterSymbol);
            if (!Storage.ContainsDefinition(parameterSymbol))
            {
                return CreateParameterDefinition(parameterSymbol);
            }
            else
            {
                return Storage.TryGetDefinition(parameterSymbol);
            }
        }

        public IPropertyDefinition GetPropertyDefinitionOrCreateNew(IPropertySymbol propertySymbol)
        {
            CheckParams(Storage, propertySymbol);
            if (!Storage.ContainsDefinition(propertySymbol))
            {
                return CreatePropertyDefinition(propertySymbol);
            }
            else
            {
                return Storage.TryGetDefinition(propertySymbol);
            }
        }

        public IFieldDefinition GetFieldDefinitionOrCreateNew(IFieldSymbol fieldSymbol)
        {
            CheckParams(Storage, fieldSymbol);
            if (!Storage.ContainsDefinition(fieldSymbol))
            {
                return CreateFieldDefinition(fieldSymbol);
            }
            else
            {
                return Storage.TryGetDefinition(fieldSymbol);
            }
        }

        public ILocalVariableDefinition GetLocalVariableDefinitionOrCreateNew(ILocalSymbol localSymbol)
        {
            CheckParams(Storage, localSymbol);
            if (!Storage.ContainsDefinition(localSymbol))
            {
                return CreateLocalVariableDefinition(localSymbol);
            }
            else
            {
                return Storage.TryGetDefinition(localSymbol);
            }
        }

        /// <summary>
        /// Storage is checked first, so when both values are null the exception names storage.
        /// </summary>
        private void CheckParams(Storage storage, ISymbol symbol)
        {
            if (storage == null)
            {
                throw new ArgumentNullException(nameof(storage));
            }
            else if (symbol == null)
            {
                throw new ArgumentNullException(nameof(symbol));
            }
        }

        /// <summary>
        /// Locals record only name, constness and owner, and unlike namespaces, types and methods
        /// they join no group on the owner.
        /// </summary>
        protected LocalVariableDefinition CreateLocalVariableDefinition(ILocalSymbol symbol)
        {
            var symbolConvention = new Helper.SymbolConventions.LocalSymbolConvention();
            // Repeats the null checks for callers that reach the protected Create methods without
            // CheckParams, and also rejects a null System, whose Owner is read below.
            if (this.System == null || symbol == null) throw new ArgumentNullException();
            LocalVariableDefinition localVariableDefinition = new LocalVariableDefinition();
            localVariableDefinition.Name = symbolConvention.GetName(symbol);
            localVariableDefinition.IsConstant = symbol.IsConst;
            localVariableDefinition.Owner = this.System.Owner;
            // Registering the definition here is what lets a later Get call with the same symbol
            // take the stored-definition branch instead of building another.
            Storage.AddDefinition(symbol, localVariableDefinition);
            return localVariableDefinition;
        }

        protected PropertyDefinition CreatePropertyDefinition(IPropertySymbol symbol)
        {
            var symbolConvention = new SolutionDiagnostic.SymbolConventions.PropertySymbolConvention();
            if (this.System == null || symbol == null) throw new ArgumentNullException();
            PropertyDefinition propertyDefinition = new PropertyDefinition();
            propertyDefinition.Name = symbolConvention.GetName(symbol);
            propertyDefinition.Owner = this.System.Owner;
            Storage.AddDefinition(symbol, propertyDefinition);
            return propertyDefinition;
        }

        /// <summary>
        /// Fields also carry read-only status and mapped visibility; a private readonly field gets
        /// IsReadOnly true and MemberVisibility.Private.
        /// </summary>
        protected FieldDefinition CreateFieldDefinition(IFieldSymbol symbol)
        {
            var symbolConvention = new SolutionDiagnostic.SymbolConventions.FieldSymbolConvention();
            if (this.System == null || symbol == null) throw new ArgumentNullException();
            FieldDefinition fieldDefinition = new FieldDefinition();
            fieldDefinition.Name = symbolConvention.GetName(symbol);
            fieldDefinition.Owner = this.System.Owner;
            fieldDefinition.IsReadOnly = symbol.IsReadOnly;
            fieldDefinition.Visibility = InfoConverter.GetVisibility(symbol.DeclaredAccessibility);
            Storage.AddDefinition(symbol, fieldDefinition);
            return fieldDefinition;
        }

        protected ParameterDefinition CreateParameterDefinition(IParameterSymbol symbol)
        {
            var symbolConvention = new SolutionDiagnostic.SymbolConventions.ParameterSymbolConvention();
            if (this.System == null || symbol == null) throw new ArgumentNullException();
            ParameterDefinition parameterDefinition = new ParameterDefinition();
            parameterDefinition.Name = symbolConvention.GetName(symbol);
            parameterDefinition.Owner = this.System.Owner;
            Storage.AddDefinition(symbol, parameterDefinition);
            return parameterDefinition;
        }

        /// <summary>
        /// Namespaces start as stubs with both a short and a fully qualified name taken from the
        /// namespace convention.
        /// </summary>
        protected NamespaceDefinition CreateNamespaceDefinition(INamespaceSymbol symbol)
        {
            var symbolConvention = new SolutionDiagnostic.SymbolConventions.NamespaceSymbolConvention();
            if (this.System == null || symbol == null) throw new ArgumentNullException();
            NamespaceDefinition namespaceDefinition = new NamespaceDefinition()
            {
                Name = symbolConvention.GetName(symbol),
                FullQualifiedName = symbolConvention.GetFullQualifiedName(symbol),
                IsStub = true,
            };

            // The definition is stored, then added to the owner's namespace group, and only then
            // gets its Owner, so the group receives it while Owner is still unset.
            Storage.AddDefinition(symbol, namespaceDefinition);
            this.System.Owner.AddNamespaceToNamespaceGroup(namespaceDefinition);
            namespaceDefinition.Owner = this.System.Owner;
            return namespaceDefinition;
        }

        protected TypeDefinition CreateTypeDefinition(ITypeSymbol symbol)
        {
            _ = symbol.GetHashCode();
            if (this.System == null || symbol == null) throw new ArgumentNullException();

            var typeDef = new TypeDefinition();

            string name;
            string fullQualifiedName;

            // INamedTypeSymbol covers classes, structs, interfaces, enums and delegates, and
            // ITypeParameterSymbol covers a T in Foo<T>. Array, pointer and other type symbols
            // fall to the default case and throw.
            switch (symbol)
            {
                case INamedTypeSymbol namedTypeSymbol:
                    var symbolConvention = new SolutionDiagnostic.SymbolConventions.NamedTypeSymbolConvention();
                    name = symbolConvention.GetName(namedTypeSymbol);
                    fullQualifiedName = symbolConvention.GetFullQualifiedName(namedTypeSymbol);
                    break;
                case ITypeParameterSymbol typeParameterSymbol:
                    var typeParameterConvention = new Helper.SymbolConventions.TypeParameterSymbolConvention();
                    name = typeParameterConvention.GetName(typeParameterSymbol);
                    fullQualifiedName = typeParameterConvention.GetFullQualifiedName(typeParameterSymbol);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Only named types can be marked generic here, so a type parameter always gets false;
            // List<T> gives true and string gives false.
            typeDef.IsGeneric = symbol is INamedTypeSymbol namedType && namedType.IsGenericType;
            typeDef.Name = name;
            typeDef.FullQualifiedName = fullQualifiedName;
            // A type parameter's TypeKind is TypeParameter, which InfoConverter maps to
            // TypeType.Other.
            typeDef.Type = InfoConverter.GetTypeKind(symbol.TypeKind);
            typeDef.Visibility = InfoConverter.GetVisibility(symbol.DeclaredAccessibility);
            typeDef.IsStub = true;
            typeDef.Owner = this.System.Owner;
            // True when the type sits directly in the global namespace, for example a class
            // declared outside any namespace block.
            typeDef.IsAutoGenerated = symbol.ContainingNamespace.IsGlobalNamespace;
            this.System.Owner.AddTypeToTypeGroup(typeDef);
            Storage.AddDefinition(symbol, typeDef);
            return typeDef;
        }

        protected MethodDefinition CreateMethodDefinition(IMethodSymbol symbol)
        {
            var symbolConvention = new SolutionDiagnostic.SymbolConventions.MethodSymbolConvention();
            if (this.System == null || symbol == null) throw new ArgumentNullException();
            // The signature is the convention name followed by comma-joined parameter types in
            // minimally qualified form, with no spaces. If the name is Add and the parameters are
            // (int a, List<string> b), the signature is Add(int,List<string>); a method without
            // parameters gives Add().
            MethodDefinition method = new MethodDefinition
            {
                Name = symbolConvention.GetName(symbol),
                Signature = symbolConvention.GetName(symbol) + "(" + string.Join(",", symbol.Parameters.Select(p => p.Type.ToDisplayString(SymbolDisplayFormat.MinimallyQualifiedFormat))) + ")",
                Visibility = InfoConverter.GetVisibility(symbol.DeclaredAccessibility),
                IsVirtual = symbol.IsVirtual,
                IsAbstract = symbol.IsAbstract,
                IsSealed = symbol.IsSealed,
                IsStatic = symbol.IsStatic,
                IsGeneric = symbol.IsGenericMethod,
                Owner = this.System.Owner,
                IsAutoGenerated = symbol.ContainingNamespace.IsGlobalNamespace
            };
            // As with types, the method joins the owner's group before it is put into Storage.
            this.System.Owner.AddMethodToMethodGroup(method);
            Storage.AddDefinition(symbol, method);
            return method;
        }

        /// <summary>
        /// Always raises TotalNumberOfTypes, then the counter for the mapped kind; TypeType.Other,
        /// for example from a type parameter, raises only the total.
        /// </summary>
        protected void UpdateNumberOfTypesInSystem(ITypeDefinition typeDefinition)
        {
            System.TotalNumberOfTypes++;
            switch (typeDefinition.Type)
            {
                case TypeType.Class:
                    System.TotalNumberOfClasses++;
                    break;
                case TypeType.Interface:
                    System.TotalNumberOfInterfaces++;
                    break;
                case TypeType.Delegate:
                    System.TotalNumberOfDelegates++;
                    break;
                case TypeType.Enum:
                    System.TotalNumberOfEnums++;
                    break;
                case TypeType.Struct:
                    System.TotalNumberOfStructs++;
                    break;
                default:
                    break;
            }
        }
    }
}
