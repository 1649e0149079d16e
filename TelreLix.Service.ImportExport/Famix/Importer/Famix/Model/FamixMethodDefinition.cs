/*
 * Gives imported methods a structural Equals that writes the first difference to the console.
 * Scalar properties are compared first. The return and enclosing types are then compared by
 * FamixId. Last come parameters and local variables, each paired by name and compared through its
 * own Equals. The method's own FamixId is not part of the comparison.
 */
namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
	using System;
	using System.Linq;
	using log4net;
	using TelreLix.Domain.Model;
	using TelreLix.Domain.Model.Definition;

	public class FamixMethodDefinition : MethodDefinition
	{
		private void DumpFalseMessage(string message)
		{
            System.Console.WriteLine("Not equals in '" + this.Name + "': " + message);
		}

		private void DumpFalseMessage(string message, int a, int b)
		{
			System.Console.WriteLine("MethodDefinition differ in: " + message + ", " + a + "," + b);
		}

		private void DumpFalseMessage(string message, float a, float b)
		{
			System.Console.WriteLine("MethodDefinition differ in: " + message + ", " + a + ","+ b);
		}

		public override bool Equals(object obj)
		{
		    if (obj == null)
		    {
		        return false;
		    }

		    FamixMethodDefinition other = obj as FamixMethodDefinition;
		    if (other == null)
		    {
		        DumpFalseMessage("MethodDefinition other is null");
		        return false;

		    }

		    // Each check returns at the first mismatch, so a call prints at most one difference.
		    if (this.IsAbstract != other.IsAbstract)
		    {
		        DumpFalseMessage("IsAbstract not equals");
		        return false;
		    }
		    if (!this.Visibility.Equals(other.Visibility))
		    {
		        DumpFalseMessage("Visibility not equals");
		        return false;
		    }
		    if (!this.Name.Equals(other.Name))
		    {
		        DumpFalseMessage("Name not equals:" + this.Name + "," + other.Name);
		        return false;
		    }
		    if (!this.Signature.Equals(other.Signature))
		    {
		        DumpFalseMessage("Signature not equals");
		        return false;
		    }
		    if (!this.IsConstructor.Equals(other.IsConstructor))
		    {
		        DumpFalseMessage("IsConstructor not equals");
		        return false;
		    }

		    // A return type on one side only fails, while both null passes.
		    if ((this.ReturnType == null && other.ReturnType != null) || (this.ReturnType != null && other.ReturnType == null))
		    {
		        DumpFalseMessage("One ReturnType is null in MethodDefinition: " + this.Signature);
		        return false;
		    }

		    if (this.ReturnType != null && other.ReturnType != null)
		    {
		        // The return type is compared by id only, which keeps the check from recursing
		        // into the referenced type.
		        if (this.ReturnType.FamixId != other.ReturnType.FamixId)
		        {
		            DumpFalseMessage("ReturnType FamixId not equals: ", this.ReturnType.FamixId, other.ReturnType.FamixId);
		            return false;
		        }
		    }

		    if ((this.EnclosingType == null && other.EnclosingType != null) || (this.EnclosingType != null && other.EnclosingType == null))
		    {
		        DumpFalseMessage("One EnclosingType is null in MethodDefinition: " + this.Signature);
		        return false;
		    }

		    if (this.EnclosingType != null && other.EnclosingType != null)
		    {
		        if (this.EnclosingType.FamixId != other.EnclosingType.FamixId)
		        {
		            DumpFalseMessage("EnclosingType not equals");
		            return false;
		        }
		    }

		    // Matching the counts first means that, with distinct names, the name lookup below
		    // pairs every parameter one to one.
		    if (this.Parameters.Count != other.Parameters.Count)
		    {
		        DumpFalseMessage("Parameter count does not match: " + this.Parameters.Count + "," + other.Parameters.Count);
		        return false;
		    }

		    foreach (var param in this.Parameters)
		    {
		        try
		        {
		            // Parameters are looked up by name, so order is ignored: (a, b) and (b, a)
		            // still match. First throws when the other side has no parameter of that name,
		            // and the catch turns this into false.
		            IParameterDefinition other_param = other.Parameters.First(x => x.Name.Equals(param.Name));
		            // For FamixParameterDefinition instances this calls that class's Equals, which
		            // compares FamixId, Name and the enclosing method's name. Anything it throws
		            // also lands in the catch below.
		            if (!param.Equals(other_param))
		            {
		                DumpFalseMessage("Params are not equals: " + param.Name + ", " + other_param.Name);
		                return false;
		            }
		        }
		        catch (Exception e)
		        {
		            DumpFalseMessage("Failure in accessing other parameter using LINQ - mabye null" + e.ToString());
		            return false;
		        } 
		    }

		    if (this.LocalVariables.Count != other.LocalVariables.Count)
		    {
		        DumpFalseMessage("Local variable count does not match: " + this.LocalVariables.Count + "," + other.LocalVariables.Count);
		        return false;
		    }

		    foreach (var localVar in this.LocalVariables)
		    {
		        try
		        {
		            // Local variables are paired by name in the same way as parameters. For
		            // FamixLocalVariableDefinition instances, Equals compares id, name, the two
		            // flags and the type's id.
		            ILocalVariableDefinition other_localVar = other.LocalVariables.First(x => x.Name.Equals(localVar.Name));
		            if (!localVar.Equals(other_localVar))
		            {
		                DumpFalseMessage("LocalVars are not equals: " + localVar.Name + ", " + other_localVar.Name);
		                return false;
		            }
		        }
		        catch (Exception e)
		        {
		            DumpFalseMessage("Failure in accessing other LocalVariable using LINQ - mabye null" + e.ToString());
		            return false;
		        }
		    }

		    return true;
		}
	}
}
