/*
 * Resolves Cci field definitions to domain field definitions and creates each one only once. The
 * field table, keyed by Cci's interned key, returns an entry. An entry without a name is filled in
 * from the Cci field, with its containing type and field type resolved through the shared type
 * creator, and is then added to its enclosing type.
 */
using System;
using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci.Definition;

namespace TelreLix.Service.AstWalker.Cci;

public class FieldCreator : AbstractModelArtifactCreator
{
    private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(FieldCreator));

    private TypeCreator typeCreator;

    public FieldCreator(ICodeModel model, SystemDefinition system, TypeCreator typeCreator):base(model,system)
    {
        this.typeCreator = typeCreator;
    }
    
    /// <summary>
    /// Finds or creates a field definition by its key in the field table.
    /// </summary>
    /// <param name="astFieldDefinition">IFieldDefinition</param>
    /// <returns>CciFieldDefinition</returns>
    public CciFieldDefinition FindOrCreateFieldDefinitionByInternalKey(Microsoft.Cci.IFieldDefinition astFieldDefinition)
    {
        LOGGER.Debug("FindOrCreateFieldDefinitionByInternalKey "+astFieldDefinition.Name.Value+" id  "+astFieldDefinition.InternedKey.ToString()+" FQName:  "+typeCreator.GetFullQualifiedTypeName(astFieldDefinition.Type.ResolvedType));
        CciFieldDefinition field = FieldTable.FindOrCreateFieldDefinition(astFieldDefinition.InternedKey);
        // A null name marks an entry the table has just created. Filling it sets the name, so a
        // later call with the same interned key takes the else branch and returns the same object
        // unchanged.
        if (field.Name == null)
        {
            LOGGER.Debug("FindOrCreateFieldDefinitionByInternalKey containing type is "+typeCreator.GetFullQualifiedTypeName(astFieldDefinition.ContainingType.ResolvedType));
            TypeDefinition enclosingType = typeCreator.FindOrCreateTypeByInternalKey(astFieldDefinition.ContainingType);
            field.Name = astFieldDefinition.Name.Value;
            field.IsReadOnly = astFieldDefinition.IsReadOnly;
            field.IsStatic = astFieldDefinition.IsStatic;
            field.Visibility = MapVisibility(astFieldDefinition.Visibility);
            field.Type = typeCreator.FindOrCreateTypeByInternalKey(astFieldDefinition.Type);
            // The field is added only after its Type is set, so the enclosing type receives a
            // complete definition.
            enclosingType.AddFieldDefinitionWithTypeDependency(field);
        }
        else
        {
             LOGGER.Debug("Visit(FindOrCreateFieldDefinitionByInternalKey) "+field.Name+" wurde bereits erzeugt, enclosing Type FQName  "+field.EnclosingType);
        }
        
        return field;      
    }
}
