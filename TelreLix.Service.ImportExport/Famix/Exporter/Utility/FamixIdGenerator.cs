/*
 * Numbers the elements of a code model with sequential integer FAMIX ids ahead of export.
 * FamixIdGenerator holds one static counter shared by the whole process. FamixIdWalker walks the
 * model depth first and takes the next id for each system, namespace, type, generic parameter,
 * method, parameter, field and local variable it reaches. The ids therefore depend on traversal
 * order and on the counter's value before the walk, and calling Reset first makes a run start at
 * 1.
 */
namespace TelreLix.Service.ImportExport.Famix.Exporter.Utility
{
    using System.Collections.Generic;
    using TelreLix.Domain.Model;
    using TelreLix.Domain.Model.Definition;

	public class FamixIdGenerator
	{
		/// <summary>
		/// Shared by every caller in the process; 0 means no id has been issued since startup or
		/// the last Reset.
		/// </summary>
		private static int currentID = 0;

		/// <summary>
		/// Increments before returning, so after Reset the first call returns 1 and the next
		/// returns 2, and 0 is never handed out.
		/// </summary>
		public static int GetNextFamixId()
		{
			return ++currentID;
		}
        
		public static void Reset()
		{
			currentID = 0;
		}
	}
	    
	class FamixIdWalker : AbstractCodeModelVisitor
	{
		public override void Visit(ICodeModel codemodel)
		{
			foreach (var element in codemodel.Systems)
			{
				element.FamixId = FamixIdGenerator.GetNextFamixId();
				element.Accept(this);
			}
		}

		/// <summary>
		/// The system's own id is assigned in the loop over the code model before Accept is called,
		/// so this step only recurses into namespaces.
		/// </summary>
		public override void Visit(ISystemDefinition system)
		{
			foreach (var element in system.Namespaces)
			{
				element.Accept(this);
			}
		}

		public override void Visit(INamespaceDefinition namespaceDefinition)
		{
			// Types are handled before nested namespaces, so a namespace's types and everything
			// beneath them get lower ids than its sub-namespaces.
			namespaceDefinition.FamixId = FamixIdGenerator.GetNextFamixId();
			foreach (var element in namespaceDefinition.Types)
			{
				element.Accept(this);
			}
			foreach (var element in namespaceDefinition.NestedNamespaces)
			{
				element.Accept(this);
			}
		}

		public override void Visit(ITypeDefinition typeDefinition)
		{
			typeDefinition.FamixId = FamixIdGenerator.GetNextFamixId();
			foreach (var nestedType in typeDefinition.NestedTypes)
			{
				this.Visit(nestedType);
			}

            foreach (var genericType in typeDefinition.GenericInstances)
            {
                this.Visit(genericType);
            }

		    // Generic parameters at type level are numbered here without checking for an existing
		    // id, unlike the method-level loop below.
		    if (typeDefinition.IsGeneric == true)
		    {
		        foreach (var genericParam in typeDefinition.GenericTypeParameters)
		        {
		            genericParam.FamixId = FamixIdGenerator.GetNextFamixId();
		        }
		    }

			foreach (var field in typeDefinition.Members)
			{
				field.Accept(this);
			}
			foreach (var method in typeDefinition.Methods)
			{
				method.Accept(this);
			}
		}

		public override void Visit(IMethodDefinition methodDefinition)
		{
			methodDefinition.FamixId = FamixIdGenerator.GetNextFamixId();
			this.VisitParameters(methodDefinition.Parameters);
			foreach (var vars in methodDefinition.LocalVariables)
			{
				vars.Accept(this);
			}

            if (methodDefinition.IsGeneric == true)
            {
                foreach (var genericParam in methodDefinition.GenericTypeParameters)
                {
                    // A zero id marks a parameter that has not been numbered yet, because the
                    // counter never returns 0. A parameter that already has an id keeps it.
                    if (genericParam.FamixId == 0)
                        genericParam.FamixId = FamixIdGenerator.GetNextFamixId();
                }
            }
		}

		public override void Visit(IFieldDefinition fieldDefinition)
		{
			fieldDefinition.FamixId = FamixIdGenerator.GetNextFamixId();
		}

		private void VisitParameters(ICollection<IParameterDefinition> parameters)
		{
			foreach (var param in parameters)
			{
				param.FamixId = FamixIdGenerator.GetNextFamixId();
			}
		}

		public override void Visit(ILocalVariableDefinition localVariableDefinition)
		{
			localVariableDefinition.FamixId = FamixIdGenerator.GetNextFamixId();
		}
	}
}
