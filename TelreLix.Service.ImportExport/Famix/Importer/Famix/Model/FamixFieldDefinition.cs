/*
 * Compares imported field definitions one property at a time, stopping at the first difference
 * among FamixId, Name and Visibility. Each difference is written to the console, followed by the
 * current stack trace. The typed DumpFalseMessage overloads only format the two differing values
 * into one message and forward it to the string version.
 */
using System;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
  public class FamixFieldDefinition : FieldDefinition
  {

    private void DumpFalseMessage(string message)
    {
      Console.WriteLine("This id: " + FamixId + ": Not equals: " + message);
      // StackTrace(true) captures file and line information where symbols are available, which
      // shows the path that led to the failed comparison.
      System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
      Console.WriteLine(t.ToString());
    }


    private void DumpFalseMessage(string message, int a, int b)
    {
      DumpFalseMessage("FieldDefinition differ in: " + message + ", " + a + "," + b);
    }


    private void DumpFalseMessage(string message, float a, float b)
    {
      DumpFalseMessage("FieldDefinition differ in: " + message + ", " + a + "," + b);
    }

    private void DumpFalseMessage(string message, string a, string b)
    {
      DumpFalseMessage("FieldDefinition differ in: " + message + ", " + a + "," + b);
    }

    /// <summary>
    /// A null argument returns false silently, while an object of another type is reported before
    /// false is returned. No inherited state other than FamixId, Name and Visibility takes part in
    /// the comparison.
    /// </summary>
    public override Boolean Equals(Object obj)
    {
      if (obj == null)
      {
        return false;
      }
      FamixFieldDefinition other = obj as FamixFieldDefinition;
      if (other == null)
      {
        DumpFalseMessage("Other in TypeDefinition is null");
        return false;
      }
      if (FamixId != other.FamixId)
      {
        DumpFalseMessage("FamixId differs:", FamixId, other.FamixId);
        return false;
      }
      if (Name != other.Name)
      {
        DumpFalseMessage("Name differs:", Name, other.Name);
        return false;
      }
      if (this.Visibility != other.Visibility)
      {
        DumpFalseMessage("Visibility differs:", Visibility.ToString(), other.Visibility.ToString());
        return false;
      }
      return true;
    }
  }
}
