/*
 * Declares the contract for producing an ICodeModel from an AssemblyContainer, starting from an
 * existing model, a system name and a language. One CreateCodeModel overload takes just these
 * inputs. The other adds five callbacks of the delegate types below, one each for the code model,
 * system, namespace, type and method level, and each callback takes a sender and a name.
 */
using TelreLix.Domain.Model;

namespace TelreLix.Service.AstWalker
{
    public delegate void ParseSystemDefinitionInformer(object sender, string name);
    public delegate void ParseTypeDefinitionInformer(object sender, string name);
    public delegate void ParseNamespaceDefinitionInformer(object sender, string name);
    public delegate void ParseMethodDefinitionInformer(object sender, string name);
    public delegate void ParseCodeModelInformer(object sender, string name);

    public  interface ICodeModelProducer
    {
        ICodeModel CreateCodeModel(ICodeModel model, string systemName, string language, AssemblyContainer assemblyContainer);
        ICodeModel CreateCodeModel(
            ICodeModel model, 
            string systemName, 
            string language,
             AssemblyContainer assemblyContainer, 
            ParseCodeModelInformer codeModelInformer,
            ParseSystemDefinitionInformer systemInformer,
            ParseNamespaceDefinitionInformer namespaceInformer,
            ParseTypeDefinitionInformer typeInformer,
            ParseMethodDefinitionInformer methodInformer);
    }
}
