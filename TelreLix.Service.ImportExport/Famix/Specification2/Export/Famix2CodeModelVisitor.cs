/*
 * Writes a code model as MSE text made of FAMIX records by walking it as a visitor. The model root
 * visits each system, each system visits its namespaces, and each namespace visits its types and
 * then its nested namespaces. Each type writes its class and inheritance records and then visits
 * its methods, fields and nested types. Element ids come from each element's FamixId, while
 * inheritance, invocation and access records take fresh ids from FamixIdGenerator. Invocations are
 * written last inside the entity list, and model-wide totals follow before the root closes.
 */
using log4net;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.ImportExport.Famix.Exporter.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TelreLix.Service.ImportExport.Famix.Specification2.Export
{
	/// <summary>
	/// Exports code model metrics to MSE file.
	/// </summary>
	public class Famix2CodeModelVisitor : AbstractFamixCodeModelExporter
	{
		private static readonly ILog LOGGER = LogManager.GetLogger(typeof(Famix2CodeModelVisitor));

		/// <summary>
		/// Float metrics are formatted with this culture so the decimal separator is a period
		/// whatever the machine's culture, e.g. 12.5 is written as "12.50" and not "12,50".
		/// </summary>
		private CultureInfo enUsCultureInfo = new System.Globalization.CultureInfo("en-US");

		/// <summary>
		/// Initializes a new instance of the <see cref="Famix2CodeModelVisitor"/> class.
		/// </summary>
		/// <param name="_writer">The _writer.</param>
		/// <param name="nosIntoLoc"></param>
		public Famix2CodeModelVisitor(StreamWriter _writer, bool nosIntoLoc) : base(_writer, nosIntoLoc)
		{
		}

		/// <summary>
		/// Visits the specified codemodel.
		/// </summary>
		/// <param name="codemodel">The codemodel.</param>
		public override void Visit(ICodeModel codemodel)
		{
			// Opens the root record with a fresh id and then the entity list; the entity list is
			// closed after the dependencies and the root after the totals, so the parentheses only
			// balance if every visit writes complete records.
			writer.WriteLine("(Moose.Model (id: " + FamixIdGenerator.GetNextFamixId().ToString() + ") (entity ");
			foreach (SystemDefinition _system in codemodel.Systems)
			{
				_system.Accept(this);
			}
			// Invocation records go inside the entity list after every system has written its
			// namespaces, types, methods and fields.
			ExportMethodDependencies(codemodel);
			writer.WriteLine(")");

			// Sums each type's "LOC" metric; types with 10.5 and 4 give "(LOC 14.5)".
			writer.WriteLine("(LOC {0})", codemodel.TypeGroup.Sum(t => t.GetFloatMetricValue("LOC")).ToString(enUsCultureInfo));
			// NOC is the number of entries in TypeGroup and NOP the number in NamespaceGroup, not
			// values computed from the visited tree.
			writer.WriteLine("(NOC {0})", codemodel.TypeGroup.Count);
			writer.WriteLine("(NOP {0})", codemodel.NamespaceGroup.Count);
			writer.WriteLine("(sourceLanguage '{0}')", codemodel.SourceLanguage);
			writer.WriteLine(")");
		}

		/// <summary>
		/// Visits the specified system definition.
		/// </summary>
		/// <param name="system">The system definition.</param>
		public override void Visit(ISystemDefinition system)
		{
			// Keeps only the text after the last backslash, so "src\App" becomes "App"; a null
			// name stays null and takes the _DEFAULT_ branch.
			string name = system.Name;
			if (name != null && name.Contains("\\"))
			{
				name = system.Name.Substring(system.Name.LastIndexOf("\\") + 1);
			}
			LOGGER.Debug("exporting SystemDefinition'" + system.Name + "' as SystemDefinition '" + name + "'");
			if (name != null && name.Length > 0)
			{
				writer.WriteLine("(FAMIX.Namespace");
				writer.WriteLine("\t(id: {0})", system.FamixId);
				// Systems are written as FAMIX.Namespace records whose name carries the language,
				// e.g. "App" with language "C#" becomes "App ( C# )", then passes through
				// replaceDot.
				writer.WriteLine("\t(name '{0}')", replaceDot(name + " ( " + system.Language + " )"));
				writer.WriteLine(")");
			}
			else
			{
				writer.WriteLine("(FAMIX.Namespace");
				writer.WriteLine("\t(id: {0})", system.FamixId);
				writer.WriteLine("\t(name '_DEFAULT_')");
				writer.WriteLine(")");
			}

			foreach (INamespaceDefinition _nameSpace in system.Namespaces)
			{
				_nameSpace.Accept(this);
			}
			LOGGER.Debug("exporting SystemDefinition'" + system.Name + "' finished");
		}

		/// <summary>
		/// Visits the specified namespace definition.
		/// </summary>
		/// <param name="namespaceDefinition">The namespace definition.</param>
		public override void Visit(INamespaceDefinition namespaceDefinition)
		{
			writer.WriteLine("(FAMIX.Namespace");
			writer.WriteLine("\t(id: {0})", namespaceDefinition.FamixId);
			// Emptiness is tested on the short Name, but the written text is the FullQualifiedName
			// with dots turned into "::", e.g. "A.B" becomes "A::B".
			if (namespaceDefinition.Name != null && namespaceDefinition.Name.Length > 0)
			{
				writer.WriteLine("\t(name '{0}')", replaceDot(namespaceDefinition.FullQualifiedName));
			}
			else
			{
				writer.WriteLine("\t(name '_DEFAULT_')");
			}

			writer.WriteLine("\t(isStub '{0}')", namespaceDefinition.IsStub ? "true" : "false");
			writer.WriteLine(")");
			// Types come first and nested namespaces after, each nested namespace as its own flat
			// record rather than one wrapped inside the parent's.
			foreach (ITypeDefinition typeDefinition in namespaceDefinition.Types)
			{
				LOGGER.Debug("export type " + typeDefinition.FullQualifiedName);
				typeDefinition.Accept(this);
			}

			foreach (INamespaceDefinition ctype in namespaceDefinition.NestedNamespaces)
			{
				ctype.Accept(this);
			}
		}

		/// <summary>
		/// Visits the specified class definition.
		/// </summary>
		/// <param name="classDefinition">The class definition.</param>
		public override void Visit(ITypeDefinition classDefinition)
		{
			LOGGER.Debug("exporting " + classDefinition.FullQualifiedName + "isInterface " + classDefinition.IsInterface);
			// The class record is written before the inheritance record that refers to it, and
			// both are written before the type's methods, fields and nested types.
			ExportFamixClass(classDefinition);
			ExportInheritanceDefinition(classDefinition);

			foreach (IMethodDefinition method in classDefinition.Methods)
			{
				method.Accept(this);
			}

			foreach (IFieldDefinition field in classDefinition.Members)
			{
				LOGGER.Debug("exporting " + classDefinition.FullQualifiedName + "isInterface " + classDefinition.IsInterface);
				field.Accept(this);
			}

			foreach (ITypeDefinition clDef in classDefinition.NestedTypes)
			{
				// Recursion is depth-first, so a nested type's records follow all of the outer
				// type's methods and fields.
				Visit(clDef);
			}
		}

		/// <summary>
		/// Writes an inheritance record only for a type that is neither an interface nor a delegate
		/// and has a base class; every other case, including a class without a base, only logs a
		/// warning. Any exception is logged with the type's name and rethrown.
		/// </summary>
		private void ExportInheritanceDefinition(ITypeDefinition classDefinition)
		{
			try
			{
				if (!classDefinition.IsInterface && !classDefinition.IsDelegate && classDefinition.BaseClass != null)
				{
					writer.WriteLine("(FAMIX.InheritanceDefinition");
					writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
					writer.WriteLine("\t(subclass (idref: {0}))", classDefinition.FamixId);
					writer.WriteLine("\t(superclass (idref: {0}))", classDefinition.BaseClass.FamixId);
					writer.WriteLine(")");
				}
				else
				{
					LOGGER.Warn("Interface and Delegate inheritance is not handled so far...!!!");
				}
			}
			catch (Exception e)
			{
				LOGGER.Debug("Fehler " + e.Message);
				LOGGER.Debug("Fehler Type : " + classDefinition.FullQualifiedName);
				LOGGER.Debug("Fehler Interface? " + classDefinition.IsInterface);
				throw;
			}
		}

		/// <summary>
		/// Writes the class definition to mse file.
		/// </summary>
		/// <param name="classDefinition">The class definition.</param>
		private void ExportFamixClass(ITypeDefinition classDefinition)
		{
			// Writes the class record: identity, owner, flags, then metrics, most of them as fixed
			// zeros or false.
			writer.WriteLine("(FAMIX.Class");
			writer.WriteLine("\t(id: {0})", classDefinition.FamixId);
			writer.WriteLine("\t(name '{0}')", replaceDot(classDefinition.Name));
			// The owner is the enclosing type for an inner class and the enclosing namespace
			// otherwise; an id of 0 or below is written as 1, e.g. a namespace with id 0 gives
			// "(belongsTo (idref: 1))".
			int belongsToId = 0;
			if (classDefinition.IsInnerClass)
			{
				belongsToId = classDefinition.EnclosingType.FamixId;
			}
			else
			{
				belongsToId = classDefinition.EnclosingNamespace.FamixId;
			}

			writer.WriteLine("\t(belongsTo (idref: {0}))", belongsToId > 0 ? belongsToId : 1);
			writer.WriteLine("\t(isAbstract {0})", classDefinition.IsAbstract ? "true" : "false");
			writer.WriteLine("\t(isInterface {0})", classDefinition.IsInterface ? "true" : "false");
			// A null file name is replaced by a placeholder path so the quoted attribute is never
			// empty.
			writer.WriteLine("\t(fileName '{0}')", classDefinition.FileName != null ? classDefinition.FileName : "_unknown_path\\_unknown_file");
			writer.WriteLine("\t(stub {0})", classDefinition.IsStub ? "true" : "false");
			writer.WriteLine("\t(startLine {0})", classDefinition.StartLine);
			writer.WriteLine("\t(endLine {0})", classDefinition.EndLine);
			// Of the design-flaw flags, only DataClass comes from the model; the others are
			// written as constant false.
			writer.WriteLine("\t({0} false)", "GodClass");
			writer.WriteLine("\t({0} {1})", "DataClass", classDefinition.IsDataClass ? "true" : "false");
			writer.WriteLine("\t({0} false)", "BrainClass");
			writer.WriteLine("\t({0} false)", "RefusedParentBequest");
			writer.WriteLine("\t({0} false)", "TraditionBreaker");
			// WLOC and LOC are both the same "LOC" metric with two decimals, e.g. 12.5 gives
			// "12.50".
			writer.WriteLine("\t(WLOC {0})", string.Format(enUsCultureInfo, "{0:F2}", classDefinition.GetFloatMetricValue("LOC")));
			// Integer metrics get a literal ".0" appended, so 7 becomes "7.0"; interfaces get 0
			// for the metrics guarded here.
			writer.WriteLine("\t(WNOS {0}.0)", classDefinition.IsInterface ? 0 : classDefinition.Metrics.WeigthedNumberOfStatements);
			writer.WriteLine("\t(WNOCond {0}.0)", classDefinition.IsInterface ? 0 : classDefinition.Metrics.WeightNumberOfConditionals);
			writer.WriteLine("\t(WNOCmts 0.0)");
			// A NaN weight is written as "0.00" so the output stays numeric.
			writer.WriteLine("\t(WOC {0})", string.Format(enUsCultureInfo, "{0:F2}", !float.IsNaN(classDefinition.Metrics.WeightOfClass) ? classDefinition.Metrics.WeightOfClass : 0));
			writer.WriteLine("\t(ATFD 0.00)");
			writer.WriteLine("\t(WMC {0}.00)", classDefinition.IsInterface ? 0 : classDefinition.Metrics.WeightedMethodCount);
			// TCC, NMA, NOAM and the duplication counts are written as stored, even for
			// interfaces.
			writer.WriteLine("\t(TCC {0})", string.Format(enUsCultureInfo, "{0:F2}", classDefinition.Metrics.TightClassCohesion));
			writer.WriteLine("\t(NMA {0})", string.Format(enUsCultureInfo, "{0:F2}", classDefinition.Metrics.NumberOfMethodsAdded));
			writer.WriteLine("\t(CRIX 0.00)");
			writer.WriteLine("\t(NOAM {0}.00)", classDefinition.Metrics.NumberOfPublicAccessorMethods);
			writer.WriteLine("\t(NOPA {0}.0)", classDefinition.IsInterface ? 0 : classDefinition.Metrics.NumberOfPublicAttributes);
			writer.WriteLine("\t(BUR 0.00)");
			writer.WriteLine("\t(BOvR 0.00)");
			writer.WriteLine("\t(AMW {0})", string.Format(enUsCultureInfo, "{0:F2}", classDefinition.IsInterface ? 0 : classDefinition.Metrics.AverageMethodWeight));
			writer.WriteLine("\t(NOM {0}.00)", classDefinition.IsInterface ? 0 : classDefinition.Metrics.NumberOfMethods);
			writer.WriteLine("\t(NAS 0.00)");
			writer.WriteLine("\t(PNAS 0.00)");
			writer.WriteLine("\t(NProtM 0.00)");
			writer.WriteLine("\t(IDUPLINES {0}.00)", classDefinition.Metrics.NumberOfLinesOfCodeDuplicatedInternally);
			writer.WriteLine("\t(EDUPLINES {0}.00)", classDefinition.Metrics.NumberOfLinesOfCodeDuplicatedExternally);
			writer.WriteLine("\t(LOC {0})", string.Format(enUsCultureInfo, "{0:F2}", classDefinition.GetFloatMetricValue("LOC")));
			writer.WriteLine(")");
		}

		/// <summary>
		/// Writes only from belongsTo to the closing parenthesis; the caller must first write the
		/// "(FAMIX.Class" line with its id and name. All values are fixed stub defaults, with line
		/// numbers of -1.
		/// </summary>
		private void WriteStubClassIntoFamixFile(TypeDefinition classDefinition, int belongsTo)
		{
			writer.WriteLine("\t(belongsTo (idref: {0}))", belongsTo);
			writer.WriteLine("\t(isAbstract false)");
			writer.WriteLine("\t(isInterface false)");
			writer.WriteLine("\t(fileName '_unknown_path\\_unknown_file')");
			writer.WriteLine("\t(stub true)");
			writer.WriteLine("\t(startLine -1)");
			writer.WriteLine("\t(endLine -1)");
			writer.WriteLine("\t({0} false)", "GodClass");
			writer.WriteLine("\t({0} false)", "DataClass");
			writer.WriteLine("\t({0} false)", "BrainClass");
			writer.WriteLine("\t({0} false)", "RefusedParentBequest");
			writer.WriteLine("\t({0} false)", "TraditionBreaker");
			writer.WriteLine("\t(WLOC 0.0)");
			writer.WriteLine("\t(WNOS 0.0)");
			writer.WriteLine("\t(WNOCond 0.0)");
			writer.WriteLine("\t(WNOCmts 0.0)");
			writer.WriteLine("\t(WOC 0.00)");
			writer.WriteLine("\t(ATFD 0.00)");
			writer.WriteLine("\t(WMC 0.00)");
			writer.WriteLine("\t(TCC 0.00)");
			writer.WriteLine("\t(CRIX 0.00)");
			writer.WriteLine("\t(NOAM 0.00)");
			writer.WriteLine("\t(NOPA 0.0)");
			writer.WriteLine("\t(BUR 0.00)");
			writer.WriteLine("\t(BOvR 0.00)");
			writer.WriteLine("\t(AMW 0.00)");
			writer.WriteLine("\t(NOM 0.00)");
			writer.WriteLine("\t(NAS 0.00)");
			writer.WriteLine("\t(PNAS 0.00)");
			writer.WriteLine("\t(LOC 0.00)");
			writer.WriteLine("\t(NProtM 0.00)");
			writer.WriteLine(")");
		}

		/// <summary>
		/// Colons become underscores before dots become "::"; in the other order the new "::" would
		/// turn into "__". For example, "Ns.Type:1" becomes "Ns::Type_1", and null is returned
		/// unchanged.
		/// </summary>
		private string replaceDot(string stringToWrite)
		{
			if (stringToWrite != null)
			{
				stringToWrite = stringToWrite.Replace(":", "_");
				return stringToWrite.Replace(".", "::");
			}
			return stringToWrite;
		}

		/// <summary>
		/// Exports the method dependencies.
		/// </summary>
		/// <param name="codemodel">The codemodel.</param>
		private void ExportMethodDependencies(ICodeModel codemodel)
		{
			// Each method in MethodGroup contributes its own set of outgoing calls.
			foreach (var md in codemodel.MethodGroup)
			{
				ExportMethodDependency(md.MethodDependencies);
			}
		}

		private void ExportMethodDependency(ISet<IMethodDependency> methodDependencies)
		{
			foreach (MethodDependency methoddependency in methodDependencies)
			{
				// A call is skipped when either method has FamixId 0, so every written invocation
				// has "(stub false)".
				var isStub = methoddependency.CalledMethod.FamixId == 0
							 || methoddependency.CallingMethod.FamixId == 0;
				if (!isStub)
				{
					writer.WriteLine("(FAMIX.Invocation (id: {0})", FamixIdGenerator.GetNextFamixId());
					writer.WriteLine("\t(candidate (idref: {0}))", methoddependency.CalledMethod.FamixId);
					writer.WriteLine("\t(invokedBy (idref: {0}))", methoddependency.CallingMethod.FamixId);
					// Only dots in the signature are replaced; colons are kept, unlike names that
					// go through replaceDot.
					writer.WriteLine("\t(invokes '{0}')", methoddependency.CalledMethod.Signature.Replace(".", "::"));
					writer.WriteLine("\t(stub {0})", isStub ? "true" : "false");
					writer.WriteLine(")");
				}
			}
		}

		/// <summary>
		/// Visits the specified field definition.
		/// </summary>
		/// <param name="fieldDefinition">The field definition.</param>
		public override void Visit(IFieldDefinition fieldDefinition)
		{
			// Fields become FAMIX.Attribute records owned by their enclosing type, with the
			// visibility written unquoted in its string form.
			writer.WriteLine("(FAMIX.Attribute");
			writer.WriteLine("\t(id: {0})", fieldDefinition.FamixId);
			writer.WriteLine("\t(name '{0}')", replaceDot(fieldDefinition.Name));
			writer.WriteLine("\t(belongsTo (idref: {0}))", fieldDefinition.EnclosingType.FamixId);
			writer.WriteLine("\t(hasClassScope {0})", fieldDefinition.IsStatic ? "true" : "false");
			writer.WriteLine("\t(accessControlQualifier {0})", fieldDefinition.Visibility);
			writer.WriteLine("\t(NMAV " + "0.0)");
			writer.WriteLine(")");
		}

		/// <summary>
		/// Visits the specified method definition.
		/// </summary>
		/// <param name="methodDefinition">The method definition.</param>
		public override void Visit(IMethodDefinition methodDefinition)
		{
			writer.WriteLine("(FAMIX.Method");
			// inside of the brackets is a space ->id:
			writer.WriteLine("\t(id: {0})", methodDefinition.FamixId);
			// The file name is taken from the enclosing type, with the placeholder path when there
			// is no type or no file name.
			writer.WriteLine("\t(fileName '{0}')", (methodDefinition.EnclosingType != null) && (methodDefinition.EnclosingType.FileName != null) ? methodDefinition.EnclosingType.FileName : "_unknown_path\\_unknown_file");
			writer.WriteLine("\t(startLine {0} )", methodDefinition.StartLine);
			writer.WriteLine("\t(endLine {0} )", methodDefinition.EndLine);
			writer.WriteLine("\t(accessControlQualifier {0})", methodDefinition.Visibility);
			writer.WriteLine("\t(name '{0}')", replaceDot(methodDefinition.Name));
			writer.WriteLine("\t(belongsTo (idref: {0}))", methodDefinition.EnclosingType.FamixId);
			writer.WriteLine("\t(hasClassScope {0})", methodDefinition.IsStatic ? "true" : "false");
			writer.WriteLine("\t(isAbstract {0})", methodDefinition.IsAbstract ? "true" : "false");
			writer.WriteLine("\t(isConstructor {0})", methodDefinition.IsConstructor ? "true" : "false");

			// Property getters and setters are marked as pure accessors; every other method is
			// not.
			if (methodDefinition.IsPropertyGetter || methodDefinition.IsPropertySetter)
			{
				writer.WriteLine("\t(isPureAccessor true)");
			}
			else
			{
				writer.WriteLine("\t(isPureAccessor false)");
			}
			// The method smell flags and several metrics are written as constant false or zero.
			writer.WriteLine("\t(hasComments false)");
			writer.WriteLine("\t(FeatureEnvy false)");
			writer.WriteLine("\t(BrainMethod false)");
			writer.WriteLine("\t(IntensiveCoupling false)");
			writer.WriteLine("\t(DispersedCoupling false)");
			writer.WriteLine("\t(ShotgunSurgery false)");
			writer.WriteLine("\t(NOS {0}.0)", methodDefinition.Metrics.NumberOfStatements);
			writer.WriteLine("\t(NOCond {0}.0)", methodDefinition.Metrics.NumberOfConditionals);
			writer.WriteLine("\t(NMAA 0.0)");
			writer.WriteLine("\t(NI 0.0)");
			writer.WriteLine("\t(NOCmts 0.0)");
			writer.WriteLine("\t(CYCLO {0}.0)", methodDefinition.Metrics.CyclomaticComplexity);
			writer.WriteLine("\t(FANOUT {0})", string.Format(enUsCultureInfo, "{0:F2}", methodDefinition.Metrics.FanOut));
			writer.WriteLine("\t(CINT 0.00)");
			writer.WriteLine("\t(CDISP 0.00)");
			writer.WriteLine("\t(CM 0.00)");
			writer.WriteLine("\t(CC 0.00)");
			writer.WriteLine("\t(ATFD 0.00)");
			writer.WriteLine("\t(LAA 0.00)");
			writer.WriteLine("\t(FDP 0.00)");
			// Method LOC reads the METHOD_LINES_OF_CODE metric rather than "LOC" and writes it
			// with two decimals.
			writer.WriteLine("\t(LOC {0})", string.Format(enUsCultureInfo, "{0:F2}", methodDefinition.GetFloatMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE)));
			writer.WriteLine("\t(MAXNESTING {0}.00)", methodDefinition.Metrics.MaximumNesting);
			writer.WriteLine("\t(NOAV 0.00)");
			writer.WriteLine("\t(IDUPLINES {0}.00)", methodDefinition.Metrics.NumberOfLinesOfCodeDuplicatedInternally);
			writer.WriteLine("\t(EDUPLINES {0}.00)", methodDefinition.Metrics.NumberOfLinesOfCodeDuplicatedExternally);
			writer.WriteLine(")");
			// Parameter and access records are written after the method record closes, and each
			// one refers back to the method's id.
			ExportParameters(methodDefinition.Parameters, methodDefinition.FamixId);
			ExportMemberAccesses(methodDefinition.AccessedMembers, methodDefinition.FamixId);
		}
		// private outputs
		private void ExportMemberAccesses(ICollection<IFieldDefinition> accessedMembers, int methodId)
		{
			foreach (IFieldDefinition _fieldDef in accessedMembers)
			{
				// An accessed field with FamixId 0 gets no access record, only a warning naming
				// the field and its type.
				if (_fieldDef.FamixId != 0)
				{
					writer.WriteLine("(FAMIX.Access");
					// Each access record takes a new id from the generator, so the same field read
					// by two methods yields two distinct records.
					writer.WriteLine("\t(id: {0})", FamixIdGenerator.GetNextFamixId());
					writer.WriteLine("\t(accesses (idref: {0}))", _fieldDef.FamixId);
					writer.WriteLine("\t(accessedIn (idref: {0}))", methodId);
					writer.WriteLine(")");
				}
				else
				{
					LOGGER.Warn("problem with ExportMember Access : in method with id " + methodId + " accessedMember is " + _fieldDef.Name + "enclosingType FQName '" + _fieldDef.EnclosingType.FullQualifiedName);
				}
			}
		}

		private void ExportParameters(ICollection<IParameterDefinition> parameters, int methodID)
		{
			foreach (IParameterDefinition p in parameters)
			{
				writer.WriteLine("(FAMIX.FormalParameter");
				writer.WriteLine("\t(id: {0})", p.FamixId);
				// Parameter names are written as they are, without replaceDot.
				writer.WriteLine("\t(name '{0}')", p.Name);
				writer.WriteLine("\t(belongsTo (idref: {0}))", methodID);
				writer.WriteLine("\t(position {0})", p.Position);
				writer.WriteLine(")");
			}
		}

		/// <summary>
		/// Writes one FAMIX.LocalVariable record for each local variable, using the variable's own
		/// FamixId and owned by the given method id.
		/// </summary>
		private void ExportLocalVariables(ICollection<ILocalVariableDefinition> localVariables, int methodID)
		{
			foreach (ILocalVariableDefinition localVariable in localVariables)
			{
				writer.WriteLine("(FAMIX.LocalVariable");
				writer.WriteLine("\t(id: {0})", localVariable.FamixId);
				writer.WriteLine("\t(name '{0}')", localVariable.Name);
				writer.WriteLine("\t(belongsTo (idref: {0}))", methodID);
				writer.WriteLine(")");
			}
		}
	}
}
