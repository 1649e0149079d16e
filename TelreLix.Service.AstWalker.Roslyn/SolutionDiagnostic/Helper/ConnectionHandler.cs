/*
 * Builds a domain model of a code base from Roslyn symbols, attaching each type, method, property,
 * parameter, field, type parameter and local variable to the SystemDefinition under its owner.
 * Each public Connect method first passes its symbols through SymbolConverter, connects the
 * enclosing element (namespace, type or method) by recursion, fetches or creates the element's own
 * definition through the shared DefinitionBuilder, and then links the two. The constructor must
 * create the two stub namespaces "_GenericTypes_" and "GlobalNamespace" first, because later
 * lookups fetch them with Single() and would throw if either were missing. Counters on type
 * definitions are raised only when a link is first made, so connecting the same symbol again does
 * not inflate the metrics.
 */
using Microsoft.CodeAnalysis;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using System;
using System.Linq;

namespace SolutionDiagnostic.Helper
{
    /// <summary>
    /// Holds one DefinitionBuilder and one SystemDefinition for its whole lifetime, so every
    /// connection made through an instance ends up in the same system graph.
    /// </summary>
    class ConnectionHandler
    {
        DefinitionBuilder Builder { get; }
        SystemDefinition System { get; set; }

        public ConnectionHandler(SystemDefinition system)
        {
            System = system;
            // The builder gets its own new Storage, so definitions are shared only between calls
            // on this handler, not between separate handlers.
            Builder = new DefinitionBuilder(System, new Storage());
            // Both stub namespaces must exist before any type is connected:
            // ConnectGenericTypeToSystem and ConnectNamespaceToSystem look them up with Single().
            ConnectGenericCollectorToSystem();
            ConnectGlobalNamespaceToSystem();
        }

        public INamespaceDefinition ConnectGenericCollectorToSystem()
        {
            // Any() followed by Single() returns an existing "_GenericTypes_" namespace, which
            // keeps a second handler on the same system from adding a duplicate. Single() would
            // throw if two such namespaces had been added by some other route.
            var genericCollector = System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("_GenericTypes_"))).Any();
            if (genericCollector)
            {
                return System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("_GenericTypes_"))).Single();
            }
            var genericNamespaceDefinition = new NamespaceDefinition()
            {
                IsStub = true,
                FullQualifiedName = "_GenericTypes_",
                Name = "_GenericTypes_",
            };
            // The stub is registered both in this system and in the owner's namespace group, as
            // every namespace created here is.
            System.AddNamespace(genericNamespaceDefinition);
            System.Owner.AddNamespaceToNamespaceGroup(genericNamespaceDefinition);

            return genericNamespaceDefinition;
        }

        public INamespaceDefinition ConnectGlobalNamespaceToSystem()
        {
            // Works the same way as the generic collector, but for the namespace that stands in
            // for Roslyn's global namespace.
            var globalNamespaceDefined = System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("GlobalNamespace"))).Any();
            if (globalNamespaceDefined)
            {
                return System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("GlobalNamespace"))).Single();

            }
            var namespaceDefinition = new NamespaceDefinition()
            {
                IsStub = true,
                FullQualifiedName = "GlobalNamespace",
                Name = "GlobalNamespace"
            };
            System.AddNamespace(namespaceDefinition);
            System.Owner.AddNamespaceToNamespaceGroup(namespaceDefinition);
            return namespaceDefinition;
        }

        /// <summary>
        /// Arrays and pointers collapse to their element type, so int[], int[][] and int* all
        /// resolve to the int definition. For example, int[][] recurses to int[], then to int. Any
        /// other symbol kind is printed to the console and yields null.
        /// </summary>
        public ITypeDefinition ConnectTypeToSystem(ITypeSymbol symbol)
        {
            switch (symbol)
            {
                case ITypeParameterSymbol typeParameterSymbol:
                    return ConnectGenericTypeToSystem(typeParameterSymbol);
                case INamedTypeSymbol namedTypeSymbol:
                    return ConnectNamedTypeToSystem(namedTypeSymbol);
                case IArrayTypeSymbol arrayTypeSymbol:
                    return ConnectTypeToSystem(arrayTypeSymbol.ElementType);
                case IPointerTypeSymbol pointerTypeSymbol:
                    return ConnectTypeToSystem(pointerTypeSymbol.PointedAtType);
            }

            Console.WriteLine(string.Format("Symbol {0} unknown what to do...", symbol));
            return null;
        }

        /// <summary>
        /// Type parameters such as T go into the "_GenericTypes_" stub namespace rather than the
        /// namespace of the type or method that declares them.
        /// </summary>
        protected ITypeDefinition ConnectGenericTypeToSystem(ITypeSymbol typeSymbol)
        {
            ITypeSymbol innerTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(typeSymbol);
            var genericNamespaceDefinition = System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("_GenericTypes_"))).Single();
            var genericTypeDefinition = Builder.GetTypeDefinitionOrCreateNew(innerTypeSymbol);
            genericNamespaceDefinition.AddTypeDefinition(genericTypeDefinition);

            return genericTypeDefinition;
        }

        /// <summary>
        /// Connects the containing namespace chain first, then the type, then the base type by
        /// recursion. The chain ends at a type whose BaseType is null, such as object or an
        /// interface.
        /// </summary>
        protected ITypeDefinition ConnectNamedTypeToSystem(INamedTypeSymbol typeSymbol)
        {

            typeSymbol = SymbolConverter<INamedTypeSymbol>.GetSymbol(typeSymbol);
            var containingNamespaceSymbol = SymbolConverter<INamespaceSymbol>.GetSymbol(typeSymbol.ContainingNamespace);

            var namespaceDefinition = ConnectNamespaceToSystem(containingNamespaceSymbol);
            var typeDefinition = Builder.GetTypeDefinitionOrCreateNew(typeSymbol);
            namespaceDefinition.AddTypeDefinition(typeDefinition);
            if (typeSymbol.BaseType != null)
            {
                var baseTypeDefinition = ConnectTypeToSystem(typeSymbol.BaseType);
                // Counts a child only when the derived type is not yet recorded. Example:
                // connecting class B : A twice, the first call raises A's NumberOfChildren from 0
                // to 1 and records B. The second call finds B already there and leaves the count
                // at 1.
                if (!baseTypeDefinition.DerivedTypes.Contains(typeDefinition))
                {
                    baseTypeDefinition.Metrics.NumberOfChildren++;
                }
                baseTypeDefinition.AddDerivedType(typeDefinition);
            }

            return typeDefinition;
        }

        /// <summary>
        /// ConstructedFrom maps a method on a constructed type such as List&lt;int&gt; to the
        /// definition of its generic List&lt;T&gt;, so all constructions share one containing type
        /// definition.
        /// </summary>
        public IMethodDefinition ConnectMethodToSystem(IMethodSymbol methodSymbol)
        {
            // create connection of the containing type definition. 
            var containingTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(methodSymbol.ContainingType.ConstructedFrom);
            var typeDefinition = ConnectTypeToSystem(containingTypeSymbol);

            var convertedMethodSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(methodSymbol);
            var methodDefinition = Builder.GetMethodDefinitionOrCreateNew(convertedMethodSymbol);
            typeDefinition.AddMethodDefinition(methodDefinition);


            // create and connect return type. 
            var returnTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(convertedMethodSymbol.ReturnType);
            var returnTypeDefinition = ConnectTypeToSystem(returnTypeSymbol);
            // The return type is always connected, void included, since Roslyn represents void as
            // a named type.
            methodDefinition.AddReturnTypeDefinitionWithTypeDependency(returnTypeDefinition);

            // For an override the method recurses up to the overridden method. That repeats until
            // it reaches a method that overrides nothing, so each link in a chain of overrides is
            // recorded.
            if (methodSymbol.IsOverride)
            {
                var overriddenMethodSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(methodSymbol.OverriddenMethod);
                var overriddenMethodDefinition = ConnectMethodToSystem(overriddenMethodSymbol);
                overriddenMethodDefinition.AddOverrideWithDerivedTypeDependency(methodDefinition);
            }

            return methodDefinition;

        }

        /// <summary>
        /// Only parameters of methods and of properties (indexers) are handled; a parameter owned
        /// by any other kind of symbol throws NotImplementedException.
        /// </summary>
        public IParameterDefinition ConnectParameterToSystem(IParameterSymbol parameterSymbol)
        {
            if (parameterSymbol.ContainingSymbol is IMethodSymbol containingMethod)
            {
                return ConnectMethodParameterToSystem(parameterSymbol);
            }
            if (parameterSymbol.ContainingSymbol is IPropertySymbol containingProperty)
            {
                return ConnectPropertyParameterToSystem(parameterSymbol);
            }

            throw new NotImplementedException();
        }

        protected IParameterDefinition ConnectMethodParameterToSystem(IParameterSymbol parameterSymbol)
        {
            // The owning method is connected before the parameter, so the method, its type and its
            // namespace exist before the parameter is added to it.
            var containingMethodSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(parameterSymbol.ContainingSymbol as IMethodSymbol ?? throw new InvalidOperationException());
            var methodDefinition = ConnectMethodToSystem(containingMethodSymbol);

            parameterSymbol = SymbolConverter<IParameterSymbol>.GetSymbol(parameterSymbol);
            var parameterDefinition = Builder.GetParameterDefinitionOrCreateNew(parameterSymbol);

            var convertedTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(parameterSymbol.Type);
            var typeDefinition = ConnectTypeToSystem(convertedTypeSymbol);
            parameterDefinition.AddTypeDefinition(typeDefinition);

            methodDefinition.AddParameterDefinitionWithTypeDependency(parameterDefinition);

            return parameterDefinition;
        }

        /// <summary>
        /// Property parameters exist only on indexers; the indexer property is connected first,
        /// which in turn connects its accessors.
        /// </summary>
        protected IParameterDefinition ConnectPropertyParameterToSystem(IParameterSymbol parameterSymbol)
        {
            var containingPropertySymbol = SymbolConverter<IPropertySymbol>.GetSymbol(parameterSymbol.ContainingSymbol as IPropertySymbol ?? throw new InvalidOperationException());
            var propertyDefinition = ConnectPropertyToSystem(containingPropertySymbol);

            parameterSymbol = SymbolConverter<IParameterSymbol>.GetSymbol(parameterSymbol);
            var parameterDefinition = Builder.GetParameterDefinitionOrCreateNew(parameterSymbol);

            var convertedTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(parameterSymbol.Type);
            var typeDefinition = ConnectTypeToSystem(convertedTypeSymbol);
            parameterDefinition.AddTypeDefinition(typeDefinition);

            propertyDefinition.AddParameterDefinitionWithTypeDependency(parameterDefinition);

            return parameterDefinition;
        }

        /// <summary>
        /// Connects the containing type, then the property, then the setter, then the getter. The
        /// accessors go through ConnectMethodToSystem, so they are also added to the type as
        /// ordinary methods.
        /// </summary>
        public IPropertyDefinition ConnectPropertyToSystem(IPropertySymbol propertySymbol)
        {
            // Add Owner of property to system
            var containingTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(propertySymbol.ContainingType);
            var containingTypeDefinition = ConnectTypeToSystem(containingTypeSymbol);

            propertySymbol = SymbolConverter<IPropertySymbol>.GetSymbol(propertySymbol);
            var propertyDefinition = Builder.GetPropertyDefinitionOrCreateNew(propertySymbol);
            containingTypeDefinition.AddPropertyDefinition(propertyDefinition);

            // The cast to the concrete TypeDefinition is needed to reach the accessor counters. It
            // throws if the builder returned some other ITypeDefinition implementation.
            var internalTypeDefinition = (TypeDefinition)containingTypeDefinition;

            ConnectPropertySetterToSystem(propertySymbol, internalTypeDefinition);
            ConnectPropertyGetterToSystem(propertySymbol, internalTypeDefinition);

            return propertyDefinition;
        }

        private IMethodDefinition ConnectPropertyGetterToSystem(IPropertySymbol propertySymbol, TypeDefinition internalTypeDefinition)
        {
            if (propertySymbol.GetMethod == null)
                return null;

            propertySymbol = SymbolConverter<IPropertySymbol>.GetSymbol(propertySymbol);
            var propertyDefinition = Builder.GetPropertyDefinitionOrCreateNew(propertySymbol);
            // Whether the getter is new is captured before AddGetMethodDefinition runs, so both
            // accessor counters rise only the first time this property's getter is linked.
            var isNewGetter = propertyDefinition.Getter == null;
            if (isNewGetter)
                internalTypeDefinition.NumberOfAccessorMethods++;

            var getterMethodSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(propertySymbol.GetMethod);
            var getterMethodDefinition = ConnectMethodToSystem(getterMethodSymbol);
            propertyDefinition.AddGetMethodDefinition(getterMethodDefinition);
            if (isNewGetter && getterMethodDefinition.IsPublic)
            {
                internalTypeDefinition.NumberOfPublicAccessorMethods++;
            }

            // Getter parameters exist only for indexers; they belong to the accessor method, so
            // ConnectParameterToSystem takes the method branch for them.
            foreach (var param in getterMethodSymbol.Parameters)
            {
                ConnectParameterToSystem(param);
            }
            return getterMethodDefinition;
        }

        private IMethodDefinition ConnectPropertySetterToSystem(IPropertySymbol propertySymbol, TypeDefinition internalTypeDefinition)
        {
            if (propertySymbol.SetMethod == null)
                return null;

            propertySymbol = SymbolConverter<IPropertySymbol>.GetSymbol(propertySymbol);
            var propertyDefinition = Builder.GetPropertyDefinitionOrCreateNew(propertySymbol);
            // Same first-link guard as the getter. The public check here runs before
            // AddSetMethodDefinition, which gives the same result because isNewSetter was captured
            // beforehand.
            var isNewSetter = propertyDefinition.Setter == null;
            if (isNewSetter)
                internalTypeDefinition.NumberOfAccessorMethods++;

            var setterMethodSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(propertySymbol.SetMethod);
            var internalSetterMethodDefinition = ConnectMethodToSystem(setterMethodSymbol);
            if (isNewSetter && internalSetterMethodDefinition.IsPublic)
            {
                internalTypeDefinition.NumberOfPublicAccessorMethods++;
            }

            propertyDefinition.AddSetMethodDefinition(internalSetterMethodDefinition);

            // Setter parameters include the implicit value parameter as well as any indexer
            // parameters.
            foreach (var param in setterMethodSymbol.Parameters)
            {
                ConnectParameterToSystem(param);
            }
            return internalSetterMethodDefinition;
        }

        /// <summary>
        /// Returns the definition of the given namespace and, walking outwards, links each
        /// namespace into its parent. Example: for A.B.C, C is added to A.B, A.B to A, and A to the
        /// GlobalNamespace stub, after which the loop stops at the global namespace.
        /// </summary>
        public INamespaceDefinition ConnectNamespaceToSystem(INamespaceSymbol namespaceSymbol)
        {
            namespaceSymbol = SymbolConverter<INamespaceSymbol>.GetSymbol(namespaceSymbol);
            // Roslyn's global namespace is mapped to the "GlobalNamespace" stub rather than being
            // given a definition of its own by the builder.
            var namespaceDefinition = namespaceSymbol.IsGlobalNamespace ? System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("GlobalNamespace"))).Single() : Builder.GetNamespaceDefinitionOrCreateNew(namespaceSymbol);
            while (!namespaceSymbol.IsGlobalNamespace)
            {
                var containingNamespace = Builder.GetNamespaceDefinitionOrCreateNew(namespaceSymbol);
                var containingContainingNamespace = namespaceSymbol.ContainingNamespace.IsGlobalNamespace ? System.Namespaces.Where(n => n.FullQualifiedName.Equals(string.Format("GlobalNamespace"))).Single() : Builder.GetNamespaceDefinitionOrCreateNew(namespaceSymbol.ContainingNamespace);
                containingContainingNamespace.AddNameSpaceDefinition(containingNamespace);

                namespaceSymbol = SymbolConverter<INamespaceSymbol>.GetSymbol(namespaceSymbol.ContainingNamespace);

            }


            return namespaceDefinition;
        }

        /// <summary>
        /// Connects the type parameter into the generic stub namespace and then links it to
        /// whatever declares it. A method gets it as a generic parameter with a type dependency; a
        /// type gets it as a generic type parameter.
        /// </summary>
        public ITypeDefinition ConnectTypeParameterToSystem(ITypeParameterSymbol typeParameterSymbol)
        {
            var typeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(typeParameterSymbol);
            var typeDefinition = ConnectTypeToSystem(typeSymbol);
            // A type parameter whose ContainingSymbol is neither a method nor a type is connected
            // but left unlinked.
            switch (typeParameterSymbol.ContainingSymbol)
            {
                case IMethodSymbol methodContainer:
                    methodContainer = SymbolConverter<IMethodSymbol>.GetSymbol(methodContainer);
                    var methodDefinition = ConnectMethodToSystem(methodContainer);
                    methodDefinition.AddGenericParameterWithTypeDependency(typeDefinition);
                    break;
                case ITypeSymbol typeContainer:
                    typeContainer = SymbolConverter<ITypeSymbol>.GetSymbol(typeContainer);
                    var typeContainerDefinition = ConnectTypeToSystem(typeContainer);
                    typeContainerDefinition.AddGenericTypeParameter(typeDefinition);
                    break;
            }

            return typeDefinition;
        }

        /// <summary>
        /// Connects the containing type first, then links the field to its own type and adds it to
        /// the container with a type dependency.
        /// </summary>
        public IFieldDefinition ConnectFieldToSystem(IFieldSymbol fieldSymbol)
        {
            var convertedContainingType = SymbolConverter<ITypeSymbol>.GetSymbol(fieldSymbol.ContainingType);
            var containingTypeDefinition = ConnectTypeToSystem(convertedContainingType);
            
            fieldSymbol = SymbolConverter<IFieldSymbol>.GetSymbol(fieldSymbol);
            var fieldDefinition = Builder.GetFieldDefinitionOrCreateNew(fieldSymbol);
            
            var typeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(fieldSymbol.Type);
            var typeDefinition = ConnectTypeToSystem(typeSymbol);
            fieldDefinition.AddTypeDefinition(typeDefinition);
            containingTypeDefinition.AddFieldDefinitionWithTypeDependency(fieldDefinition);
            return fieldDefinition;
        }

        /// <summary>
        /// Connects the local's type and the method that contains it, then adds the local to that
        /// method. Lambdas and local functions are method symbols too, so locals inside them attach
        /// to those symbols.
        /// </summary>
        public ILocalVariableDefinition ConnectLocalVariableToSystem(ILocalSymbol localSymbol)
        {
            localSymbol = SymbolConverter<ILocalSymbol>.GetSymbol(localSymbol);
            var localVariableDefinition = Builder.GetLocalVariableDefinitionOrCreateNew(localSymbol);
            var convertedTypeSymbol = SymbolConverter<ITypeSymbol>.GetSymbol(localSymbol.Type);
            // Connect type of referencingLocalSymbol to system
            var typeDefinition = ConnectTypeToSystem(convertedTypeSymbol);
            var convertedSymbol = SymbolConverter<IMethodSymbol>.GetSymbol(localSymbol.ContainingSymbol as IMethodSymbol);
            var referencingMethodDefinition = ConnectMethodToSystem(convertedSymbol);


            localVariableDefinition.AddType(typeDefinition);

            referencingMethodDefinition.AddLocalVariablesDefinitionWithTypeDependency(localVariableDefinition);
            return localVariableDefinition;
        }
    }
}
