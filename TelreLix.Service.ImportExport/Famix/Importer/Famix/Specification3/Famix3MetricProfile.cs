using System;
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.Specification3
{
  /// <summary>
  /// Holds no state and exposes no members beyond the constructor, so the definitions exist only
  /// through what the factory does with the calls made while an instance is built.
  /// </summary>
  public class Famix3MetricProfile
  {
    /// <summary>
    /// Each call below runs every time an instance is created. What a repeated key and layer does
    /// inside the factory is decided by CreateDefinition, not here.
    /// </summary>
    public Famix3MetricProfile()
    {
      // All 96 calls go through this one local reference, so every definition in this constructor
      // lands in the factory that GetFactory returns.
      MetricDefinitionFactory _Factory = MetricDefinitionFactory.GetFactory();

      #region Method Metrics
      // Method-layer block of 14 definitions. All of them are Additive except LC and BC, and the
      // dimension is Size unless a line states otherwise.
      _Factory.CreateDefinition("NOS", "Number of Statements", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("MN", "Maximum Nesting", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOB", "Number of Blocks", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOCOND", "Number of Conditionals", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("CC", "Cyclomatic Complexity", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      // Dimension is chosen per entry rather than per key. NOOC is Coupling on the Method layer,
      // while the Class and Package NOOC entries further down use Size.
      _Factory.CreateDefinition("NOOC", "Number of operation calls", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Coupling, "0");
      _Factory.CreateDefinition("MC", "Method Coupling", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("FANOUT", "Fanout", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("FANIN", "Fanin", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      // The method-layer duplication keys are NODUPLI and NODUPLE. The class layer uses NODUPLIN
      // and NODUPLEX for the same display names, so a lookup by key must use the spelling of the
      // right layer.
      _Factory.CreateDefinition("NODUPLI", "Number Of Lines Of Code Duplicated Internally", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Duplication, "0");
      _Factory.CreateDefinition("NODUPLE", "Number Of Lines Of Code Duplicated Externally", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Duplication, "0");
      // LC and BC are the only Ratio entries in the whole profile, and they appear only on the
      // Method and Class layers.
      _Factory.CreateDefinition("LC", "Line Coverage", "TODO", MetricLayer.Method, MetricType.Ratio, MetricDimension.Coverage, "0");
      _Factory.CreateDefinition("BC", "Branch Coverage", "TODO", MetricLayer.Method, MetricType.Ratio, MetricDimension.Coverage, "0");
      // LOC is also defined on the Class layer with another display name; the key is shared and
      // the layer separates the two.
      _Factory.CreateDefinition("LOC", "physical lines of code in method", "TODO", MetricLayer.Method, MetricType.Additive, MetricDimension.Size, "0");
      #endregion

      #region Class Metrics
      // Class-layer block of 44 definitions, the largest group. Its entries mix Additive counts
      // with Aggregative values, and its dimensions are Size, Coupling, Duplication and Coverage.
      _Factory.CreateDefinition("NOPA", "Number Of Public Attributes", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOPRA", "Number Of Private Attributes", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOM", "Number Of Methods", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      // NOS reappears here after the Method entry and again on the Package layer, each time with
      // the Additive type and the Size dimension.
      _Factory.CreateDefinition("NOS", "Number Of Statements", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      // On this layer NOC has the display name "Number of Children". The Package-layer NOC further
      // down is "Number Of Classes", so the display name depends on which layer's definition is
      // read.
      _Factory.CreateDefinition("NOC", "Number of Children", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      // DIT and HIT are put in the Coupling dimension rather than Size, like the cohesion entries
      // TCC, LCOM and LCC.
      _Factory.CreateDefinition("DIT", "Depth Of Inheritance Tree", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Coupling, "0");
      _Factory.CreateDefinition("HIT", "Height Of Inheritance Tree", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Coupling, "0");
      // WMC, CBO and AMW are the first Aggregative entries. This group and the ones that follow
      // are typed differently from the Additive counts around them.
      _Factory.CreateDefinition("WMC", "Weighted Method Count", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("CBO", "Coupling Between Object Classes", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Coupling, "0");
      _Factory.CreateDefinition("AMW", "Average Method Weight", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("WNOC", "Weight Number Of Conditionals", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("WNOS", "Weighted Number of Statements", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOOC", "Number of Operation Calls", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOAM", "NumberOf Accessor Methods", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory. CreateDefinition("NOPAM", "Number Of Public Accessor Methods", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOPM", "Number Of Public Methods", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOPRM", "Number Of Private Methods", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("WOC", "Weight Of Class", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      // These two keys differ from the method-layer NODUPLI and NODUPLE even though the display
      // names match.
      _Factory.CreateDefinition("NODUPLIN", "Number Of Lines Of Code Duplicated Internally", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Duplication, "0");
      _Factory.CreateDefinition("NODUPLEX", "Number Of Lines Of Code Duplicated Externally", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Duplication, "0");
      _Factory.CreateDefinition("TCC", "Tight Class Cohesion", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Coupling, "0");
      _Factory.CreateDefinition("NOMA", "Number Of Methods Added", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NCLOC", "Non Commenting Lines Of Code", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      // Repeats LC and BC from the Method layer with the same type and dimension, changing only
      // the layer.
      _Factory.CreateDefinition("LC", "Line Coverage", "TODO", MetricLayer.Class, MetricType.Ratio, MetricDimension.Coverage, "0");
      _Factory.CreateDefinition("BC", "Branch Coverage", "TODO", MetricLayer.Class, MetricType.Ratio, MetricDimension.Coverage, "0");
      // For this run of entries the display name repeats the key followed by question marks. All
      // of them are still registered as Aggregative and Size, so they get the same defaults as
      // named metrics.
      _Factory.CreateDefinition("BUR", "BUR ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("BOvR", "BOvR ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("CPFD", "CPFD ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("CW", "CW ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("LCOM", "Lack of Cohesion", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Coupling, "0");
      _Factory.CreateDefinition("LCC", "LOOSE Class cohesion", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Coupling, "0");
      // Here the display name is the key itself.
      _Factory.CreateDefinition("NOACCM", "NOACCM", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NAS", "NAS ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOVRM", "NOVRM ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("PNAS", "PNAS ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("RFC", "Response for a class", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("SPIDX", "SPIDX ????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOA", "Number of Attributes", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("LOC", "Lines Of code", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("WLOC", "Weighted Lines Of code", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("WNOCmts", "Weighted number of comments", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("ATFD", "Access to foreign data", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("CRIX", "CRIX ?????", "TODO", MetricLayer.Class, MetricType.Aggregative, MetricDimension.Size, "0");
      // Last class-layer entry. Everything after this line is on the Package layer or above.
      _Factory.CreateDefinition("NProtM", "Number of proteted methods", "TODO", MetricLayer.Class, MetricType.Additive, MetricDimension.Size, "0");
      #endregion

      #region Package Level Metrics
      // Package-layer block of 14 definitions, all Additive and all Size.
      _Factory.CreateDefinition("NOC", "Number Of Classes", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOI", "Number Of Interfaces", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOD", "Number Of Delegates", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOE", "Number Of Enums", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOST", "Number Of Structs", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      // Third use of the NOS key, after Method and Class. Here its display name is "Number Of
      // Statements".
      _Factory.CreateDefinition("NOS", "Number Of Statements", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("CON", "Complexity Of Namespace", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOT", "Number Of Types", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NOM", "Number Of Methods", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NON", "Number of direct namespaces", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NODC", "Number Of Direct Children", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("NORC", "Number Of RootClasses", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("SOHOIORC", "Sum Of Height Of Inheritance Of Root Classes", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      // Third use of NOOC. On this layer it sits in the Size dimension.
      _Factory.CreateDefinition("NOOC", "Number Of Operation Calls", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      #endregion

      #region Project Level Metrics
      // Although this region is labelled project level, these first 13 calls pass
      // MetricLayer.Package. They therefore sit on the same layer as the block above, with
      // T-prefixed keys that do not clash with it.
      _Factory.CreateDefinition("TNOC", "Total Number Of Classes", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOI", "Total Number Of Interfaces", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOD", "Total Number Of Delegates", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOE", "Total Number Of Enums", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOST", "Total Number Of Structs", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOS", "Total Number Of Statements", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TCON", "Total Complexity Of Namespace", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      // From here several display names are written without spaces, as in "TotalNumberOfTypes".
      // The value passed is used exactly as written.
      _Factory.CreateDefinition("TNOT", "TotalNumberOfTypes", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOM", "Total Number Of Methods", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNON", "Total Number Of Namespaces", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNODC", "Total Number Of Direct Children", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNORC", "TotalNumberOfRootClasses", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      // Last Package-layer call. Only TNOC through TSOHOIORC (13 keys) are on the Package layer in
      // this region.
      _Factory.CreateDefinition("TSOHOIORC", "TotalSumOfHeightOfInheritanceOfRootClasses", "TODO", MetricLayer.Package, MetricType.Additive, MetricDimension.Size, "0");
      // From here on, 10 calls use MetricLayer.Solution. They repeat most of the T-prefixed keys
      // above on that layer, so TNOC, TNOI, TNOD, TNOE, TNOST, TNOS, TNOT, TNOM and TNON each
      // exist on both the Package and Solution layers.
      _Factory.CreateDefinition("TNOC", "TotalNumberOfClasses", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOI", "TotalNumberOfInterfaces", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOD", "TotalNumberOfDelegates", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOE", "TotalNumberOfEnums", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOST", "TotalNumberOfStructs", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOS", "TotalNumberOfStatements", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      // TC appears only on the Solution layer and the Global layer, and it has no Package-layer
      // counterpart.
      _Factory.CreateDefinition("TC", "TotalComplexity", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOT", "TotalNumberOfTypes", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNOM", "TotalNumberOfMethods", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      _Factory.CreateDefinition("TNON", "TotalNumberOfNamespaces", "TODO", MetricLayer.Solution, MetricType.Additive, MetricDimension.Size, "0");
      // The single Global-layer definition, and the last call the constructor makes. It uses the
      // same key and display name as the Solution-layer TC and differs only in its layer.
      _Factory.CreateDefinition("TC", "TotalComplexity", "TODO", MetricLayer.Global, MetricType.Additive, MetricDimension.Size, "0");
      #endregion
    }
  }
}
