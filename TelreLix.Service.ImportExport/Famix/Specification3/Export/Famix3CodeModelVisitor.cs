using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Linq;
using log4net;

using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Service.ImportExport.Famix.Exporter;
using TelreLix.Service.ImportExport.Famix.Exporter.Utility;

namespace TelreLix.Service.ImportExport.Famix.Specification3.Export
{
	/// <summary>
	/// unified exporter
	/// </summary>
	public class Famix3CodeModelVisitor : AbstractFamixCodeModelExporter {

		/// <summary>
		/// store the new written file anchor id .. 
		/// </summary>
		int currentFileAnchorId;

		/// <summary>
		/// the exported type filename - may be null if typedefinition is within a external uit
		/// </summary>
		string exportedTypeFileName = null;
		
		/// <summary>
		/// The culture info for exporting numbers with "-english" number format (e.g. 1.0) instead of "-german" number format (e.g. 1,0)
		/// </summary>
		private CultureInfo enUsCultureInfo = new CultureInfo("en-US");
		
		/// <summary>
		/// the logger
		/// </summary>
		private static readonly ILog LOGGER = LogManager.GetLogger(typeof(Famix3CodeModelVisitor));
		
		/// <summary>
		/// shall we try to write the generated source? - only a single Type #legacy
		/// </summary>
		private bool writeGeneratedSourceCode = true;

		/// <summary>
		/// Chooses FAMIX.Package instead of FAMIX.Namespace for both systems and namespaces.
		/// </summary>
		private bool createFamixPackages;
        
		/// <summary>
		/// if there is a need to write the source code into other
		/// export formats, specify the path to the famix file root
		/// </summary>
		private string pathToFamixFile;
		
		/// <summary>
		/// ctor, of the type exporter
		/// </summary>
		/// <param name="_writer"></param>
		/// <param name="nosIntoLoc"></param>
		/// <param name="createFamixPackages"></param>
		public Famix3CodeModelVisitor(StreamWriter _writer, bool nosIntoLoc, bool createFamixPackages, bool writeGeneratedSourceCode) : 
			base(_writer, nosIntoLoc) {
			// This constructor leaves pathToFamixFile null, so generated files go under
			// "GeneratedSource" relative to the process's current directory.
			this.writeGeneratedSourceCode = writeGeneratedSourceCode;
			this.createFamixPackages = createFamixPackages;
		}

        /// <summary>
        /// ctor, of the type exporter
        /// </summary>
        /// <param name="_writer"></param>
        /// <param name="nosIntoLoc"></param>
        /// <param name="createFamixPackages"></param>
        public Famix3CodeModelVisitor(StreamWriter _writer, bool nosIntoLoc, bool createFamixPackages, String path) : 
			base(_writer, nosIntoLoc) {
			// This constructor keeps writeGeneratedSourceCode at its default of true and roots
			// generated files under the given path.
			this.pathToFamixFile = path;
			this.createFamixPackages = createFamixPackages;
		}
		
		/// <summary>
		/// Default visit method
		/// </summary>
		/// <param name="codemodel">Code model.</param>
		public override void Visit(ICodeModel codemodel) {
			
			// Everything is wrapped in one outer list. Invocations follow all systems and stay
			// inside it.
			writer.WriteLine("( ");
			foreach (ISystemDefinition system in codemodel.Systems) {
				system.Accept(this);
			}
			
			// export method dependencies
			ExportMethodDependencies(codemodel);
			writer.WriteLine( ")" );
		}
		
		/// <summary>
		/// Visit a system.
		/// </summary>
		/// <param name="system">A system.</param>
		public override void Visit(ISystemDefinition system) {
			
			String systemName = system.Name;
			// Only the last path segment is kept. "a\b\Core" becomes "Core". Null or empty names
			// are left as they are.
			if(!String.IsNullOrEmpty(systemName) && systemName.Contains("\\")) {
				systemName = system.Name.Substring(system.Name.LastIndexOf("\\") + 1);
			}
			
			LOGGER.Debug("exporting SystemDefinition'" + system.Name + "' as SystemDefinition '"+systemName+"'");
			
			//write the detail element "(name 'xyz') "
			if (!createFamixPackages) {
				writer.WriteLine( "(FAMIX.Namespace" );
			} else {
				writer.WriteLine( "(FAMIX.Package" );
			}
	        if (!String.IsNullOrEmpty(system.Name)) {
				writer.WriteLine("\t(id: {0})", system.FamixId);
				
				// The language is appended to the name, for example "Core ( X )", and dots in the
				// result become "::".
				string famixName = systemName + " ( " + system.Language + " )";
				famixName = replaceDot(famixName);
				writer.WriteLine("\t(name '{0}')",famixName);
				writer.WriteLine( ")" );
				
	        } else {
				// A system with an empty name is written as '_DEFAULT_' and keeps its FamixId.
				writer.WriteLine("\t(id: {0})", system.FamixId);
				writer.WriteLine("\t(name '_DEFAULT_')");
				writer.WriteLine( ")" );
			}
			
			// export namespaces
			foreach (INamespaceDefinition element in system.Namespaces) {
				element.Accept(this);
			}
			
			LOGGER.Debug("exporting SystemDefinition'" + system.Name + "' finished");
		}
		
		/// <summary>
		/// Visit a namespace.
		/// </summary>
		/// <param name="namespaceDefinition">A namespace.</param>
		public override void Visit(INamespaceDefinition namespaceDefinition) {
			
			LOGGER.Debug("exporting NamespaceDefinition'"+namespaceDefinition.FullQualifiedName+"' ... #NS :"+namespaceDefinition.NestedNamespaces.Count+" #Types:"+namespaceDefinition.Types.Count);
			if (!createFamixPackages) {
				writer.WriteLine( "(FAMIX.Namespace" );
			} else {
				writer.WriteLine( "(FAMIX.Package" );
			}
	        // The emptiness check is on Name, but FullQualifiedName is what gets written.
	        if (!String.IsNullOrEmpty(namespaceDefinition.Name)) {
				writer.WriteLine("\t(id: {0})", namespaceDefinition.FamixId);
				
				writer.WriteLine("\t(name '{0}')",replaceDot(namespaceDefinition.FullQualifiedName));
				writer.WriteLine( ")" );
				
	        } else {
				writer.WriteLine("\t(id: {0})", namespaceDefinition.FamixId);
				writer.WriteLine("\t(name '_DEFAULT_')");
				writer.WriteLine( ")" );
			}
			// Types are written before nested namespaces, so a namespace's own types precede those
			// of its children.
			foreach (ITypeDefinition classDefinition in namespaceDefinition.Types) {
				classDefinition.Accept(this);
			}

			// write all the nested namespaces;
			foreach (INamespaceDefinition ns in namespaceDefinition.NestedNamespaces) {
				LOGGER.Debug( "exporting nested NamespaceDefinition '" + ns.Name +"'");
				ns.Accept(this);
				LOGGER.Debug( "exporting nested NamespaceDefinition '" + ns.Name +"' finished");
			}
			LOGGER.Debug( "exporting NamespaceDefinition'"+namespaceDefinition.FullQualifiedName+"' finished");
		}
		
		/// <summary>
		/// Visits a type.
		/// Exporting a type (a class) includes:
		/// *** to get
		///   - all methods
		///   - all lines of code + all information about lines of code
		///   - ...
		/// </summary>
		/// <param name="typeDefinition">A type definition.</param>
		public override void Visit(ITypeDefinition typeDefinition) {

			// Ignore generic type parameters + instances
			if(typeDefinition.IsGenericTypeParameter || typeDefinition.IsGenericTypeInstance)
				return;
			
		
			// class generation (export)
			LOGGER.Debug("exporting '"+typeDefinition.FullQualifiedName+"'" );
			// The order is fixed: ExportFamixType (or ExportFamixEnum) sets currentFileAnchorId,
			// and ExportFamixClassFileLocation then writes the anchor under that id and sets
			// exportedTypeFileName for the methods that follow.
			ExportFamixType(typeDefinition);
			ExportFamixClassFileLocation(typeDefinition);
			
			// export generic types
			if(typeDefinition.IsGeneric) {
				// Parameter types are written before the instances that reference the generic
				// type.
				ExportParameterTypes(typeDefinition);
				ExportGenericTypeInstance(typeDefinition);
			}
			
			ExportInheritanceDefinition(typeDefinition);
			
			// iterate the methods
			foreach (IMethodDefinition mdef in typeDefinition.Methods) {
				mdef.Accept(this);
			}
			
			// export fields
			foreach (IFieldDefinition fdef in typeDefinition.Members) {
				fdef.Accept(this);
			}
			
			// export nested types
			foreach (ITypeDefinition classDefinition in typeDefinition.NestedTypes) {
				// Nested types are visited after this type's methods and fields because each
				// nested Visit ends by resetting exportedTypeFileName to null. If this loop ran
				// earlier, the outer type's remaining methods would be written without a source
				// anchor.
				Visit(classDefinition);
			}
			
			// nested quirk: free for next types, we need this for the next class/next method
			exportedTypeFileName = null;
		}

		/// <summary>
		/// Export generic type instance.
		/// </summary>
		/// <param name="classDefinition">Class definition.</param>
		private void ExportGenericTypeInstance(ITypeDefinition classDefinition) {
			
			// An instance gets no class element or file anchor of its own. Its methods use the
			// exportedTypeFileName of the generic type, which was set before this call.
			foreach (ITypeDefinition typeInstance in classDefinition.GenericInstances) {
				writer.WriteLine("(FAMIX.ParameterizedType");
				writer.WriteLine("\t(id: {0})", typeInstance.FamixId);
				writer.WriteLine("\t(parameterizableClass (ref: {0}))", classDefinition.FamixId);
				writer.Write("\t(arguments ");
				foreach (ITypeDefinition genericArgument in typeInstance.GenericTypeArguments) {
					// the Famix 3 importer leaves an instance's arguments unresolved (null)
					if (genericArgument != null) {
						writer.Write("(ref: {0}) ", genericArgument.FamixId);
					}
				}
				writer.WriteLine(")");
				writer.WriteLine(")");
				
				ExportInheritanceDefinition(typeInstance);
				
				// iterate the methods
				foreach (IMethodDefinition mdef in typeInstance.Methods) {
					mdef.Accept(this);
				}
				
				// export fields
				foreach (IFieldDefinition fdef in typeInstance.Members) {
					fdef.Accept(this);
				}
				// export nested types
				foreach (ITypeDefinition classDefinitionX in typeInstance.NestedTypes) {
					Visit(classDefinitionX);
				}
			}
		}
		
		/// <summary>
		/// Export parameter types.
		/// </summary>
		/// <param name="classDefinition">Class definition.</param>
		private void ExportParameterTypes(ITypeDefinition classDefinition) {
			
			foreach (ITypeDefinition paramType in classDefinition.GenericTypeParameters) {
				writer.WriteLine("(FAMIX.ParameterType");
				writer.WriteLine("\t(id: {0})", paramType.FamixId);
				// Parameter type names are written as they are, without replaceDot.
				writer.WriteLine("\t(name '{0}')", paramType.Name);
				writer.WriteLine("\t(container (ref: {0}))", classDefinition.FamixId);
				writer.WriteLine(")");
			}
		}

		/// <summary>
		/// The INHERITANCE definition.
		/// The python famix_st_exporter.py scripts shows how to use "Inheritance" relationships between classes.
		/// A Famix file can contain specializations between Famix.Class (C in famix) instances as follows:
		///				(FAMIX.Inheritance (id: 3544)
		///				(subclass (ref: 3540))
		///				(superclass (ref: 2335))
		///			)
		///		A similar specialization element (Inheritance or Specialization) may be defined between Famix.Class and C++.Qmobject.
		///		In this case the relationship is: The C instance is a subclass of the Qmobject instance.  
		/// </summary>
		/// <param name="classDefinition">
		/// A <see cref="ITypeDefinition"/>
		/// </param>
		private void ExportInheritanceDefinition(ITypeDefinition classDefinition) {
			try {
				
				// no inheritance on interfaces
				if (!classDefinition.IsInterface && ! classDefinition.IsDelegate) {
					
					if(classDefinition.BaseClass != null) {
						// A base class of System.Object produces no Inheritance element. The match
						// is on the exact full name.
						if (!classDefinition.BaseClass.FullQualifiedName.Equals("System.Object")) {
							writer.WriteLine("(FAMIX.Inheritance");
							// Inheritance and Access ids come fresh from the generator and are not
							// stored on the model, so every export gives new ids.
							writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
							writer.WriteLine("\t(subclass (ref: {0}))", classDefinition.FamixId);
							writer.WriteLine("\t(superclass (ref: {0}))", classDefinition.BaseClass.FamixId);
							writer.WriteLine(")");
						}
					}
				} else {
					// Only interfaces and delegates export their implemented interfaces here.
					// Classes export only their base class.
					foreach (ITypeDefinition implementedInterface in classDefinition.ImplementedInterfaces) {
						writer.WriteLine("(FAMIX.Inheritance");
						writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
						writer.WriteLine("\t(subclass (ref: {0}))", classDefinition.FamixId);
						writer.WriteLine("\t(superclass (ref: {0}))", implementedInterface.FamixId);
						writer.WriteLine(")");
					}
					
					// This warning is logged once for every interface or delegate exported.
					LOGGER.Warn("Interface and Delegate inheritance is not handled so far...!!!");
				}
			} catch (Exception) {
				throw;
			}
		}
		
		
		/// <summary>
		/// Exporting a type into the famix format.
		/// </summary>
		/// <param name="typeDefinition">Type definition.</param>
		private void ExportFamixType(ITypeDefinition typeDefinition) {
			
			// Enums return early, but ExportFamixEnum also reserves currentFileAnchorId, so the
			// file anchor written afterwards still has an id.
			if (typeDefinition.IsEnum) {
				ExportFamixEnum(typeDefinition);
				return;
			}
			//write the detail element "(name 'xyz') "
			if (typeDefinition.IsGeneric) {
				writer.WriteLine( "(FAMIX.ParameterizableClass" );
			} else {
				writer.WriteLine( "(FAMIX.Class" );
			}
			
			writer.WriteLine("\t(id: {0})", typeDefinition.FamixId);
			writer.WriteLine("\t(name '{0}')",replaceDot(typeDefinition.Name));
			
			// This id is only reserved here. The FAMIX.FileAnchor carrying it is written next by
			// ExportFamixClassFileLocation, so ExportFamixType must always run first.
			currentFileAnchorId = FamixIdGenerator.GetNextFamixId();
			writer.WriteLine("\t(sourceAnchor (ref: {0}))", currentFileAnchorId);
			ExportModifiers(typeDefinition);
			int id = 0;
			// Inner types are contained by their enclosing type and all others by their namespace,
			// so top-level types need a non-null EnclosingNamespace.
			if(typeDefinition.IsInnerClass) {
				id = typeDefinition.EnclosingType.FamixId;
			} else {
				id = typeDefinition.EnclosingNamespace.FamixId;
			}
			
			writer.WriteLine("\t(container (ref: {0}))", id);
			writer.WriteLine("\t(isInterface {0})", typeDefinition.IsInterface ? "true" : "false");
			writer.WriteLine("\t(stub {0})", typeDefinition.IsStub ? "true" : "false");
			writer.WriteLine("\t(DataClass {0})", typeDefinition.IsDataClass ? "true" : "false");
			
			// metrics
			writer.WriteLine("\t(WLOC {0})", String.Format(enUsCultureInfo, "{0:F2}", typeDefinition.GetFloatMetricValue("LOC", 0)));
			// Integer metrics get a literal ".0" or ".00" appended so they read as decimals. A
			// value of 12 is written as "12.0".
			writer.WriteLine("\t(WNOS {0}.0)", (typeDefinition.IsInterface ? 0 : typeDefinition.Metrics.WeigthedNumberOfStatements));
			writer.WriteLine("\t(WNOCond {0}.0)", (typeDefinition.IsInterface ? 0 : typeDefinition.Metrics.WeightNumberOfConditionals));
			// A NaN weight is written as 0.00 rather than as the culture's NaN text.
			writer.WriteLine("\t(WOC {0})", String.Format(enUsCultureInfo, "{0:F2}", Double.IsNaN(typeDefinition.Metrics.WeightOfClass) ? 0 : typeDefinition.Metrics.WeightOfClass));
			writer.WriteLine("\t(WMC {0}.00)", (typeDefinition.IsInterface ? 0 : typeDefinition.Metrics.WeightedMethodCount));
			writer.WriteLine("\t(TCC {0})", String.Format(enUsCultureInfo, "{0:F2}", typeDefinition.Metrics.TightClassCohesion));
			
			writer.WriteLine("\t(NOAM {0}.00)", typeDefinition.Metrics.NumberOfPublicAccessorMethods );
			writer.WriteLine("\t(NOPA {0}.0)", (typeDefinition.IsInterface ? 0 : typeDefinition.Metrics.NumberOfPublicAttributes) );
			//AMW - Average Method Weight
			writer.WriteLine("\t(AMW {0})", String.Format(enUsCultureInfo, "{0:F2}", (typeDefinition.IsInterface ? 0 : typeDefinition.Metrics.AverageMethodWeight )));
			writer.WriteLine("\t(NOM {0}.00)", (typeDefinition.IsInterface ? 0 : typeDefinition.Metrics.NumberOfMethods) );
			
			// This counts every non-public method, private ones included, not only protected ones.
			writer.WriteLine("\t(NProtM {0}.00)", typeDefinition.Methods.Count(m => !m.IsPublic) );
			writer.WriteLine("\t(IDUPLINES {0}.00)", typeDefinition.Metrics.NumberOfLinesOfCodeDuplicatedInternally );
			writer.WriteLine("\t(EDUPLINES {0}.00)", typeDefinition.Metrics.NumberOfLinesOfCodeDuplicatedExternally );
			// LOC repeats the value already written as WLOC. Both read the "LOC" metric with a
			// default of 0.
			writer.WriteLine("\t(LOC {0})", String.Format(enUsCultureInfo, "{0:F2}", typeDefinition.GetFloatMetricValue("LOC", 0)) );
			
			writer.WriteLine(")");
		}
		
		/// <summary>
		/// Exports a Famix enum into the Root famix element
		/// </summary>
		/// <param name="typeDefinition">Type definition.</param>
		private void ExportFamixEnum(ITypeDefinition typeDefinition) {
			
			writer.WriteLine( "(FAMIX.Enum" );
			writer.WriteLine("\t(id: {0})", typeDefinition.FamixId);
			writer.WriteLine("\t(name '{0}')",replaceDot(typeDefinition.Name));
			int id = 0;
			if(typeDefinition.IsInnerClass) {
				id = typeDefinition.EnclosingType.FamixId;
			} else {
				id = typeDefinition.EnclosingNamespace.FamixId;
			}
			writer.WriteLine("\t(container (ref: {0}))", id);
			
			ExportModifiers(typeDefinition);
			currentFileAnchorId = FamixIdGenerator.GetNextFamixId();
			writer.WriteLine("\t(sourceAnchor (ref: {0}))", currentFileAnchorId);
			writer.WriteLine(")");
		}

		/// <summary>
		/// Write a FileAnchor of a suitable class
		/// </summary>
		/// <param name="classDefinition">Class definition.</param>
		private void ExportFamixClassFileLocation(ITypeDefinition classDefinition) {
			
			writer.WriteLine( "(FAMIX.FileAnchor (id: {0})", currentFileAnchorId );
			
			if (classDefinition.FileName != null) {
				// Setting exportedTypeFileName here is what gives every method of this type its
				// own FileAnchor in Visit(IMethodDefinition).
				exportedTypeFileName = classDefinition.FileName;
				writer.WriteLine("\t(fileName '{0}')", classDefinition.FileName);
				writer.WriteLine("\t(startLine {0})", classDefinition.StartLine );
				writer.WriteLine("\t(endLine {0})", classDefinition.EndLine );
			} else {
				if(writeGeneratedSourceCode && !classDefinition.IsStub) {
					
					// If writing fails, the returned error text becomes both the fileName and the
					// file name used by the method anchors.
					string filename = ExportGeneratedSourceCode(classDefinition);
					exportedTypeFileName = filename;
					writer.WriteLine("\t(fileName '{0}')", filename);
					writer.WriteLine("\t(startLine {0})", classDefinition.StartLine );
					writer.WriteLine("\t(endLine {0})", classDefinition.EndLine );
				} else {
					// For stubs, or when generation is off, the placeholder name is written but
					// exportedTypeFileName is left unchanged. A type visited with it null gets no
					// method anchors.
					writer.WriteLine("\t(fileName '{0}')", "unknown_path\\_unknown_file" );
					writer.WriteLine("\t(startLine {0})", classDefinition.StartLine );
					writer.WriteLine("\t(endLine {0})", classDefinition.EndLine );
				}
			}
			writer.WriteLine( ")" );
		}
		
		/// <summary>
		/// Export generated source code
		/// </summary>
		/// <param name="classDefinition">Class definition.</param>
		private String ExportGeneratedSourceCode(ITypeDefinition classDefinition) {
			
			String theFileName = null;
			String theFileNameExport = null;
			try {
				string fullQualifiedName = classDefinition.FullQualifiedName;
				// The namespace part becomes a directory path. "Core.Util.Foo" gives "Core\Util",
				// and a name without a dot gives "".
				int pos = fullQualifiedName.LastIndexOf('.');
				string filePath = pos < 0 ? "" : fullQualifiedName.Substring(0, pos);
				
				filePath = filePath.Replace(".", "\\");
				
				String currentDirectory = "";
				if(!String.IsNullOrEmpty(pathToFamixFile)) {
					currentDirectory += pathToFamixFile + "\\";
				}
				currentDirectory += "GeneratedSource\\"+filePath;
				
				if (!System.IO.Directory.Exists(currentDirectory)) {
					System.IO.Directory.CreateDirectory(currentDirectory);
				}
				
				// With pathToFamixFile "out", FullQualifiedName "Core.Util.Foo" and Name "Foo",
				// the file is "out\GeneratedSource\Core\Util\Foo.cs". The exported name stays
				// relative: "GeneratedSource\Core\Util\Foo.cs".
				theFileName = currentDirectory + "\\" + classDefinition.Name + ".cs";
				theFileNameExport = "GeneratedSource\\" + filePath + "\\" + classDefinition.Name + ".cs";
				// Angle brackets are not allowed in Windows file names, so "List<T>" becomes
				// "List_T_" in both names.
				theFileName = theFileName.Replace("<", "_");
				theFileName = theFileName.Replace(">", "_");
				theFileNameExport = theFileNameExport.Replace("<", "_");
				theFileNameExport = theFileNameExport.Replace(">", "_");
				
				// File.CreateText overwrites an existing file, so a type exported twice keeps only
				// the last source.
				using (StreamWriter sw = File.CreateText(theFileName)) {
					sw.WriteLine(classDefinition.SourceCode.Code);
					sw.Flush();
				}
				
			} catch (Exception e) {
				LOGGER.Error("could not write generated source, reason: " + e.Message , e);
				// If the failure happens before theFileName is assigned, the message shows an
				// empty file name.
				return "could not write " + theFileName + " no code available";
			}
			return theFileNameExport;
		}
		
		/// <summary>
		/// Replaces the dot with the string "::"
		/// </summary>
		/// <param name="stringToWrite">The string to write.</param>
		/// <returns></returns>
		private string replaceDot(string stringToWrite) {
			
			if(stringToWrite != null) {
				// Colons are replaced before dots so that the "::" produced next is not turned
				// into "__". For example, "A.B:C" becomes "A::B_C". Null is returned unchanged.
				stringToWrite = stringToWrite.Replace(":", "_");
				return stringToWrite.Replace(".", "::");
			}
			return stringToWrite;
		}
		
		/// <summary>
		/// Exports the modifiers.
		/// </summary>
		/// <param name="typeDefinition">Type definition.</param>
		private void ExportModifiers(ITypeDefinition typeDefinition) {
			
			StringBuilder buffer = new StringBuilder();
			if (typeDefinition.IsAbstract) {
				buffer.Append("'abstract' ");
			}
			if (typeDefinition.IsSealed) {
				buffer.Append("'sealed' ");
			}
			if (typeDefinition.IsStatic) {
				buffer.Append("'static' ");
			}
			buffer.Append(ExportVisibility(typeDefinition.Visibility));
			// Trim removes the trailing spaces. When the visibility maps to "", the modifiers may
			// end up empty.
			buffer.Append(" ");
			writer.WriteLine("\t(modifiers {0})", buffer.ToString().Trim());
		}

		/// <summary>
		/// Exports the modifiers.
		/// </summary>
		/// <param name="methodDefinition">Methoddefiniti</param>
		private void ExportModifiers(IMethodDefinition methodDefinition) {
			
			StringBuilder buffer = new StringBuilder();
			if (methodDefinition.IsAbstract) {
				buffer.Append("'abstract' ");
			}
			if (methodDefinition.IsSealed) {
				buffer.Append("'sealed' ");
			}
			if (methodDefinition.IsVirtual) {
				buffer.Append("'virtual' ");
			}
			if (methodDefinition.IsStatic) {
				buffer.Append("'static' ");
			}
			if (methodDefinition.IsGeneric) {
				buffer.Append("'generic' ");
			}
			buffer.Append(ExportVisibility(methodDefinition.Visibility));
			writer.WriteLine("\t(modifiers {0})", buffer.ToString().Trim());
		}
		
		/// <summary>
		/// Exports the visibility.
		/// </summary>
		/// <param name="visibility">Visibility.</param>
		/// <returns></returns>
		private string ExportVisibility(MemberVisibility visibility) {
			// Every value ends with a space so it can be appended directly, and callers Trim the
			// result. Unmapped values give "".
			switch(visibility) {
				case MemberVisibility.Public:
					return "'public' ";
				case MemberVisibility.Private:
					return "'private' ";
				case MemberVisibility.Family:
					return "'family' ";
				case MemberVisibility.FamilyAndAssembly:
					return "'familyAndAssembly' ";
				case MemberVisibility.FamilyOrAssembly:
					return "'familyOrAssembly' ";
				case MemberVisibility.Assembly:
					return "'assembly' ";
				case MemberVisibility.Default:
					return "'default' ";
				case MemberVisibility.Other:
					return "'other' ";
				case MemberVisibility.Mask:
					return "'mask' ";
				default:
					return "";
			}
		}
		
		/// <summary>
		/// Exports the method dependencies.
		/// </summary>
		/// <param name="codemodel">Code model.</param>
		private void ExportMethodDependencies(ICodeModel codemodel) {
			
			foreach (IMethodDefinition methodDef in codemodel.MethodGroup) {
				ExportMethodDependency(methodDef.MethodDependencies);
			}
		}
		
		/// <summary>
		/// Exports the method dependency.
		/// </summary>
		/// <param name="methodDependencies">Method dependencies.</param>
		private void ExportMethodDependency(ISet<IMethodDependency> methodDependencies) {
			
			foreach (IMethodDependency methodDependency in methodDependencies) {
				// Don't export invocations of methods without a famix id
				if (methodDependency.CalledMethod.FamixId == 0 || methodDependency.CallingMethod.FamixId == 0)
					continue;
				
				writer.WriteLine("(FAMIX.Invocation");
				writer.WriteLine("\t(sender (ref: {0}))", methodDependency.CallingMethod.FamixId);
				writer.WriteLine("\t(candidates (ref: {0}))", methodDependency.CalledMethod.FamixId);
				
				// The receiver is the called method's enclosing type, so that type must be
				// non-null for every dependency that passes the id check.
				writer.WriteLine("\t(receiver (ref: {0}))", methodDependency.CalledMethod.EnclosingType.FamixId);
				// Dots in the called signature become "::" here, while the method's own signature
				// at its declaration is written unchanged.
				writer.WriteLine("\t(signature '{0}')", methodDependency.CalledMethod.Signature.Replace(".", "::"));
				writer.WriteLine(")");
			}
		}
		
		/// <summary>
		/// Visits a field of a type.
		/// </summary>
		/// <param name="fieldDefinition">A field definition.</param>
		public override void Visit(IFieldDefinition fieldDefinition) {

			// Fields of enumerations are exported as enum values
			if (fieldDefinition.EnclosingType.IsEnum && fieldDefinition.IsStatic && fieldDefinition.Visibility == MemberVisibility.Public) {
				// Only public static fields of an enum become EnumValues. Any other field of an
				// enum is written as an Attribute.
				writer.WriteLine("(FAMIX.EnumValue");
				writer.WriteLine("\t(id: {0})", fieldDefinition.FamixId);
				writer.WriteLine("\t(name '{0}')", replaceDot(fieldDefinition.Name));
				writer.WriteLine("\t(parentEnum (ref: {0}))", fieldDefinition.EnclosingType.FamixId );
				writer.WriteLine(")");
			} else {
				writer.WriteLine( "(FAMIX.Attribute" );
				writer.WriteLine("\t(id: {0})", fieldDefinition.FamixId);
				writer.WriteLine("\t(name '{0}')",replaceDot(fieldDefinition.Name));
				writer.WriteLine("\t(parentType (ref: {0}))", fieldDefinition.EnclosingType.FamixId );
				writer.WriteLine("\t(declaredType (ref: {0}))", fieldDefinition.Type.FamixId );
				
				if(fieldDefinition.IsStatic) {
					writer.WriteLine("\t(hasClassScope true)" );
				}
				
				writer.WriteLine("\t(modifiers {0})", ExportVisibility(fieldDefinition.Visibility).Trim());
				writer.WriteLine("\t(isFinal {0})", fieldDefinition.IsReadOnly ? "true" : "false");
				
				// NMAV is always written as 0.0.
				writer.WriteLine("\t(NMAV 0.0)");
				
				writer.WriteLine(")");
			}
		}
		
		/// <summary>
		/// Visits a method of a type.
		/// </summary>
		/// <param name="methodDefinition">A method definition.</param>
		public sealed override void Visit(IMethodDefinition methodDefinition) {
			// -1 means the method has no anchor. ExportFamixMethodFileLocation checks for this
			// value.
			int methodFileAnchorId = -1;
			writer.WriteLine( "(FAMIX.Method" );
			writer.WriteLine("\t(id: {0})", methodDefinition.FamixId);
			if (exportedTypeFileName != null) {
				// The anchor id is reserved inside the method element, but the FileAnchor itself
				// is written after the element is closed.
				methodFileAnchorId = FamixIdGenerator.GetNextFamixId();
				writer.WriteLine("\t(sourceAnchor (ref: {0}))", methodFileAnchorId);
			}
			
			ExportModifiers(methodDefinition);

			// write the detail element "(name 'xyz') "
			writer.WriteLine("\t(name '{0}')",replaceDot(methodDefinition.Name));
			writer.WriteLine( "\t(parentType (ref: {0}))", methodDefinition.EnclosingType.FamixId );
			writer.WriteLine( "\t(signature '{0}')", methodDefinition.Signature );
			// Methods with no return type get no declaredType entry.
			if (methodDefinition.ReturnType != null)
				writer.WriteLine( "\t(declaredType (ref: {0}))", methodDefinition.ReturnType.FamixId );
			
			if (methodDefinition.IsStatic) {
				writer.WriteLine("\t(hasClassScope true)" );
			}
			if (methodDefinition.IsConstructor) {
				writer.WriteLine("\t(isConstructor true)");
			}
			if (methodDefinition.IsPropertyGetter || methodDefinition.IsPropertySetter) {
				writer.WriteLine("\t(isPureAccessor true)");
			}
			
			// metrics
			writer.WriteLine("\t(NOS {0}.0)", methodDefinition.Metrics.NumberOfStatements);
			writer.WriteLine("\t(NOCond {0}.0)", methodDefinition.Metrics.NumberOfConditionals);
			writer.WriteLine("\t(CYCLO {0}.0)", methodDefinition.Metrics.CyclomaticComplexity);
			writer.WriteLine("\t(LOC {0})", String.Format(enUsCultureInfo, "{0:F2}", methodDefinition.GetFloatMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE, 0)));
			writer.WriteLine("\t(MAXNESTING {0}.00)", methodDefinition.Metrics.MaximumNesting );
			writer.WriteLine("\t(IDUPLINES {0}.00)", methodDefinition.Metrics.NumberOfLinesOfCodeDuplicatedInternally );
			writer.WriteLine("\t(EDUPLINES {0}.00)", methodDefinition.Metrics.NumberOfLinesOfCodeDuplicatedExternally );
			
			writer.WriteLine(")");
			
			ExportFamixMethodFileLocation(methodDefinition, methodFileAnchorId);
			
			// Export generating type parameters
			ExportGenericParameters(methodDefinition.GenericTypeParameters, methodDefinition.FamixId);
			
			// iterate the visitor over the parameter list
			ExportParameters(methodDefinition.Parameters, methodDefinition.FamixId);
			
			// iterate the visitor over the local variable list
			ExportLocalVariables(methodDefinition.LocalVariables, methodDefinition.FamixId);
			
			// (accessed accessors ...)
			ExportMemberAccesses(methodDefinition.AccessedMembers, methodDefinition.FamixId);
			
			ExportParameterAccesses(methodDefinition.AccessedParameters, methodDefinition.FamixId);
		}
		
		/// <summary>
		/// Export method file location.
		/// </summary>
		/// <param name="methodDefinition">Method definition.</param>
		/// <param name="methodFileAnchorId">Method file anchor identifier.</param>
		private void ExportFamixMethodFileLocation(IMethodDefinition methodDefinition, int methodFileAnchorId) {
			
			if (methodFileAnchorId != -1) {
				writer.WriteLine( "(FAMIX.FileAnchor (id: {0})", methodFileAnchorId );
				writer.WriteLine("\t(fileName '{0}')", exportedTypeFileName );
				writer.WriteLine("\t(startLine {0})", methodDefinition.StartLine );
				writer.WriteLine("\t(endLine {0})", methodDefinition.EndLine );
				writer.WriteLine( ")" );
			}
		}
		
		/// <summary>
		/// Exports the member accesses.
		/// </summary>
		/// <param name="accessedMembers">Accessed members.</param>
		/// <param name="methodId">Method identifier.</param>
		private void ExportMemberAccesses(ICollection<IFieldDefinition> accessedMembers, int methodId) {
			
			foreach (IFieldDefinition member in accessedMembers) {
				writer.WriteLine( "(FAMIX.Access" );
				writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
				writer.WriteLine("\t(variable (ref: {0}))", member.FamixId );
				writer.WriteLine("\t(accessor (ref: {0}))", methodId );
				writer.WriteLine( ")" );
			}
		}
		
		/// <summary>
		/// Exports the generic parameters of a method
		/// </summary>
		/// <param name="parameters">List of parameters</param>
		/// <param name="methodID">Method identifier.</param>
		private void ExportGenericParameters(ICollection<ITypeDefinition> parameters, int methodID) {
			foreach (ITypeDefinition parameter in parameters) {
				ExportFamixClassOfGenericMethod(parameter, methodID);
			}
		}
		
		/// <summary>
		/// Export the class defintion of a generating method
		/// </summary>
		/// <param name="classDefinition">Class definition.</param>
		/// <param name="methodId"></param>
		private void ExportFamixClassOfGenericMethod(ITypeDefinition classDefinition, int methodId) {
			
			// Generic method parameters are written as bare FAMIX.Class elements with no container
			// or anchor.
			writer.WriteLine( "(FAMIX.Class" );
			writer.WriteLine("\t(id: {0})", classDefinition.FamixId);
			writer.WriteLine("\t(name '{0}')", replaceDot(classDefinition.Name));
			writer.WriteLine("\t(isAbstract {0})", classDefinition.IsAbstract ? "true" : "false");
			writer.WriteLine("\t(isInterface {0})", classDefinition.IsInterface ? "true" : "false");
			writer.WriteLine("\t(stub {0})", classDefinition.IsStub ? "true" : "false");

			writer.WriteLine(")");
		}
		
		/// <summary>
		/// Exports the parameters of a method
		/// </summary>
		/// <param name="parameters">List of parameters</param>
		/// <param name="methodID">Method identifier.</param>
		private void ExportParameters(ICollection<IParameterDefinition> parameters, int methodID) {
			foreach (IParameterDefinition parameter in parameters) {
				writer.WriteLine( "(FAMIX.Parameter" );
				writer.WriteLine("\t(id: {0})", parameter.FamixId);
				writer.WriteLine("\t(name '{0}')", parameter.Name);
				writer.WriteLine("\t(parentBehaviouralEntity (ref: {0}))", methodID );
				writer.WriteLine("\t(declaredType (ref: {0}))", parameter.Type.FamixId );
				writer.WriteLine("\t(position {0})", parameter.Position );
				
				writer.WriteLine( ")" );
				
			}
		}
		
		/// <summary>
		/// Export the parameters -read and accesses - which are accessed within this method
		/// </summary>
		/// <param name="accessedParameters">Parameters which are accessed invlude read and writes</param>
		/// <param name="methodId">Method identifier.</param>
		private void ExportParameterAccesses(ICollection<IParameterDefinition> accessedParameters, int methodId) {
			foreach (IParameterDefinition parameter in accessedParameters) {
				writer.WriteLine( "(FAMIX.Access" );
				writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
				writer.WriteLine("\t(variable (ref: {0}))", parameter.FamixId );
				writer.WriteLine("\t(accessor (ref: {0}))", methodId );
				writer.WriteLine( ")" );
			}
		}
		
		/// <summary>
		/// Export the local variables of a method and the defined local variable access
		/// </summary>
		/// <param name="localVariables">List of local variables</param>
		/// <param name="methodID">Method identifier.</param>
		private void ExportLocalVariables(ICollection<ILocalVariableDefinition> localVariables, int methodID) {
			foreach (ILocalVariableDefinition localVariable in localVariables) {
				writer.WriteLine( "(FAMIX.LocalVariable" );
				writer.WriteLine("\t(id: {0})", localVariable.FamixId);
				writer.WriteLine("\t(name '{0}')", localVariable.Name);
				writer.WriteLine("\t(declaredType (ref: {0}))", localVariable.Type.FamixId );
				writer.WriteLine("\t(parentBehaviouralEntity (ref: {0}))", methodID );
				
				writer.WriteLine( ")" );
				// Each local variable also gets an Access from its method, whether or not the
				// variable is used.
				writer.WriteLine( "(FAMIX.Access" );
				writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
				writer.WriteLine("\t(variable (ref: {0}))", localVariable.FamixId );
				writer.WriteLine("\t(accessor (ref: {0}))", methodID );
				writer.WriteLine( ")" );
			}
		}
	}
}
