using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.AstWalker.Cci.Definition;

namespace TelreLix.Service.AstWalker.Cci;

public class NamespaceCreator : AbstractModelArtifactCreator
{
    private static readonly log4net.ILog LOGGER = log4net.LogManager.GetLogger(typeof(NamespaceCreator));

    public NamespaceCreator(ICodeModel model, SystemDefinition system) : base(model, system)
    {
    }

    /// <summary>
    /// Finds or creates the model namespace of a namespace of the analysed unit.
    /// </summary>
    /// <param name="astNamespaceDefinition">INamespaceDefinition, a unit namespace</param>
    /// <returns>NamespaceDefinition</returns>
    public NamespaceDefinition FindOrCreateNamespace(Microsoft.Cci.INamespaceDefinition astNamespaceDefinition)
    {
        // The cast throws InvalidCastException if the namespace definition is not also a unit
        // namespace reference.
        return FindOrCreateNamespace((IUnitNamespaceReference)astNamespaceDefinition);
    }

    /// <summary>
    /// Finds or creates a namespace by its full qualified name in the namespace table, as a stub, with its outer namespaces.
    /// The unnamed root namespace is "RootNamespace" and belongs to the system.
    /// </summary>
    /// <param name="unitNamespace">IUnitNamespaceReference</param>
    /// <returns>NamespaceDefinition</returns>
    public NamespaceDefinition FindOrCreateNamespace(IUnitNamespaceReference unitNamespace)
    {
        INestedUnitNamespaceReference nestedNamespace = unitNamespace as INestedUnitNamespaceReference;
        NamespaceDefinition outerNamespace = null;
        string name = "RootNamespace";
        string fullQualifiedName = name;
        if (nestedNamespace != null)
        {
            outerNamespace = FindOrCreateNamespace(nestedNamespace.ContainingUnitNamespace);
            name = nestedNamespace.Name.Value;
            // The root name is left out of full names. For example, for System.Collections the
            // outer "System" has the root as parent, giving "System.Collections", while "System"
            // itself has the parentless root as outer and stays "System".
            fullQualifiedName = outerNamespace.ParentNameSpace == null ? name : outerNamespace.FullQualifiedName + "." + name;
        }

        // Lookup is by full name, so equal namespaces from different units share one definition.
        NamespaceDefinition nsDef = NamespaceTable.FindNamespaceByFullQualifiedName(fullQualifiedName);
        if (nsDef == null)
        {
            LOGGER.Debug("FindOrCreateNamespace creates namespace " + fullQualifiedName);
            nsDef = new NamespaceDefinition() { Name = name, FullQualifiedName = fullQualifiedName, IsStub = true, Owner = model };
            NamespaceTable.AddNamespaceDefinition(nsDef);
            model.AddNamespaceToNamespaceGroup(nsDef);
            // Only the root is attached to the system; every other namespace hangs under its outer
            // namespace.
            if (outerNamespace == null)
            {
                system.AddNamespace(nsDef);
            }
            else
            {
                nsDef.ParentNameSpace = outerNamespace;
                outerNamespace.AddNameSpaceDefinition(nsDef);
            }
        }
        return nsDef;
    }
}
