/*
 * Builds a method definition from one FAMIX entry's text, using the parser helpers to read the id,
 * name, parent and declared type references, abstractness, kind and metric values. Several metrics
 * accept two spellings, and the second key is read only as a fallback. Values are first stored
 * with SetMetricValue under short keys and then copied from those stored values into typed
 * properties, so both views hold the same numbers.
 */
using TelreLix.Domain.CodeModel.Factory;
using TelreLix.Domain.Model.Definition;
using System;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Util;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Model
{
    internal class FamixImportMethodDefinition : MethodDefinition
    {
        public int? ParentTypeId { get; set; }

        public int? DeclaredTypeId { get; set; }

      public FamixImportMethodDefinition(string typeDefinitionContent) {
      FamixId = Famix3Parser.GetIdFromContentString(typeDefinitionContent);
      Name = Famix3Parser.GetNameFromContentString(typeDefinitionContent);
      ParentTypeId = Famix3ParserUtils.GetParentTypeRefFromContentString(typeDefinitionContent);
      DeclaredTypeId = Famix3ParserUtils.GetDeclaredTypeRefFromContentString(typeDefinitionContent);
      IsAbstract = Famix3Parser.GetBooleanFromContentString("isAbstract", typeDefinitionContent, false);
      // Quotes are stripped from kind before matching. An absent kind gives the empty string and,
      // like any kind not listed, sets no flag.
      String kind = Famix3Parser.GetStringFromContentString("kind", typeDefinitionContent, "").Replace("'", "");
      switch (kind)
      {
        case "constructor":
          {
            IsConstructor = true;
            break;
          }
        case "getter":
          {
            IsPropertyGetter = true;
            break;
          }
        case "setter":
          {
            IsPropertySetter = true;
            break;
          }
        case "constant":
          {
            Console.WriteLine(Name + "constant ???");
            break;
          }
      }

      // -1 marks numberOfLinesOfCode as absent, so LOC is tried next with a default of 0; a value
      // of -1 actually present in the entry also falls through to LOC. NOCOND uses the same
      // fallback below.
      int lines = Famix3Parser.GetIntFromContentString("numberOfLinesOfCode", typeDefinitionContent, -1);
      if (lines == -1) {
        lines = Famix3Parser.GetIntFromContentString("LOC", typeDefinitionContent, 0);
      }
      SetMetricValue(TelreLixDefinitions.METHOD_LINES_OF_CODE, lines);
      SetMetricValue("NOS", Famix3Parser.GetIntFromContentString("NOS", typeDefinitionContent, 0));

      Int32 nocond = Famix3Parser.GetIntFromContentString("numberOfConditionals", typeDefinitionContent, -1);
      if (nocond == -1) {
          nocond = Famix3Parser.GetIntFromContentString("NOCond", typeDefinitionContent, 0);
      }
      SetMetricValue("NOCOND", nocond);
      SetMetricValue("MN", Famix3Parser.GetIntFromContentString("MAXNESTING", typeDefinitionContent, 0));
      SetMetricValue("NODUPLI", Famix3Parser.GetIntFromContentString("IDUPLINES", typeDefinitionContent, 0));
      SetMetricValue("NODUPLE", Famix3Parser.GetIntFromContentString("EDUPLINES", typeDefinitionContent, 0));
      SetMetricValue("CC", Famix3Parser.GetIntFromContentString("cyclomaticComplexity", typeDefinitionContent, 0));
      // CC falls back to CYCLO whenever cyclomaticComplexity yields 0, because 0 is also its
      // default. An explicit 0 is therefore replaced by a CYCLO value if the entry has one.
      if (GetFloatMetricValue("CC") == 0) {
        SetMetricValue("CC", Famix3Parser.GetIntFromContentString("CYCLO", typeDefinitionContent, 0));
      }
      // These properties are read back from the stored metrics and cast to int. The type visit's
      // CC and NOS sums read the same stored keys.
      NumberOfStatements = (int)GetFloatMetricValue("NOS");
      CyclomaticComplexity = (int)GetFloatMetricValue("CC");
      MaximumNesting = (int)GetFloatMetricValue("MN");
      NumberOfLinesOfCodeDuplicatedInternally = (int)GetFloatMetricValue("NODUPLI");
      NumberOfLinesOfCodeDuplicatedExternally = (int)GetFloatMetricValue("NODUPLE");
    }
    }
}
