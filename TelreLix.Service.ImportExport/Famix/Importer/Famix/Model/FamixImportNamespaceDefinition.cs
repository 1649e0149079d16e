/*
 * A namespace definition built from FAMIX import data, with two depths of comparison for checking
 * an imported model against another. Both start from a shared check of FamixId and full name.
 * Equals then walks only nested namespaces, matching each by full name and comparing it with
 * Equals. RecursiveEquals also checks the parent namespace, the type count and each type, and
 * recurses into nested namespaces with RecursiveEquals. Every mismatch is written to the console
 * and ends the comparison with false.
 */
using System;
using System.Linq;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
  public class FamixImportNamespaceDefinition : NamespaceDefinition
  {


    public FamixImportNamespaceDefinition()
    {
      //Default constructor
    }

    /// <summary>
    /// Sets the two values that EqualsForFamixIdAndFqn compares.
    /// </summary>
    public FamixImportNamespaceDefinition(String fqName, int famixID)
    {
      FullQualifiedName = fqName;
      FamixId = famixID;
    }

    private void DumpFalseMessage(String message)
    {
      Console.WriteLine("Not equals in '" + Name + "': " + message);
    }

    /// <summary>
    /// Unlike the string overload, these two print a "TypeMetrics differ" prefix and leave out the
    /// namespace name.
    /// </summary>
    private void DumpFalseMessage(string message, int a, int b)
    {
      Console.WriteLine("TypeMetrics differ in: " + message + ", " + a + "," + b);
    }


    private void DumpFalseMessage(string message, float a, float b)
    {
      Console.WriteLine("TypeMetrics differ in: " + message + ", " + a + "," + b);
    }

    /// <summary>
    /// Two namespaces pass this check when their FamixIds are equal and their full names are both
    /// null or equal by string Equals; the XOR catches the case where exactly one is null. A null
    /// argument returns false without output.
    /// </summary>
    private Boolean EqualsForFamixIdAndFqn(Object obj)
    {
      if (obj == null)
      {
        return false;
      }
      FamixImportNamespaceDefinition other = obj as FamixImportNamespaceDefinition;
      if (other == null)
      {
        DumpFalseMessage("Other in Namespacedefinition Equals is null");
        return false;
      }
      if (FamixId != other.FamixId)
      {
        DumpFalseMessage("NamespaceDefinition FamixId differs:," + FamixId + "," + other.FamixId);
        return false;
      }
      //FullQualifiedName
      if (FullQualifiedName == null ^ other.FullQualifiedName == null)
      {
        DumpFalseMessage("NamespaceDefinition one FQN is null:," + FullQualifiedName + "," + other.FullQualifiedName);
        return false;
      }
      if (FullQualifiedName != null && other.FullQualifiedName != null)
      {
        if (!FullQualifiedName.Equals(other.FullQualifiedName))
        {
          DumpFalseMessage("NamespaceDefinition FQN differs:," + FullQualifiedName + "," + other.FullQualifiedName);
          return false;
        }
      }

      return true;
    }


    /// <summary>
    /// Once the shared check succeeds, obj is known to be a FamixImportNamespaceDefinition, so
    /// other is non-null below. The parents must be both absent or equal by Equals, and the nested
    /// namespace and type counts must agree, before any single element is compared.
    /// </summary>
    public Boolean RecursiveEquals(object obj)
    {
      if (!EqualsForFamixIdAndFqn(obj))
      {
        return false;
      }

      FamixImportNamespaceDefinition other = obj as FamixImportNamespaceDefinition;
      if (ParentNameSpace == null ^ other.ParentNameSpace == null)
      {
        DumpFalseMessage("NamepaceDefinition: One Parentnamespace is null: " + ParentNameSpace + ", " + other.ParentNameSpace);
        return false;
      }
      if (ParentNameSpace != null && other.ParentNameSpace != null)
      {
        if (!ParentNameSpace.Equals(other.ParentNameSpace))
        {
          DumpFalseMessage("Parent namespace not match for namespace:" + ParentNameSpace + "," + other.ParentNameSpace);
          return false;
        }
      }
      if (NestedNamespaces.Count != other.NestedNamespaces.Count)
      {
        DumpFalseMessage("Nested Namespace count for namespace does not match.");
        return false;
      }
      if (Types.Count != other.Types.Count)
      {
        DumpFalseMessage("Types count does not match for namespace." + Types.Count + ", " + other.Types.Count);
        return false;
      }

      // Compare Types
      foreach (ITypeDefinition type in Types)
      {
        // otherType holds this namespace's own type. The cast sits before the try, so a type that
        // is not a FamixImportTypeDefinition throws out of RecursiveEquals instead of reaching the
        // catch.
        FamixImportTypeDefinition otherType = (FamixImportTypeDefinition)type;
        try
        {
          if (otherType.FullQualifiedName == null)
          {
            DumpFalseMessage("Types fully qualified name is null for namespace. Cannot compare to other");
            return false; // otherType.FullQualifiedName is null;
          }
          // The counterpart is found by full name with First, which throws when nothing matches or
          // when a type in other has a null full name. The catch below reports that as a missing
          // type and returns false.
          ITypeDefinition foundType = other.Types.First(x => x.FullQualifiedName.Equals(otherType.FullQualifiedName));
          if (foundType == null)
          {
            DumpFalseMessage("other type to compare to is null in namespace.");
            return false;
          }
          // Both ParentPackage values are printed for every compared pair, even when the pair
          // matches.
          Console.WriteLine("ParentPackage: " + otherType.ParentPackage + "," + ((FamixImportTypeDefinition)foundType).ParentPackage + ",");
          if (!otherType.Equals(foundType))
          {
            DumpFalseMessage("Type does not match in namespace");
            return false;
          }
        }
        catch (Exception)
        {
          DumpFalseMessage("NamespaceDefinition - FQN for a type fails. Other Type does not exsit ." + otherType.FullQualifiedName);
          return false;
        }
      }
      // recursive compare to other namespaces
      foreach (INamespaceDefinition nestedNamespace in NestedNamespaces)
      {
        INamespaceDefinition otherNS;
        try
        {
          // A missing nested namespace makes First throw, and the catch turns that into false. A
          // found one is compared with RecursiveEquals on the cast nested namespace, so the whole
          // subtree is checked.
          otherNS = other.NestedNamespaces.First(x => x.FullQualifiedName.Equals(nestedNamespace.FullQualifiedName));
        }
        catch (Exception)
        {
          DumpFalseMessage("NamepaceDefinition recursiveEQuals fails for nestedNamespace: " + nestedNamespace.FullQualifiedName);
          return false;
        }
        if (!((FamixImportNamespaceDefinition)nestedNamespace).RecursiveEquals(otherNS))
        {
          DumpFalseMessage("RecursiveEquals for NestedNamesapces fails: " + nestedNamespace.FullQualifiedName);
          return false;
        }

      }
      return true;
    }



    /// <summary>
    /// A shallower check than RecursiveEquals: after the shared check it compares only nested
    /// namespaces, each matched by full name and compared with its own Equals. Types and the parent
    /// are ignored.
    /// </summary>
    public override Boolean Equals(Object obj)
    {
      if (!EqualsForFamixIdAndFqn(obj))
      {
        return false;
      }

      FamixImportNamespaceDefinition other = obj as FamixImportNamespaceDefinition;
      if (NestedNamespaces.Count != other.NestedNamespaces.Count)
      {
        // Unequal nested counts return false without any console output, unlike the other
        // mismatches.
        return false;
      }

      foreach (INamespaceDefinition nestedNamespace in NestedNamespaces)
      {
        try
        {
          // When no nested namespace in other has the same full name, First throws, and the catch
          // reports it and returns false.
          INamespaceDefinition otherNS = other.NestedNamespaces.First(x => x.FullQualifiedName.Equals(nestedNamespace.FullQualifiedName));
          if (!nestedNamespace.Equals(otherNS))
          {
            DumpFalseMessage("NamespaceDefinition: NestedNamespaces differ, " + nestedNamespace.FullQualifiedName + ", " + otherNS.FullQualifiedName);
            return false;
          }
        }
        catch (Exception)
        {
          DumpFalseMessage("other does not provide nestednamespace for: " + nestedNamespace.FullQualifiedName);
          return false;
        }
      }
      return true;
    }




  }
}
