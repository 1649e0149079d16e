using TelreLix.Domain.CodeModel;
using System;
using System.Collections.Generic;

namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Represents a system definition consisting of namespaces.
    /// </summary>
    public interface ISystemDefinition : IFullQualifiedNameCodeModelElement
    {
        /// <summary>
        /// gets/sets the creation time of the system definition
        /// </summary>
        DateTime CreationTime { get; set; }
        /// <summary>
        /// gets/sets programming system's name
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// gets/sets the default namespace definition
        /// </summary>
        INamespaceDefinition DefaultNamespaceDefinition { get; set; }
        /// <summary>
        /// gets a collection of namespace definition that are part of this system definition
        /// </summary>
        ICollection<INamespaceDefinition> Namespaces { get; }

        /// <summary>
        /// gets/sets the overall number of types contained in this model
        /// </summary>
        int TotalNumberOfTypes { get; set; }

        /// <summary>
        /// gets/sets the overall number of classes contained in this model
        /// </summary>
        int TotalNumberOfClasses { get; set; }

        /// <summary>
        /// gets/sets the overall number of interfaces contained in this model
        /// </summary>
        int TotalNumberOfInterfaces { get; set; }

        /// <summary>
        /// gets/sets the overall number of delegates contained in this model
        /// </summary>
        int TotalNumberOfDelegates { get; set; }

        /// <summary>
        /// gets/sets the overall number of enums contained in this model
        /// </summary>
        int TotalNumberOfEnums { get; set; }

        /// <summary>
        /// gets/sets the overall number of structs contained in this model
        /// </summary>
        int TotalNumberOfStructs { get; set; }

        /// <summary>
        /// gets/sets the overall complexity contained in this model
        /// </summary>
        int TotalComplexity { get; set; }

        /// <summary>
        /// gets/sets the overall statements contained in this model
        /// </summary>
        int TotalNumberOfStatements { get; set; }

        /// <summary>
        /// gets/sets the overall methods contained in this model
        /// </summary>
        int TotalNumberOfMethods { get; set; }

        /// <summary>
        /// gets/sets the overall number of namespaces contained in this model
        /// </summary>
        int TotalNumberOfNamespaces { get; set; }
        /// <summary>
        /// gets/sets the totals object for overall number values
        /// </summary>
        ISystemTotals Totals { get; set; }
    }
}
