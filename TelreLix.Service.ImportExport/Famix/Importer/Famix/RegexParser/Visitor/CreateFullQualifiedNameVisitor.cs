/*
 * Assigns dotted full names to the namespaces and types of an imported model by walking systems,
 * namespaces, types and nested types. It carries the enclosing name in the currentName field. Each
 * namespace's full name is its own "::"-separated name with "." in place of "::", and its Name is
 * cut to the last segment. Types get the enclosing name plus "." plus their own name, so nested
 * types extend their parent type's full name. Namespace and type visits save currentName on entry
 * and restore it on exit, so siblings never see each other's names.
 */
using System;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using log4net;
using TelreLix.Domain.CalculatedMetrics;

namespace TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser.Visitor
{
    class CreateFullQualifiedNameVisitor : AbstractCodeModelVisitor
    {
        /// <summary>
        /// Dotted name of the namespace or type currently being visited; empty at the start,
        /// meaning there is no enclosing name.
        /// </summary>
        private string currentName = "";

        /// <summary>
        /// Logger, logs information about the class.
        /// </summary>
        private static readonly ILog LOGGER = LogManager.GetLogger(typeof(TransferMetricsVisitor));

        public override void Visit(ICodeModel codemodel)
        {
            foreach (ISystemDefinition systemDefinition in codemodel.Systems)
            {
                systemDefinition.Accept(this);
            }
        }

        public override void Visit(ISystemDefinition systemDefinition)
        {
            foreach (INamespaceDefinition namespaceDefinition in systemDefinition.Namespaces)
            {
                namespaceDefinition.Accept(this);
            }
        }

        public override void Visit(INamespaceDefinition namespaceDefinition)
        {
            LOGGER.Debug("Transfering metrics for namespace " + namespaceDefinition.FullQualifiedName);
            var storedName = currentName;
            // The full name is taken before Name is shortened; swapping these steps would drop the
            // outer segments. For example, "A::B::C" gets full name "A.B.C" and Name "C". Because
            // Name is overwritten, a second pass over the same model would set the full name to
            // just "C".
            namespaceDefinition.FullQualifiedName = namespaceDefinition.Name.Replace("::", ".");
            var i = namespaceDefinition.Name.LastIndexOf("::");
            // i > 0 skips names with no "::" (i is -1) and names starting with "::" (i is 0); both
            // keep their Name unchanged.
            if (i > 0)
            {
                namespaceDefinition.Name = namespaceDefinition.Name.Substring(i+2);
            }
            // The namespace's full name ignores the saved outer name, so a nested namespace
            // depends on its own "::" name carrying the whole path.
            currentName = namespaceDefinition.FullQualifiedName;
            foreach (ITypeDefinition typeDefinition in namespaceDefinition.Types)
            {
                typeDefinition.Accept(this);
            }

            foreach (INamespaceDefinition def in namespaceDefinition.NestedNamespaces)
            {
                def.Accept(this);
            }
            currentName = storedName;
        }

        public override void Visit(ITypeDefinition typeDefinition)
        {
            var storedName = currentName;
            // An empty currentName means there is no enclosing name, so no leading dot is added.
            // For example, under "A.B" a type "T" becomes "A.B.T", and a nested type "N" of it
            // becomes "A.B.T.N".
            if (!string.IsNullOrEmpty(currentName))
            {
                currentName = currentName + "." + typeDefinition.Name;
            } else
            {
                currentName = typeDefinition.Name;
            }
            typeDefinition.FullQualifiedName = currentName;
            foreach (ITypeDefinition def in typeDefinition.NestedTypes)
            {
                def.Accept(this);
            }
            currentName = storedName;
        }

    }
}
