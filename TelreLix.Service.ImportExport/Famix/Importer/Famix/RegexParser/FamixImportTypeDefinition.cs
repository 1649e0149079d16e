/*
 * Builds a type definition from one type entry of a Famix import, reading its id, name, optional
 * container reference, flags and a set of size and weight values from the raw entry text. All
 * parsing happens in the constructor through the Famix3Parser and Famix3ParserUtils helpers. The
 * container id is nullable, so a type without a container clause keeps null.
 */
using System;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Util;


namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser
{
	internal class FamixImportTypeDefinition : TypeDefinition
	{
        /// <summary>
        /// Famix id of the enclosing element when the entry has a container clause; stays null
        /// otherwise.
        /// </summary>
        public int? ContainerId { get; set; }


		public FamixImportTypeDefinition(string typeDefinitionContent)
		{

            this.FamixId = Famix3Parser.GetIdFromContentString(typeDefinitionContent);
            
            this.Name = Famix3Parser.GetNameFromContentString(typeDefinitionContent);
            
			// This is a plain substring test, so the word "container" anywhere in the entry also
			// passes. In that case the helper finds no container clause and returns null.
			if (typeDefinitionContent.Contains("container"))
			{
				this.ContainerId = Famix3ParserUtils.GetContainerRefFromContentString(typeDefinitionContent);
            }
			

			this.IsAbstract = Famix3Parser.GetBooleanFromContentString("isAbstract", typeDefinitionContent, false);

            // Type is set only for interfaces; for any other entry it keeps whatever value the
            // base TypeDefinition gives it.
            if (Famix3Parser.GetBooleanFromContentString("isInterface", typeDefinitionContent, false))
            {
                this.Type = TypeType.INTERFACE;
            }

            // The Famix keys do not always match the property names or the keys used elsewhere:
            // WLOC feeds NonCommentingLinesOfCode and WNOCond feeds WeightNumberOfConditionals.
            this.NonCommentingLinesOfCode = Famix3Parser.GetIntFromContentString("WLOC", typeDefinitionContent, 0);
            this.WeigthedNumberOfStatements = Famix3Parser.GetIntFromContentString("WNOS", typeDefinitionContent, 0);
            this.WeightNumberOfConditionals = Famix3Parser.GetIntFromContentString("WNOCond", typeDefinitionContent, 0);
            this.WeightOfClass = Famix3Parser.GetFloatFromContentString("WOC", typeDefinitionContent, 0);
            this.WeightedMethodCount = Famix3Parser.GetIntFromContentString("WMC", typeDefinitionContent, 0);
            this.TightClassCohesion = Famix3Parser.GetFloatFromContentString("TCC", typeDefinitionContent, 0);
            this.NumberOfAccessorMethods = Famix3Parser.GetIntFromContentString("NOAM", typeDefinitionContent, 0);
            this.NumberOfPublicAttributes = Famix3Parser.GetIntFromContentString("NOPA", typeDefinitionContent, 0);
            this.AverageMethodWeight = Famix3Parser.GetFloatFromContentString("AMW", typeDefinitionContent, 0);
            this.NumberOfMethods = Famix3Parser.GetIntFromContentString("NOM", typeDefinitionContent, 0);
            this.IsStub = Famix3Parser.GetBooleanFromContentString("isStub", typeDefinitionContent, false);
			

        }
		/// <summary>
		/// Runs the parsing constructor first, then sets IsGeneric from the caller's flag; the
		/// entry text is not consulted for this value.
		/// </summary>
		public FamixImportTypeDefinition(string typeDefinitionContent, bool parameterizable) : this(typeDefinitionContent)
		{
			IsGeneric = parameterizable;
		}
	}
}
