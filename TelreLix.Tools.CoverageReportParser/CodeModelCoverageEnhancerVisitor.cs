/*
 * Copies line and branch coverage from a parsed coverage tree onto the matching types and methods
 * of a code model. Visiting a module visits each of its classes. A class is matched to the first
 * type with the same fully qualified name, and stubs are skipped. While that type's methods are
 * visited it is held in currentTypeDefinition, which the method visit needs and which is cleared
 * afterwards. Methods are matched by name and return type, then narrowed by parameter count and
 * parameter type names when overloads remain, and some failed method matches are logged rather
 * than thrown.
 */
using System.Linq;
using log4net;
using TelreLix.Domain.Model;

namespace TelreLix.Tools.CoverageReportParser {
  public class CodeModelCoverageEnhancerVisitor: ICoverageVisitor {

    /// <summary>
    /// The model whose TypeGroup is searched and whose type and method metrics are written.
    /// </summary>
    private readonly ICodeModel codeModel;
    /// <summary>
    /// Non-null only while Visit(CoveredClass) walks the methods of a matched type, and
    /// Visit(CoveredMethod) writes nothing without it.
    /// </summary>
    private ITypeDefinition currentTypeDefinition = null;
    static readonly ILog LOGGER = LogManager.GetLogger(typeof(CodeModelCoverageEnhancerVisitor));

    public CodeModelCoverageEnhancerVisitor(ICodeModel codeModel) {
      this.codeModel = codeModel;
    }

    public void Visit(CoveredModule module) {

      foreach (var clazz in module.CoveredClasses) {
        clazz.Accept(this);
      }
    }

    public void Visit(CoveredClass clazz) {

      // Exact, case-sensitive string equality on the full name; when several types share it, the
      // first one wins.
      var typedefinition = codeModel.TypeGroup.
        Where(t => t.FullQualifiedName.Equals(clazz.FullQualifiedName)).
        FirstOrDefault();

      // Unmatched and stub types are skipped without a log entry, so their methods are never
      // visited.
      if (typedefinition != null && !typedefinition.IsStub) {
        currentTypeDefinition = typedefinition;
        typedefinition.Metrics.LineCoverage = clazz.LineCoverage;
        typedefinition.Metrics.BranchCoverage = clazz.BranchCoverage;
        // Each metric is kept twice, as a Metrics property and under the keys BC and LC, and both
        // are written together here and for methods below.
        typedefinition.SetMetricValue("BC", typedefinition.Metrics.BranchCoverage);
        typedefinition.SetMetricValue("LC", typedefinition.Metrics.LineCoverage);
        foreach (var method in clazz.CoveredMethods) {
          method.Accept(this);
        }
        currentTypeDefinition = null;
      }
    }

    public void Visit(CoveredMethod method) {

      if (currentTypeDefinition != null) {

        string returntype = method.ReturnType;
        // the typedefinition for generic classes contains the type count as well as angle bracket, e.g. List<!0> instead List<T>
        // so we must cut this off to compare the return types
        if (returntype.Contains("`")) {
          // For example, a return type of List`1 becomes List, which the prefix check below can
          // then match.
          returntype = returntype.Substring(0, method.ReturnType.IndexOf('`'));
        }

        // A model method with no return type matches on name alone; otherwise its return type name
        // must start with the trimmed report text.
        var methoddefinition = currentTypeDefinition.Methods
          .Where(m => m.Name.Equals(method.PureName) && (m.ReturnType == null || m.ReturnType.FullQualifiedName.StartsWith(returntype)));

        int amount = methoddefinition.Count();
        if (amount == 1) {
          var m = methoddefinition.First();
          m.Metrics.LineCoverage = method.LineCoverage;
          m.SetMetricValue("LC", m.Metrics.LineCoverage);
          m.Metrics.BranchCoverage = method.BranchCoverage;
          m.SetMetricValue("BC", m.Metrics.BranchCoverage);

        } else if (amount == 0) {
          LOGGER.ErrorFormat("No matching method found for covered method '{0}' in TypeDefinition '{1}'", method.Name, currentTypeDefinition.FullQualifiedName);
        } else { // 1 < amount => Mehrere Methodendefinitionen -> Überladene Methode, daher weitersuchen und passende Methode finden

          // The parameter list is the text after the first '(' with trailing ')' removed, split on
          // commas, so Add(System.Int32,System.String) gives two parts and Add() gives none.
          int parameterlistStart = (method.Name.IndexOf("(")) + 1;
          string paramlist = method.Name.Substring(parameterlistStart).TrimEnd(')');
          var parts = paramlist.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
          int parameterlistCount = parts.Count();

          var overloadedMethoddefinition = methoddefinition.Where(m => m.Parameters.Count == parameterlistCount);
          amount = overloadedMethoddefinition.Count();
          if (amount == 1) {
            var m = overloadedMethoddefinition.First();
            m.Metrics.LineCoverage = method.LineCoverage;
            m.SetMetricValue("LC", m.Metrics.LineCoverage);
            m.Metrics.BranchCoverage = method.BranchCoverage;
            m.SetMetricValue("BC", m.Metrics.BranchCoverage);
          } else if (amount == 0) {
            LOGGER.ErrorFormat("No matching method found for overloaded covered method '{0}' in TypeDefinition '{1}'", method.Name, currentTypeDefinition.FullQualifiedName);
          } else {
            // Each parameter type name must contain the report's text at the same position. The
            // first overload that passes every position gets the coverage, and if none passes,
            // nothing is written or logged.
            foreach (var methodDef in overloadedMethoddefinition) {

              bool same = true;
              int counter = 0;
              while (same && counter < parameterlistCount) {

                string parameterType = methodDef.Parameters.ElementAt(counter).Type.FullQualifiedName;
                if (parameterType.Contains(parts.ElementAt(counter))) {
                  counter++;
                } else {
                  same = false;
                }
              }

              if (same) {
                methodDef.Metrics.LineCoverage = method.LineCoverage;
                methodDef.SetMetricValue("LC", methodDef.Metrics.LineCoverage);
                methodDef.Metrics.BranchCoverage = method.BranchCoverage;
                methodDef.SetMetricValue("BC", methodDef.Metrics.BranchCoverage);
                break;
              }
            }
          }
        }

      } else {
        // Reached only when a method is visited outside the method loop of a matched class;
        // nothing is written.
        LOGGER.Error("Ups, covered Method ohne currentTypeDefinition geht eigentlich nicht ...");
      }
    }

  }
}
