/*
 * Declares one Visit overload for each coverage node: module, class and method.
 */
namespace TelreLix.Tools.CoverageReportParser {
  public interface ICoverageVisitor {

    void Visit(CoveredModule module);
    void Visit(CoveredClass clazz);
    void Visit(CoveredMethod method);

  }
}
