/*
 * Gives imported local variables a field-by-field Equals that writes the first difference to the
 * console. The checks run in a fixed order: FamixId, Name, IsConstant, IsModified, then the type.
 * The first mismatch returns false.
 */
namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
	using System;
	using System.Diagnostics;
	using log4net;
	using TelreLix.Domain.Model;
	using TelreLix.Domain.Model.Definition;

	public class FamixLocalVariableDefinition : LocalVariableDefinition
	{
		/// <summary>
		/// Prints the variable's name and a full stack trace, so the output shows which chain of
		/// Equals calls reached the mismatch.
		/// </summary>
		private void DumpFalseMessage(string message)
		{
            System.Console.WriteLine("Not equals in '" + this.Name + "': " + message);
            var st = new StackTrace(true);
            System.Console.WriteLine(st.ToString());
		}

		private void DumpFalseMessage(string message, int a, int b)
		{
			System.Console.WriteLine("LocalVariable differ in: " + message + ", " + a + "," + b);
		}

		private void DumpFalseMessage(string message, float a, float b)
		{
			System.Console.WriteLine("LocalVariable differ in: " + message + ", " + a + ","+ b);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

		    FamixLocalVariableDefinition other = obj as FamixLocalVariableDefinition;
		    if (other == null)
		    {
		        DumpFalseMessage("LocalVaraible other is null");
		        return false;

		    }

		    if (this.FamixId != other.FamixId)
		    {
		        DumpFalseMessage("FamixId differs:", this.FamixId, other.FamixId);
		        return false;
		    }

		    // The string != operator compares by value, and two null names count as equal.
		    if (this.Name != other.Name)
		    {
		        DumpFalseMessage("Name differs:" + this.Name + "," + other.Name);
		        return false;
		    }

		    if (this.IsConstant != other.IsConstant)
		    {
		        DumpFalseMessage("IsConstant differs:" + this.IsConstant + "," + other.IsConstant);
		        return false;
		    }

		    if (this.IsModified != other.IsModified)
		    {
		        DumpFalseMessage("IsModified differs:" + this.IsModified + "," + other.IsModified);
		        return false;
		    }

		    // A type on one side only is a mismatch, while both null passes.
		    if ((this.Type == null && other.Type != null) || (this.Type != null && other.Type == null))
			{
				DumpFalseMessage("One Type is null in LocalVariableDefinition");
				return false;
			}

			if (this.Type != null && other.Type != null)
			{
				// Types are compared by FamixId alone, so this check does not descend into the
				// type's own members. Ids from the two models must line up for it to pass.
				if (this.Type.FamixId != other.Type.FamixId)
				{
					DumpFalseMessage("Type not equals: " + this.Type.FamixId + "," + other.Type.FamixId);
					return false;
				}
			}

			return true;
		}
	}
}
