/*
 * Holds the coverage tree read from a report: a module owns classes and a class owns methods. Each
 * add call sets the child's back reference to its parent. Every node forwards Accept to the
 * matching Visit overload, so one ICoverageVisitor can walk module, class and method in turn.
 */
using System;
using System.Collections.Generic;

namespace TelreLix.Tools.CoverageReportParser {
  public class CoveredClass: ICoveredElement {

    private IList<CoveredMethod> coveredMethods = new List<CoveredMethod>();

    public CoveredClass(string fullqualifiedName) {
      this.FullQualifiedName = fullqualifiedName;
    }
    public string FullQualifiedName { get; private set; }
    public CoveredModule Module { get; protected internal set; }
    public float LineCoverage { get; protected internal set; }
    public float BranchCoverage { get; protected internal set; }

    public IList<CoveredMethod> CoveredMethods {
      get {
        return coveredMethods;
      }
    }

    /// <summary>
    /// Adds the method's line coverage to the class total, so a caller that sets LineCoverage
    /// afterwards replaces this running sum.
    /// </summary>
    public void AddCoveredMethod(CoveredMethod coveredMethod) {
      coveredMethods.Add(coveredMethod);
      coveredMethod.Class = this;

      this.LineCoverage += coveredMethod.LineCoverage;
    }

    public void Accept(ICoverageVisitor visitor) {
      visitor.Visit(this);
    }
  }

  public class CoveredMethod: ICoveredElement {

    public CoveredMethod(string name) {
      this.Name = name;
      // Name must contain '('. PureName is the text before it, so Add(System.Int32) gives Add, and
      // a name without '(' makes Substring throw.
      this.PureName = Name.Substring(0, this.Name.IndexOf('('));
    }

    public string PureName { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// The report's visited attribute is stored in IsVisited, not in this property.
    /// </summary>
    public bool Visited { get; set; }
    public int CyclomaticComplexity { get; set; }
    public float LineCoverage { get; set; }
    public float BranchCoverage { get; set; }
    public bool isConstructor { get; set; }
    public bool isStatic { get; set; }
    public bool isGetter { get; set; }
    public bool isSetter { get; set; }
    public CoveredClass Class { get; protected internal set; }
    public bool IsVisited { get; set; }

    public void Accept(ICoverageVisitor visitor) {
      visitor.Visit(this);
    }

    public string ReturnType { get; set; }
  }

  public class CoveredModule: ICoveredElement {

    private IList<CoveredClass> coveredClasses = new List<CoveredClass>();

    public CoveredModule(string fullqualifiedName) {
      this.FullQualifiedName = fullqualifiedName;
    }

    public string FullQualifiedName { get; private set; }
    public float LineCoverage { get; protected internal set; }
    public float BranchCoverage { get; protected internal set; }

    public IList<CoveredClass> CoveredClasses {
      get {
        return coveredClasses;
      }
    }

    /// <summary>
    /// Sets the class's Module back reference; module coverage is not changed here.
    /// </summary>
    public void AddCoveredClasses(CoveredClass coveredClass) {
      coveredClasses.Add(coveredClass);
      coveredClass.Module = this;
    }

    public void Accept(ICoverageVisitor visitor) {
      visitor.Visit(this);
    }
  }
}
