/*
 * Gives imported parameters an Equals that compares FamixId, Name and the enclosing method's name,
 * stopping at the first difference. Every DumpFalseMessage overload passes its text to the string
 * version, which prefixes this parameter's FamixId.
 */
namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
	using System;
	using log4net;
	using TelreLix.Domain.Model;
	using TelreLix.Domain.Model.Definition;

	public class FamixParameterDefinition : ParameterDefinition
	{
		private void DumpFalseMessage(string message)
		{
			Console.WriteLine("This id: " + this.FamixId + ": Not equals: " + message);
		}

		private void DumpFalseMessage(string message, int a, int b)
		{
			DumpFalseMessage("FieldDefinition differ in: " + message + ", " + a + "," + b);
		}

		private void DumpFalseMessage(string message, float a, float b)
		{
			DumpFalseMessage("FieldDefinition differ in: " + message + ", " + a + ","+ b);
		}

		private void DumpFalseMessage(string message, string a, string b)
		{
			DumpFalseMessage("FieldDefinition differ in: " + message + ", " + a + ","+ b);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			FamixParameterDefinition other = obj as FamixParameterDefinition;
		    if (other == null)
		    {
		        DumpFalseMessage("Other in TypeDefinition is null");
		        return false;

		    }

		    if (this.FamixId != other.FamixId)
		    {
		        DumpFalseMessage("FamixId differs:", this.FamixId, other.FamixId);
		        return false;
		    }

		    if (this.Name != other.Name)
		    {
		        DumpFalseMessage("Name differs:", this.Name, other.Name);
		        return false;
		    }

		    // Only method names are compared here, so a parameter of one overload equals a
		    // parameter with the same id and name in another overload. A null EnclosingMethod on
		    // either side throws at this point. When the call comes from
		    // FamixMethodDefinition.Equals, that exception is caught there and yields false.
		    if (this.EnclosingMethod.Name != other.EnclosingMethod.Name)
		    {
		        DumpFalseMessage("Enclosing method name differs:", this.EnclosingMethod.ToString(), other.EnclosingMethod.ToString());
		        return false;
		    }

		    return true;
		}
	}
}
