/*
 * Models an imported system and defines structural equality between two such systems. The
 * constructor seeds every instance with a _DEFAULT_ namespace. Equals pairs namespaces by full
 * name and hands each pair to the namespace's RecursiveEquals. Each mismatch is written to the
 * console before false is returned.
 */
namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Model
{
	using System;
	using System.Linq;
	using log4net;
	using TelreLix.Domain.Model;
	using TelreLix.Domain.Model.Definition;

	public class FamixImportSystemDefinition : SystemDefinition
	{
        public FamixImportSystemDefinition(ICodeModel model)
        {
            this.Owner = model;
            // This entry is registered at construction, so each side's namespace count in Equals
            // starts from one.
            this.DefaultNamespaceDefinition = new FamixImportNamespaceDefinition() { Name = "_DEFAULT_", FullQualifiedName = "_DEFAULT_", Owner = model };
            this.AddNamespace(this.DefaultNamespaceDefinition);
        }

		private void DumpFalseMessage(string message)
		{
			System.Console.WriteLine(message);
		}

		public override bool Equals(object obj)
		{
		    FamixImportSystemDefinition other = obj as FamixImportSystemDefinition;
		    if (other == null)
					{
						DumpFalseMessage("SystemDefinition is null");
						return false;

					}
            else if((this.Namespaces == null || other.Namespaces == null) && ((this.Namespaces != null) || (other.Namespaces != null)))
            {
                // This branch is reached when exactly one side has a null Namespaces collection.
                // When both are null, control falls through to true.
                DumpFalseMessage("SystemDefinition one Namespaces is null:," + this.Namespaces?.ToString() + "," + other.Namespaces?.ToString());
                return false;
            }
            else if(this.Namespaces != null)
			{
                // Equal counts, plus every namespace on this side being found in the other, mean
                // the two sets correspond one to one when full names are distinct.
                if (this.Namespaces.Count != other.Namespaces.Count)
                {
                    DumpFalseMessage("Mismatch namespace count: " + this.Namespaces.Count + ", " + other.Namespaces.Count);
                    return false;
                }

                foreach (var nNamespace in this.Namespaces)
				{
                    try
                    {
                        // First throws when no namespace with the same full name exists. That
                        // exception is caught below and yields false, as is any exception from the
                        // cast or from RecursiveEquals.
                        var oNamespace = other.Namespaces.First(x => x.FullQualifiedName.Equals(nNamespace.FullQualifiedName));
                        if (!((FamixImportNamespaceDefinition)nNamespace).RecursiveEquals(oNamespace))
                        {
                            DumpFalseMessage("SystemDefinition Equals fails for calling recursiveEquals for: " + nNamespace?.ToString());
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.ToString());
                        DumpFalseMessage("SystemDefinition other does not contain Namespace: " + nNamespace.FullQualifiedName);
                        return false;
                    }
				}
			}

			return true;
		}
	}
}
