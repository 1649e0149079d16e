/*
 * A type definition used on the import side, with its own cloning and a field-by-field equality
 * check. Equals runs a fixed chain of comparisons and stops at the first difference, printing a
 * line that names this type's FamixId and Name before it returns false. Clone builds a new
 * instance from a subset of this type's properties. ParentPackage is redeclared here with its own
 * backing field, so this class reads and writes that field instead of the base property.
 */
namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3
{
    #region Using Directives

    using System;
    using System.Linq;

    using TelreLix.Domain.Model;
    using TelreLix.Domain.Model.Definition;

    #endregion

    public class FamixImportTypeDefinition : TypeDefinition
    {
        private PackageDefinition parentPackage = null;

        public FamixImportTypeDefinition() : base()
        {
        }

        public FamixImportTypeDefinition(string name) : base(name)
        {
        }

        /// <summary>
        /// Every mismatch report ends up here as one console line; for example, the int overload
        /// with "StartLine does not match", 10, 12 on a type Foo prints its FamixId, then " - Not
        /// equals in 'Foo': TypeDefinition differ in: StartLine does not match, 10,12".
        /// </summary>
        private void DumpFalseMessage(string message)
        {
            Console.WriteLine(FamixId.ToString() + " - Not equals in '" + Name + "': " + message);
        }

        private void DumpFalseMessage(string message, int a, int b)
        {
            DumpFalseMessage("TypeDefinition differ in: " + message + ", " + a + "," + b);
        }

        private void DumpFalseMessage(string message, float a, float b)
        {
            DumpFalseMessage("TypeDefinition differ in: " + message + ", " + a + "," + b);
        }

        /// <summary>
        /// Copies only the name, lines, file, namespace, enclosing type, package, FQN, abstract
        /// flag, Type and Metrics; members, methods, BaseClass and FamixId are not set on the copy.
        /// </summary>
        public object Clone()
        {
            FamixImportTypeDefinition typeDefinition = new FamixImportTypeDefinition();
            typeDefinition.Name = Name;
            typeDefinition.EndLine = EndLine;
            typeDefinition.StartLine = StartLine;
            typeDefinition.FileName = FileName;
            typeDefinition.EnclosingNamespace = EnclosingNamespace;
            // With an enclosing type present, the copy is also handed to that type's
            // AddNestedTypeDefinition, so cloning changes the enclosing type as well as producing
            // a new object.
            if (EnclosingType != null)
            {
                typeDefinition.EnclosingType = EnclosingType;
                typeDefinition.EnclosingType.AddNestedTypeDefinition(typeDefinition);
            }
            // This goes through the redeclared setter below, so cloning a type whose package is
            // null also writes that setter's console line.
            typeDefinition.ParentPackage = ParentPackage;
            typeDefinition.FullQualifiedName = FullQualifiedName;
            typeDefinition.IsAbstract = IsAbstract;
            typeDefinition.Type = Type;
            typeDefinition.Metrics = Metrics;

            return typeDefinition;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            FamixImportTypeDefinition other = obj as FamixImportTypeDefinition;
            if (other == null)
            {
                DumpFalseMessage("Other in TypeDefinition is null");
                return false;
            }

            // Comparing counts first means that, once every member of this type has a match by
            // name in other below, the two member sets have the same size.
            if (Members.Count != other.Members.Count)
            {
                DumpFalseMessage("Field definition count differs, " + Members.Count + ", "
                                 + other.Members.Count);
                return false;
            }

            foreach (IFieldDefinition field in Members)
            {
                try
                {
                    // First throws when no member of other has this name, and that case is caught
                    // below and returns false; with duplicate names the first match is the one
                    // compared.
                    IFieldDefinition otherFieldDefinition = other.Members.First(x => x.Name.Equals(field.Name));
                    if (otherFieldDefinition == null)
                    {
                        DumpFalseMessage("FieldDefinition is null");
                        return false;
                    }

                    if (!field.Equals(otherFieldDefinition))
                    {
                        DumpFalseMessage("Fields are not equals: " + field.Name + ", " + otherFieldDefinition.Name);
                        return false;
                    }
                }
                catch (Exception)
                {
                    DumpFalseMessage("Remove this exception!!!!!");
                    return false;
                }
            }

            // True exactly when one base class is null and the other is not; only when both are
            // present are they compared, and then by name alone.
            if ((BaseClass == null) != (other.BaseClass == null))
            {
                DumpFalseMessage("One BaseClass for TypeDefinition is null, " + BaseClass + ", " + other.BaseClass);
                return false;
            }

            if (BaseClass != null && other.BaseClass != null)
            {
                if (!BaseClass.Name.Equals(other.BaseClass.Name))
                {
                    DumpFalseMessage("BaseClasses do not match, " + BaseClass.Name + ", " + other.BaseClass.Name);
                    return false;
                }
            }

            if ((Name == null) != (other.Name == null))
            {
                DumpFalseMessage("One Name for TypeDefinition is null, " + Name + ", " + other.Name);
                return false;
            }

            if (Name != null && other.Name != null)
            {
                if (!Name.Equals(other.Name))
                {
                    DumpFalseMessage("Names for TypeDefinition do not match, " + Name + ", " + other.Name);
                    return false;
                }
            }

            // Packages are compared by name only; the case where just one side has a package is
            // handled by the next check.
            if (ParentPackage != null && other.ParentPackage != null)
            {
                if (!ParentPackage.Name.Equals(other.ParentPackage.Name))
                {
                    DumpFalseMessage("Parent Package names do not match: " + ParentPackage.Name + ", "
                                     + other.ParentPackage.Name);
                    return false;
                }
            }

            if ((ParentPackage == null) != (other.ParentPackage == null))
            {
                string one = ParentPackage != null ? ParentPackage.Name : null;
                string theOther = other.ParentPackage != null ? other.ParentPackage.Name : null;
                DumpFalseMessage("One Parent Package is null, " + one + ", " + theOther);
                return false;
            }

            // A null FullQualifiedName on other fails here, before the paired null check further
            // down, so two types that both lack an FQN are never equal.
            if (other.FullQualifiedName == null)
            {
                DumpFalseMessage("TypeDefinition. Other FQN is null");
                return false;
            }

            if (StartLine != other.StartLine)
            {
                DumpFalseMessage("StartLine does not match", StartLine, other.StartLine);
                return false;
            }

            if (EndLine != other.EndLine)
            {
                DumpFalseMessage("EndLine does not match", EndLine, other.EndLine);
                return false;
            }

            if (FileName != other.FileName)
            {
                DumpFalseMessage("FileName does not match:," + FileName + "," + other.FileName);
                return false;
            }

            // Namespaces are matched by their FullQualifiedName, while the mismatch message prints
            // their plain names.
            if (EnclosingNamespace != null && other.EnclosingNamespace != null)
            {
                if (!EnclosingNamespace.FullQualifiedName.Equals(other.EnclosingNamespace.FullQualifiedName))
                {
                    DumpFalseMessage("EnclosingNamespace does not match:," + EnclosingNamespace.Name + ","
                                     + other.EnclosingNamespace.Name);
                    return false;
                }
            }

            if ((EnclosingNamespace == null) != (other.EnclosingNamespace == null))
            {
                DumpFalseMessage("Missing enclosing namespace:," + EnclosingNamespace + "," + other.EnclosingNamespace);
                return false;
            }

            if (FamixId != other.FamixId)
            {
                DumpFalseMessage("TypeDefinition FamixId differs:," + FamixId + "," + other.FamixId);
                return false;
            }

            if ((FullQualifiedName == null) != (other.FullQualifiedName == null))
            {
                DumpFalseMessage("TypeDefinition one FQN is null:," + FullQualifiedName + "," + other.FullQualifiedName);
                return false;
            }

            if (FullQualifiedName != null && other.FullQualifiedName != null)
            {
                if (!FullQualifiedName.Equals(other.FullQualifiedName))
                {
                    DumpFalseMessage("TypeDefinition FQN differs:," + FullQualifiedName + "," + other.FullQualifiedName);
                    return false;
                }
            }

            // Metrics are compared only on whether each side is null, not on their contents.
            if ((Metrics == null) != (other.Metrics == null))
            {
                DumpFalseMessage("TypeDefinition one Metrics object is null differs:," + Metrics + "," + other.Metrics);
                return false;
            }

            if (Methods.Count != other.Methods.Count)
            {
                DumpFalseMessage("TypeDefinition methodCount differs:," + Methods.Count + "," + other.Methods.Count);
                return false;
            }

            if (IsAbstract != other.IsAbstract)
            {
                DumpFalseMessage("TypeDefinition IsAbstract differs:," + IsAbstract + "," + other.IsAbstract);
                return false;
            }

            if (IsInterface != other.IsInterface)
            {
                DumpFalseMessage("TypeDefinition IsInterface differs:," + IsInterface + "," + other.IsInterface);
                return false;
            }

            if (IsDataClass != other.IsDataClass)
            {
                DumpFalseMessage("TypeDefinition IsDataClass differs:," + IsDataClass + "," + other.IsDataClass);
                return false;
            }

            // Methods are matched by Signature rather than name, so overloads pair up correctly;
            // as with fields, a signature missing from other makes First throw and lands in the
            // catch below.
            foreach (IMethodDefinition methodDefinition in Methods)
            {
                try
                {
                    IMethodDefinition otherMethod = other.Methods.First(x => x.Signature.Equals(methodDefinition.Signature));
                    if (otherMethod == null)
                    {
                        DumpFalseMessage("Keine passende Methode im Vergleichsobjekt gefunden:: " + methodDefinition.Name);
                        return false;
                    }

                    if (!methodDefinition.Equals(otherMethod))
                    {
                        DumpFalseMessage("Methods are not equals, " + methodDefinition.Name + "," + otherMethod);
                        return false;
                    }
                }
                catch (Exception)
                {
                    DumpFalseMessage("Keine passende Methode im Vergleichsobjekt gefunden: " + methodDefinition.Name);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hides the base ParentPackage with new, so code that holds this object as a plain
        /// TypeDefinition reads and writes the base property, not this field.
        /// </summary>
        public new PackageDefinition ParentPackage
        {
            get { return parentPackage; }

            set
            {
                // A null assignment is still stored; it only writes a console line first.
                if (value == null)
                {
                    Console.WriteLine("Erwischt");
                }

                parentPackage = value;
            }
        }
    }
}
