/*
 * Turns CCI method references and local definitions into model definitions, using the method table
 * from the base class and the TypeCreator for every type they mention. A method is found by the
 * interned key of its resolved definition, so every reference to the same method yields one model
 * object. That object is filled and added to its enclosing type only when it comes back with a
 * null Name.
 */
using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci.Definition;

namespace TelreLix.Service.AstWalker.Cci;

public class MethodCreator : AbstractModelArtifactCreator
{
    private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(MethodCreator));

    private TypeCreator typeCreator;

    public MethodCreator(ICodeModel model, SystemDefinition system, TypeCreator typeCreator) : base(model, system)
    {
        this.typeCreator = typeCreator;
    }

    /// <summary>
    /// Finds or creates a method definition by its key in the method table, and adds a new one to its enclosing type.
    /// </summary>
    /// <param name="astMethodReference">IMethodReference</param>
    /// <returns>CciMethodDefinition</returns>
    public CciMethodDefinition FindOrCreateMethodDefinitionByInternalKey(IMethodReference astMethodReference)
    {
        // Resolving first means the key, name and flags come from the method definition itself,
        // not from the reference.
        Microsoft.Cci.IMethodDefinition astMethodDefinition = astMethodReference.ResolvedMethod;
        LOGGER.Debug("FindOrCreateMethodDefinitionByInternalKey " + astMethodDefinition.Name.Value + " id " + astMethodDefinition.InternedKey.ToString());
        CciMethodDefinition method = MethodTable.FindOrCreateMethodDefinitionByInternalKey(astMethodDefinition.InternedKey);
        // Name is set inside this block, so a later call with the same key finds a name and
        // returns the object as it is.
        if (method.Name == null)
        {
            TypeDefinition enclosingType = typeCreator.FindOrCreateTypeByInternalKey(astMethodDefinition.ContainingTypeDefinition);
            method.Name = astMethodDefinition.Name.Value;
            method.IsStatic = astMethodDefinition.IsStatic;
            method.IsAbstract = astMethodDefinition.IsAbstract;
            method.IsConstructor = astMethodDefinition.IsConstructor;
            method.IsGeneric = astMethodDefinition.IsGeneric;
            method.Visibility = MapVisibility(astMethodDefinition.Visibility);
            enclosingType.AddMethodDefinition(method);
            // The definition's Type is its return type, recorded on the method together with a
            // dependency on that type.
            method.AddReturnTypeDefinitionWithTypeDependency(typeCreator.FindOrCreateTypeByInternalKey(astMethodDefinition.Type));
        }
        return method;
    }

    /// <summary>
    /// Creates the model definition of a local variable of a method body.
    /// </summary>
    /// <param name="localDefinition">ILocalDefinition</param>
    /// <returns>CciLocalVariableDefinition</returns>
    public CciLocalVariableDefinition CreateLocalVariableDefinition(ILocalDefinition localDefinition)
    {
        // No table here: each call builds a new object, so the same local read twice gives two
        // definitions.
        return new CciLocalVariableDefinition()
        {
            Name = localDefinition.Name.Value,
            Type = typeCreator.FindOrCreateTypeByInternalKey(localDefinition.Type),
            IsConstant = localDefinition.IsConstant,
            IsModified = localDefinition.IsModified
        };
    }
}
