/*
 * Lets each coverage node send a visitor to its own Visit overload.
 */
namespace TelreLix.Tools.CoverageReportParser {
  public interface ICoveredElement {
    void Accept(ICoverageVisitor visitor);
  }
}
