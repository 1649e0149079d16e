/*
 * Compares two imported code models by their systems. The counts must match, and each system here
 * must equal at least one system of the other by its own Equals. Matching runs one way and allows
 * reuse, so with equal counts [A, A] matches [A, B]. The first failure is printed to the console.
 */
using System;
using System.Linq;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
  public class FamixImportCodeModel : CodeModel
  {


    private void DumpFalseMessage(String message)
    {
      Console.WriteLine("Not equals: " + message);
    }

    public override Boolean Equals(Object obj)
    {
      FamixImportCodeModel other = obj as FamixImportCodeModel;
      if (other != null)
      {
        if (Systems.Count == other.Systems.Count)
        {
          foreach (ISystemDefinition system in Systems)
          {
            if (other.Systems.Any(x => system.Equals(x)))
            {
              continue;
            }
            DumpFalseMessage("System Definition failed.");
            return false;
          }
          return true;
        }
        else
        {
          DumpFalseMessage("System.Count failed: " + Systems.Count + ", " + other.Systems.Count);
          return false;
        }
      }
      else
      {
        DumpFalseMessage("CodeModel is null.");
        return false;
      }

    }
  }
}
