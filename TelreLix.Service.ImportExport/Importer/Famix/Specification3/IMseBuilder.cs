/*
 * A builder collects an MSE element's id, attributes and references and then supplies the
 * resulting code model element, which has a parent.
 */
using TelreLix.Domain.Model;

namespace TelreLix.Service.ImportExport.Importer.Famix.Specification3
{

	public interface IMseBuilder
	{
		int MSEId { get; set; }
		string ElementName { get; }
		ICodeModelElement Parent { get; set; }
		void AddAttributeReference(string attributeName, int refId);
		void AddAttributeReference(string attributeName, string refName);

		void AddAttribute(string attributeName, string value);

		ICodeModelElement GetCodeModelElement { get; }
	}
}
