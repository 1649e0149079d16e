/*
 * Reads an XML coverage report into a list of CoveredModule trees. Each Module element under
 * Modules becomes a module, each of its Class elements a class, and each Method element a method.
 * Numbers are parsed with the en-US culture, so a period is the decimal separator whatever the
 * machine's culture. Parse errors propagate to the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace TelreLix.Tools.CoverageReportParser {
  public class GallioReportParser {

    /// <summary>
    /// NumberStyles.Number accepts surrounding white space, a leading or trailing sign, a decimal
    /// point and thousands separators.
    /// </summary>
    private NumberStyles style = NumberStyles.Number;
    private CultureInfo culture = CultureInfo.CreateSpecificCulture("en-US");

    public IList<CoveredModule> ParseXmlCoverageReport(Stream xmlStream) {

      IList<CoveredModule> coveredModules = new List<CoveredModule>();

      try {

        var xdoc = XDocument.Load(xmlStream);

        // get <Modules> element
        var modules = xdoc.Root.Elements("Modules");

        // Collects the Module children of every Modules element under the root, in document order.
        var moduleEnumaration = modules.Elements("Module");

        // iterate over all <Module> Elements
        foreach (var module in moduleEnumaration) {
          var m = ParseModule(module);
          coveredModules.Add(m);
        }

        return coveredModules;


      } catch (Exception) {
        throw;
      }
    }

    private CoveredModule ParseModule(XContainer module) {

      var m = new CoveredModule(module.Element("ModuleName").Value);

      var classesElement = module.Element("Classes");

      // The Classes element is required. When it has no children, the module keeps zero coverage.
      if (classesElement.HasElements) {

        float allCoverage = 0.0f;
        float allBranchCoverage = 0.0f;

        // iterate over all <Class> Elements
        var classesEnumeration = classesElement.Elements("Class");
        foreach (var clazz in classesEnumeration) {
          var c = ParseClass(clazz);
          m.AddCoveredClasses(c);
          allCoverage += c.LineCoverage;
          allBranchCoverage += c.BranchCoverage;
        }



        // Module coverage is the unweighted mean over its classes, so classes at 80 and 40 give 60
        // whatever their sizes.
        m.LineCoverage = allCoverage / m.CoveredClasses.Count;
        m.BranchCoverage = allBranchCoverage / m.CoveredClasses.Count;
      }

      return m;
    }

    private CoveredClass ParseClass(XElement clazz) {

      // remove namespace seperator trick: '/' -> '.'
      var fullname = clazz.Element("FullName").Value.Replace('/', '.');
      var c = new CoveredClass(fullname);

      // only when class contains methods
      var methodsElement = clazz.Element("Methods");
      // When Methods has no content, the class keeps zero coverage and its Summary is not read.
      if (!methodsElement.IsEmpty) {

        var methodsEnumeration = methodsElement.Elements("Method");
        foreach (var method in methodsEnumeration) {
          // get all methods
          var m = ParseMethod(method);
          c.AddCoveredMethod(m);
        }

        // get summary element to get class covereage
        var summaryElement = clazz.Element("Summary");
        // Set after AddCoveredMethod has summed the methods' line coverage, so the summary value
        // replaces that sum.
        c.LineCoverage = float.Parse(summaryElement.Attribute("sequenceCoverage").Value, style, culture);
        c.BranchCoverage = float.Parse(summaryElement.Attribute("branchCoverage").Value, style, culture);

      }
      return c;

    }

    private CoveredMethod ParseMethod(XElement method) {

      try {
        // get method name and compute
        var name = method.Element("Name").Value;
        // The name holds the return type, a space, then the declaring type and '::' before the
        // method, so System.Int32 Ns.Calc::Add(System.Int32,System.Int32) gives return type
        // System.Int32 and method name Add(System.Int32,System.Int32).
        var returnType = name.Substring(0, name.IndexOf(" "));
        var m = new CoveredMethod(name.Substring(name.IndexOf("::") + 2));
        m.ReturnType = returnType;

        // Every attribute read here must be present and parse, or the exception reaches the caller
        // of ParseXmlCoverageReport.
        m.IsVisited = bool.Parse(method.Attribute("visited").Value);
        m.isConstructor = bool.Parse(method.Attribute("isConstructor").Value);
        m.isStatic = bool.Parse(method.Attribute("isStatic").Value);
        m.isGetter = bool.Parse(method.Attribute("isGetter").Value);
        m.isSetter = bool.Parse(method.Attribute("isSetter").Value);
        m.CyclomaticComplexity = int.Parse(method.Attribute("cyclomaticComplexity").Value);
        m.LineCoverage = float.Parse(method.Attribute("sequenceCoverage").Value, style, culture);
        m.BranchCoverage = float.Parse(method.Attribute("branchCoverage").Value, style, culture);


        return m;
      } catch (Exception) {
        throw;
      }
    }
  }
}
