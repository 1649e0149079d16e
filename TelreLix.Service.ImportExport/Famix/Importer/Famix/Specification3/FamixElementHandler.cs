using TelreLix;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.Model;
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using System;
using System.IO.Compression;
using System.Text;


namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3
{
    ///<summary>
    ///Class that handles the conversion 
    ///from a FAMIX element to either a
    ///CodeModelElement or a Dependency
    ///
    ///</summary>
    public class FamixElementHandler
    {
        /// <summary>
        /// Handles one FamixData. Every reference is resolved through the static
        /// FamixData.IdDictonary, so a referenced element must have been built before this handler
        /// resolves it.
        /// </summary>
        private FamixData famixData;
        public FamixElementHandler(FamixData famixData)
        {
            this.famixData = famixData;
        }
        public void HandleInheritance()
        {
            // Both ends are cast and used without null checks. A missing reference throws
            // NullReferenceException, and a non-type element throws InvalidCastException. The link
            // is set in both directions.
            var subClass = (ITypeDefinition)famixData.CodeModelElementFromRefDict("subclass");
            var superClass = (ITypeDefinition) famixData.CodeModelElementFromRefDict("superclass");
            subClass.BaseClass = superClass;
            
            //we need to link the subclass to the derived 
            superClass.AddDerivedType(subClass);
        }
        public PackageDefinition CreatePackageDefinition()
        {
            // The package name is taken as stored, without the underscore and "::" rewriting that
            // classes get.
            var package = new PackageDefinition();
            package.FamixId = famixData.MSEId;
            package.Name = famixData.RetrieveStringValueOrEmpty("name");
            return package;
        }
        public FamixImportNamespaceDefinition CreateNamespace()
        {
            var nameSpace =new FamixImportNamespaceDefinition();
            nameSpace.FullQualifiedName = famixData.RetrieveStringValueOrEmpty("name");
            // The short name is the text after the last '.'. With no dot, LastIndexOf gives -1 and
            // the whole string is kept: "A.B.C" gives "C" and "A" gives "A".
            nameSpace.Name = nameSpace.FullQualifiedName.Substring(nameSpace.FullQualifiedName.LastIndexOf('.') + 1);
            nameSpace.FamixId = famixData.MSEId;
            return nameSpace;
        }
        public ITypeDefinition CreateFamixClass()
        {
           
            var typeDefinition = new FamixImportTypeDefinition();
            typeDefinition.FamixId = famixData.MSEId;
            // GetNameReverseDot throws when name is missing, and this call is outside any try
            // block.
            typeDefinition.Name = famixData.GetNameReverseDot();


            //get the srouce Line
            try
            {
                // The source anchor's attributes are copied into this element so that fileName,
                // startLine and endLine can be read below. A failed cast, or a key that is already
                // present, stops the copy and only writes a console line. The class is still
                // created.
                var sourceAnchor = (CommonFamixBuilder)famixData.IMseBuilderFromRefDict("sourceAnchor");
                if(sourceAnchor!= null)
                {
                    foreach(var keypair in sourceAnchor.GetAttributes())
                    {
                        famixData.AddAttribute(keypair.Key,keypair.Value);    
                    }
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine("Das ist noch zu untersuchen! Exception!");
            }

           
            
            // When no anchor was copied, these fall back to "" and 0.
            typeDefinition.FileName = famixData.RetrieveStringValueOrEmpty("fileName");
            typeDefinition.StartLine = famixData.RetrieveMetricValueOrDefaultValue("startLine");
            typeDefinition.EndLine = famixData.RetrieveMetricValueOrDefaultValue("endLine");
            
            //There may be errors In the type Classed. If the container is not found we will not add
            //name space as container
            try
            {
                // Any exception from here to the package assignment ends this block silently. The
                // metric reads below still run.
                var container = famixData.IMseBuilderFromRefDict("container");
                if (container != null)
                {
                    //we know for sure that the container is a name space.
                    if (container.ElementName.Equals("FAMIX.Namespace"))
                    {
                        typeDefinition.EnclosingNamespace = (INamespaceDefinition)container.GetCodeModelElement;
                        var id = famixData.MSEId;
                        typeDefinition.EnclosingNamespace.Types.Add(typeDefinition);
                    }
                    // it could be a class as well...
                    // we need class because a container could be a parameterized class
                    // we also need an ParamterType because in java the container of a class could be a
                    // formal comment, which in the exported MSE is denoted by an FAMIX.ParameterType
                    else if (container.ElementName.Equals("FAMIX.ParameterizableClass") || container.ElementName.Equals("FAMIX.Class")
                        || container.ElementName.Equals("FAMIX.ParameterType"))
                    {

                        // The type becomes nested in its enclosing class and is registered with
                        // it, so EnclosingNamespace stays unset here.
                        typeDefinition.EnclosingType = (ITypeDefinition)container.GetCodeModelElement;
                        typeDefinition.EnclosingType.AddNestedTypeDefinition(typeDefinition);

                    }
                    else
                    {
                        Console.WriteLine("Undefined type container to add element named " + famixData.ElementName);
                        Console.WriteLine("Undefined type container id: " + container.MSEId.ToString());
                    }
                }
                //if the typeDefinition does not have a container set in the MSE the namespace is not limited. In this, the project faulty access our
                //interpretation of the Famix MSE and we need to investigate. Right now we will simply assume the fullqualified name
                if (typeDefinition.Name != null)
                {
                    if (typeDefinition is INamespaceDefinition)
                    {
                        typeDefinition.FullQualifiedName = typeDefinition.EnclosingNamespace.FullQualifiedName + "." + typeDefinition.Name;
                    }
                    else if (typeDefinition != null && typeDefinition is ITypeDefinition)
                    {
                        // The enclosing type names are prepended innermost first, so they end up
                        // outermost first. Namespace "A.B", with Outer containing Mid containing
                        // this type, gives "A.B.Outer.Mid.Name". A type with no EnclosingNamespace
                        // gets a name that starts at its outermost type.
                        var parentType = typeDefinition.EnclosingType;
                        String classPath = "";
                        //Alle Elternteile sind rekursiv in classPath zu speichern. So lange der Elternteil != null ist
                        while (parentType != null)
                        {
                            classPath = parentType.Name + "." + classPath;
                            parentType = parentType.EnclosingType;
                        }

                        StringBuilder sb = new StringBuilder();
                        if(typeDefinition.EnclosingNamespace != null)
                        {
                            sb.Append(typeDefinition.EnclosingNamespace.FullQualifiedName);
                            sb.Append(".");
                        }
                        sb.Append(classPath);
                        sb.Append(typeDefinition.Name);
                        typeDefinition.FullQualifiedName = sb.ToString();
                        
                    }
                    else
                    {
                        throw new Exception("Unsupported enclosing element");
                    }

                }

                //after everything is set in the type definition set the package
                var package = famixData.IMseBuilderFromRefDict("parentPackage");
                // The package is set last, after the full name is known. A failed cast here is
                // also caught by the catch below.
                if (package != null)
                {
                    var packageDefinitiond = (PackageDefinition)package.GetCodeModelElement;
                    var pckageName = packageDefinitiond.Name;
                    var fullqualifiedName = typeDefinition.FullQualifiedName;
                    
                    typeDefinition.ParentPackage = packageDefinitiond;
                }
          
            }
            catch (Exception ex)
            {
            
            }

            // isInterface only switches Type to Interface; otherwise Type is left as constructed.
            typeDefinition.IsAbstract =famixData.RetrieveMetricBoolValueOrFalse("isAbstract");
            if (famixData.RetrieveMetricBoolValueOrFalse("isInterface"))
            {
                typeDefinition.Type = TypeType.Interface;
            }
    
            // The named metric values are set first, then the typed TypeMetrics properties, both
            // from the same MSE attributes.
            SetMetricsInTypeDefinition(typeDefinition, famixData);

            //set the object specific metric values 
            var typeMetrics = (TypeMetrics)typeDefinition.Metrics;
            typeDefinition.Metrics.NonCommentingLinesOfCode = famixData.RetrieveMetricValueOrDefaultValue("WLOC");
            typeMetrics.WeigthedNumberOfStatements = famixData.RetrieveMetricValueOrDefaultValue("WNOS");
            // The MSE attribute for conditionals is WNOCond.
            typeMetrics.WeightNumberOfConditionals = famixData.RetrieveMetricValueOrDefaultValue("WNOCond");
            typeMetrics.WeightOfClass = famixData.RetrieveFloatMetricValueOrDefaultValue("WOC");
            typeMetrics.WeightedMethodCount = famixData.RetrieveMetricValueOrDefaultValue("WMC");
            typeMetrics.AverageMethodWeight = famixData.RetrieveFloatMetricValueOrDefaultValue("AMW");
            typeMetrics.NumberOfMethods = famixData.RetrieveMetricValueOrDefaultValue("NOM");
            typeDefinition.IsDataClass = famixData.RetrieveMetricBoolValueOrFalse("DataClass");
            typeMetrics.TightClassCohesion = famixData.RetrieveFloatMetricValueOrDefaultValue("TCC");
            typeMetrics.NumberOfPublicAccessorMethods = famixData.RetrieveMetricValueOrDefaultValue("NOAM");
            typeMetrics.NumberOfPublicAttributes = famixData.RetrieveMetricValueOrDefaultValue("NOPA");
            //set clones
            typeMetrics.NumberOfLinesOfCodeDuplicatedInternally = famixData.RetrieveMetricValueOrDefaultValue("IDUPLINES");
		    // Clone counts come from IDUPLINES and EDUPLINES for both classes and methods.
		    typeMetrics.NumberOfLinesOfCodeDuplicatedExternally = famixData.RetrieveMetricValueOrDefaultValue("EDUPLINES");


            /*
            Weighted number of statements	WNOS	Sum of the NOS of all the methods in a class.
            Weighted number of conditionals	WNOCond	Number of conditionals (if-, apply-, invoke-, call-) summed over all methods in a class.
            Weighted number of comments	WNOCmts	Number of comment lines summed over all methods in a class.
            Weight of Class	WOC	Ratio between the number of "functional" public methods/attributes and the total number of public members.
            NOM	Number of methods	
            AMW	Average method weight	Average McCabe ccyclomatic complexityi (CYCLO) for methods defined in the class
            */

            return typeDefinition;
        }


        /// <summary>
        /// Maps MSE attribute names onto the class-layer short names of Famix3MetricProfile. Most
        /// are identical, but WNOC reads WNOCond, NOC reads NOCHLD, NOPRA reads NOPRTA, NOPRM reads
        /// NOPRTM and NOPM reads NOPUBM.
        /// </summary>
        private void SetMetricsInTypeDefinition(FamixImportTypeDefinition typeDefinition, FamixData famixData)
        {

            typeDefinition.Metrics.NonCommentingLinesOfCode = famixData.RetrieveMetricValueOrDefaultValue("WLOC");
            typeDefinition.SetMetricValue("WNOS", famixData.RetrieveMetricValueOrDefaultValue("WNOS"));
			typeDefinition.SetMetricValue("WNOC", famixData.RetrieveMetricValueOrDefaultValue("WNOCond"));
			typeDefinition.SetMetricValue("WNOCmts", famixData.RetrieveMetricValueOrDefaultValue("WNOCmts"));
			// WOC, AMW and TCC keep fractions as float. Every other value here is truncated to an
			// int.
			typeDefinition.SetMetricValue("WOC", famixData.RetrieveFloatMetricValueOrDefaultValue("WOC"));
			typeDefinition.SetMetricValue("ATFD", famixData.RetrieveMetricValueOrDefaultValue("ATFD"));
			typeDefinition.SetMetricValue("WMC", famixData.RetrieveMetricValueOrDefaultValue("WMC"));
			typeDefinition.SetMetricValue("AMW", famixData.RetrieveFloatMetricValueOrDefaultValue("AMW"));
			
			typeDefinition.SetMetricValue("TCC", famixData.RetrieveFloatMetricValueOrDefaultValue("TCC"));
			typeDefinition.SetMetricValue("CRIX",famixData.RetrieveMetricValueOrDefaultValue("CRIX"));
			typeDefinition.SetMetricValue("NOAM", famixData.RetrieveMetricValueOrDefaultValue("NOAM"));
			typeDefinition.SetMetricValue("NOPA", famixData.RetrieveMetricValueOrDefaultValue("NOPA"));
			typeDefinition.SetMetricValue("BUR", famixData.RetrieveMetricValueOrDefaultValue("BUR"));
			typeDefinition.SetMetricValue("BOvR", famixData.RetrieveMetricValueOrDefaultValue("BOvR"));
			
			typeDefinition.SetMetricValue("AMW", famixData.RetrieveFloatMetricValueOrDefaultValue("AMW"));
			typeDefinition.SetMetricValue("NOM", famixData.RetrieveMetricValueOrDefaultValue("NOM"));
			typeDefinition.SetMetricValue("NAS", famixData.RetrieveMetricValueOrDefaultValue("NAS"));
			typeDefinition.SetMetricValue("PNAS",famixData.RetrieveMetricValueOrDefaultValue("PNAS"));
			typeDefinition.SetMetricValue("NProtM", famixData.RetrieveMetricValueOrDefaultValue("NProtM"));
			typeDefinition.SetMetricValue("LOC", famixData.RetrieveMetricValueOrDefaultValue("LOC"));
			typeDefinition.SetMetricValue("CBO", famixData.RetrieveMetricValueOrDefaultValue("CBO"));
			typeDefinition.SetMetricValue("DIT", famixData.RetrieveMetricValueOrDefaultValue("DIT"));
			typeDefinition.SetMetricValue("CW", famixData.RetrieveMetricValueOrDefaultValue("CW"));
			typeDefinition.SetMetricValue("LCOM",famixData.RetrieveMetricValueOrDefaultValue("LCOM"));
			typeDefinition.SetMetricValue("LCC", famixData.RetrieveMetricValueOrDefaultValue("LCC"));
			typeDefinition.SetMetricValue("NOACCM", famixData.RetrieveMetricValueOrDefaultValue("NOACCM"));
			typeDefinition.SetMetricValue("NOVRM", famixData.RetrieveMetricValueOrDefaultValue("NOVRM"));
			typeDefinition.SetMetricValue("RFC", famixData.RetrieveMetricValueOrDefaultValue("RFC"));
			typeDefinition.SetMetricValue("SPIDX",famixData.RetrieveMetricValueOrDefaultValue("SPIDX"));
			typeDefinition.SetMetricValue("NOA", famixData.RetrieveMetricValueOrDefaultValue("NOA"));
			typeDefinition.SetMetricValue("NOC", famixData.RetrieveMetricValueOrDefaultValue("NOCHLD"));
			typeDefinition.SetMetricValue("NOPRA", famixData.RetrieveMetricValueOrDefaultValue("NOPRTA"));
			typeDefinition.SetMetricValue("NOPRM",famixData.RetrieveMetricValueOrDefaultValue("NOPRTM"));
			// NOPA is set a second time. NOPUBA is used when present and NOPA otherwise, so with
			// NOPUBA present its value is written last.
			typeDefinition.SetMetricValue("NOPA", famixData.RetrieveMetricValueOrDefaultValue(famixData.Attributes.ContainsKey("NOPUBA") ? "NOPUBA" : "NOPA"));
			typeDefinition.SetMetricValue("NOPM", famixData.RetrieveMetricValueOrDefaultValue("NOPUBM"));
			
		}
		


        /// <summary>
        /// The same MethodDependency instance is added to both methods. Only the first stored value
        /// of candidates is resolved, and a missing sender or candidate throws
        /// NullReferenceException.
        /// </summary>
        public void HandleFamixInvocation()
        {
            var methodDependency = new MethodDependency();
            var sender = (IMethodDefinition)famixData.CodeModelElementFromRefDict("sender");
            var candidate = (IMethodDefinition) famixData.CodeModelElementFromRefDict("candidates");
            sender.AddMethodDependencyAndTypeDependency(methodDependency);
            candidate.AddMethodDependencyAndTypeDependency(methodDependency);
        
        }

        public ILocalVariableDefinition CreateLocalVariable()
        {
            var lvd = new FamixLocalVariableDefinition();
            lvd.FamixId = famixData.MSEId;
            lvd.Name = famixData.RetrieveStringValueOrEmpty("name");
            lvd.Type = (ITypeDefinition) famixData.CodeModelElementFromRefDict("declaredType");
            // EnclosingMethod is set even when the type is missing. The method must resolve
            // whenever the type does, or the call below throws.
            var method =(IMethodDefinition) famixData.CodeModelElementFromRefDict("parentBehaviouralEntity");
            lvd.EnclosingMethod = method;

            if (lvd.Type != null)
            {
                method.AddLocalVariablesDefinitionWithTypeDependency(lvd);
            }
            else
            {
                Console.WriteLine("Type for LocalVariable is null");
            }
            return lvd;
        }
        /// <summary>
        /// The field is registered with its type only when parentType resolves. hasClassScope marks
        /// it static, and visibility follows RetrieveMemberVisibility.
        /// </summary>
        public IFieldDefinition CreateFamixAttribute()
        {
            var fielDefinition = new FamixFieldDefinition();
            fielDefinition.FamixId = famixData.MSEId;
            fielDefinition.Name = famixData.GetNameReverseDot();

            fielDefinition.EnclosingType = (ITypeDefinition)famixData.CodeModelElementFromRefDict("parentType");
            fielDefinition.Type= (ITypeDefinition)famixData.CodeModelElementFromRefDict("declaredType");
            fielDefinition.IsStatic = famixData.RetrieveMetricBoolValueOrFalse("hasClassScope");
            fielDefinition.Visibility = famixData.RetrieveMemberVisibility();
            if (fielDefinition.EnclosingType != null)
            {
                fielDefinition.EnclosingType.AddFieldDefinitionWithTypeDependency(fielDefinition);
            }
            return fielDefinition;
        }
        public IParameterDefinition CreateFamixParameter()
        {
            var parameterDefinition = new FamixParameterDefinition();
            parameterDefinition.FamixId = famixData.MSEId;
            parameterDefinition.Name = famixData.RetrieveStringValueOrEmpty("name");

            var parantBehaviour = (IMethodDefinition)famixData.CodeModelElementFromRefDict("parentBehaviouralEntity");
            parameterDefinition.Type = (ITypeDefinition)famixData.CodeModelElementFromRefDict("declaredType");

            // A parameter whose declared type does not resolve is not registered with its method,
            // but it still keeps EnclosingMethod.
            if (parameterDefinition.Type == null)
            {
                Console.WriteLine("Der Parameter war null in id: " + famixData.MSEId.ToString());
            }
            else
            {
                parantBehaviour.AddParameterDefinitionWithTypeDependency(parameterDefinition);
            }
            parameterDefinition.EnclosingMethod = parantBehaviour;
            return parameterDefinition;
        }

        /// <summary>
        /// A local variable with a resolved type is added to the accessor method, and an attribute
        /// with a resolved type becomes an accessed member. Parameters are skipped, and a missing
        /// accessor throws in the first two branches.
        /// </summary>
        public void HandleFamixAccess()
        {

            //the sender is a method in which the attributes will be set.
            var sender = (IMethodDefinition)famixData.CodeModelElementFromRefDict("accessor");
            //we may access attributes, and local variables.
            
            var variable = famixData.IMseBuilderFromRefDict("variable");

            //we only need to add the inferface dependencies because we already know the access
            if (variable!= null)
            {
                

                if (variable.ElementName.Equals("FAMIX.LocalVariable"))
                {
                    var localVariableDefinition = (ILocalVariableDefinition)variable.GetCodeModelElement;
                    if(localVariableDefinition.Type != null)
                    {
                        sender.AddLocalVariablesDefinitionWithTypeDependency(localVariableDefinition);
                    }
                    else
                    {
                        Console.WriteLine("Handling FAMIX.Access. Type is null for Variable id " + variable.MSEId.ToString());
                    }
                }
                else if (variable.ElementName.Equals("FAMIX.Attribute"))
                {
                    //add dependency
                    var fieldDefinition = (IFieldDefinition)variable.GetCodeModelElement;
                    if (fieldDefinition.Type != null)
                    {
                        sender.AddAccessedMember(fieldDefinition);
                    }
                    else
                    {
                        Console.WriteLine("Handling FAMIX.Attribute, Type for variable is null. id:" + fieldDefinition.FamixId.ToString());

                    }
                    
                }
                //parameters are handled by the FAMIX.Invocation tag. Because we do not have an own tag for parameter access
                // We  must ignore parameter in this case.
                else if (variable.ElementName.Equals("FAMIX.Parameter")){}
                else {
                    Console.WriteLine("Undefined type for variable in FAMIX.Access. Variable id " + variable.MSEId.ToString());
                }
            }
        }

        public TypeDefinition CreateFamixEnum()
        {
            var enumDefinition = new FamixImportTypeDefinition();
            //enum is a special kind of type.
            enumDefinition.Type = TypeType.Enum;
            enumDefinition.FamixId = famixData.MSEId;
            // The enum name is taken as stored; no full name is assigned here.
            enumDefinition.Name = famixData.RetrieveStringValueOrEmpty("name");
            AddContainer(enumDefinition, "container");
            return enumDefinition;
        }

        public TypeDefinition CreateFamixEnumValue()
        {
            var enumValueDefiniition = new FamixImportTypeDefinition();
            enumValueDefiniition.Type = TypeType.EnumValue;
            enumValueDefiniition.FamixId = famixData.MSEId;
            enumValueDefiniition.Name = famixData.RetrieveStringValueOrEmpty("name");

            // The container comes from parentEnum. AddContainer also accepts Enum and EnumValue
            // containers, which CreateFamixClass does not.
            AddContainer(enumValueDefiniition, "parentEnum");
            return enumValueDefiniition;
        }

        public TypeDefinition CreateParametrizableType()
        {
            var typeDefinition = new FamixImportTypeDefinition();
            // A missing or non-class parameterizableClass throws here, before anything is
            // registered.
            var parameterizableClassBuilder = (FamixImportTypeDefinition)famixData.CodeModelElementFromRefDict("parameterizableClass");

            //A very sophisticated class must be created. The class must mimic the behaviour of its parameterizable class
            //But furthermore metrics and so on are calculated inside the parameterizable class. Usually in Java this is
            //not a problem because the generic type is later set to Object which has no more parameter. In C# we must mimic the
            //behaviour of the parammeterizable class
            var clonedFamixTypeDefinition = (FamixImportTypeDefinition)parameterizableClassBuilder.Clone();

            //now save the typedefinition as generic type argument. We need to set it to null because multiple typedefinitions required
            parameterizableClassBuilder.GenericInstances.Add(clonedFamixTypeDefinition);

            //set the defined attribute to true;
            clonedFamixTypeDefinition.IsGenericTypeInstance = true;
            clonedFamixTypeDefinition.GenericTypeArguments.Add(null);


            // The clone takes this element's MSE id, so references to this id resolve to the
            // clone, not to the original class. Its only generic argument slot is null.
            clonedFamixTypeDefinition.FamixId = famixData.MSEId;
            return clonedFamixTypeDefinition;

        }
        public IMethodDefinition CreateFamixMethod()
        {
            var method = new FamixMethodDefinition();
            method.FamixId = famixData.MSEId;
            method.Name = famixData.RetrieveStringValueOrEmpty("name");
            //get parent
            var parent = (ITypeDefinition)famixData.CodeModelElementFromRefDict("parentType");
            // The method is added to its type only when parentType resolves. ReturnType may stay
            // null.
            if (parent != null)
            {
                method.EnclosingType = parent;
                //now add the method to the parent
                parent.Methods.Add(method);
            }

            //get the return type
            method.ReturnType = (ITypeDefinition)famixData.CodeModelElementFromRefDict("declaredType");

            //now get the signature
            method.Signature = famixData.RetrieveStringValueOrEmpty("signature");


            //assign metrics
            method.Metrics.NumberOfStatements = famixData.RetrieveMetricValueOrDefaultValue("NOS");
            // CyclomaticComplexity reads CYCLO, and MaximumNesting reads MAXNESTING.
            method.Metrics.CyclomaticComplexity = famixData.RetrieveMetricValueOrDefaultValue("CYCLO");
            
            // at least the length metrics
            method.SetMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE, famixData.RetrieveMetricValueOrDefaultValue("LOC"));
            method.Metrics.MaximumNesting= famixData.RetrieveMetricValueOrDefaultValue("MAXNESTING");
            method.Metrics.NumberOfLinesOfCodeDuplicatedInternally = famixData.RetrieveMetricValueOrDefaultValue("IDUPLINES");
            method.Metrics.NumberOfLinesOfCodeDuplicatedExternally = famixData.RetrieveMetricValueOrDefaultValue("EDUPLINES");
            method.IsAbstract = famixData.RetrieveMetricBoolValueOrFalse("isAbstract");
            method.IsConstructor = famixData.RetrieveMetricBoolValueOrFalse("isConstructor");
            method.Visibility = famixData.RetrieveMemberVisibility();
            
            return method;
        }




        /// <summary>
        /// This applies the same container rules as CreateFamixClass, plus Enum and EnumValue
        /// containers. Any exception leaves the type without a container, and nothing is logged.
        /// </summary>
        private void AddContainer(TypeDefinition typeDefinition, String containerName)
        {   /*There may be errors In the type Classed. If the container is not found we will not add
			 * the type
			 */
            try
            {

                var container = famixData.IMseBuilderFromRefDict(containerName);


                if (container != null)
                {
                    //we know for sure that the container is a name space.
                    if (container.ElementName.Equals("FAMIX.Namespace"))
                    {
                        typeDefinition.EnclosingNamespace = (INamespaceDefinition)container.GetCodeModelElement;
                        typeDefinition.EnclosingNamespace.Types.Add(typeDefinition);
                    }
                    // it could be a class as well...
                    // we need class because a container could be a parameterized class
                    // we also need an ParamterType because in java the container of a class could be a
                    // formal comment, which in the exported MSE is denoted by an FAMIX.ParameterType
                    else if (container.ElementName.Equals("FAMIX.ParameterizableClass") || container.ElementName.Equals("FAMIX.Class")
                        || container.ElementName.Equals("FAMIX.Enum") || container.ElementName.Equals("FAMIX.EnumValue")
                        || container.ElementName.Equals("FAMIX.ParameterType"))
                    {
                        typeDefinition.EnclosingType = (ITypeDefinition)container.GetCodeModelElement;
                        typeDefinition.EnclosingType.AddNestedTypeDefinition(typeDefinition);
                    }
                    else
                    {
                        Console.WriteLine("Undefined type container to add element named " + famixData.ElementName);
                        Console.WriteLine("Undefined type container id: " + container.MSEId.ToString());
                    }
                }

            }
            catch (Exception ex)
            {

            }




        }



    }
}
