/*
 * Plain holder pairing a name with a type definition; it has no behavior.
 */
namespace TelreLix.Domain.Model.Definition {
	using System.Diagnostics.CodeAnalysis;
	using log4net;

	public class Attribute : IAttribute {
		public string Name { get; set; }
		public ITypeDefinition TypeDefinition { get; set; }
	}
}
