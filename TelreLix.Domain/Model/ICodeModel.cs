/*
 * Root contract for a whole model: a name, a description, a creation time and a source language
 * string, plus the list of systems. It also holds flat groups of namespaces, types and methods,
 * each filled through its own Add method, and model-wide totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TelreLix.Domain.Model.Definition;
using TelreLix.Domain.CodeModel;

namespace TelreLix.Domain.Model
{
    public interface ICodeModel : INamedCodeModelElement
    {
        string Description { get; set; }
        System.DateTime CreationTime { get; set; }

        string SourceLanguage { get; set; }
        IList<ISystemDefinition> Systems { get; }
        void AddSystemDefinition(ISystemDefinition systemDefinition);

        ICollection<INamespaceDefinition> NamespaceGroup { get; }
        void AddNamespaceToNamespaceGroup(INamespaceDefinition namespaceDefinition);

        ICollection<ITypeDefinition> TypeGroup { get; }
        void AddTypeToTypeGroup(ITypeDefinition typeDefinition);

        ICollection<IMethodDefinition> MethodGroup { get; }
        void AddMethodToMethodGroup(IMethodDefinition methodDefinition);

        ICodeModelTotals Totals { get; }

    }
}
