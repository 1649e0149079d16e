/*
 * A namespace definition that also implements IMseBuilder. It reports a null element name, stores
 * an id and a parent, and answers GetCodeModelElement by reading it from the builder in
 * IFamixBuilderProp, which must be set before that read. Every AddAttribute and
 * AddAttributeReference overload has an empty body, so any attribute data passed to it is dropped.
 */
using TelreLix.Service.ImportExport.Importer.Famix.Specification3;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Famix.Importer.Implementation
{
    /// <summary>
    /// Subclass just to be able to set FamixBuilder
    /// </summary>
    public class FamixNamespaceDefinition: NamespaceDefinition, IMseBuilder
    {
        public string ElementName
        {
            get
            {
                return null;
            }
            
        }
        public int MSEId { set; get; }

        public IMseBuilder IFamixBuilderProp { set; get; }

        public ICodeModelElement Parent { get; set;}

        public ICodeModelElement GetCodeModelElement
        {
            get
            {
                return this.IFamixBuilderProp.GetCodeModelElement;
            }
        }

        public void AddAttributeReference(string attributeName, int refId)
        {
        }

        public void AddAttributeReference(string attributeName, string refName)
        {
        }

        public void AddAttribute(string attributeName)
        {
        }

        public void AddAttribute(string attributeName, string tobedefined)
        {
        }

        public void AddAttribute(string attributeName, int refId)
        {
        }
    }
}
