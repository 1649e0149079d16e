namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Holds the same ten counters as the TotalNumberOf and TotalComplexity properties on
    /// ISystemDefinition, which also exposes an instance of this through Totals. Neither interface
    /// links the two sets, so code that updates one set should update the other if both are read.
    /// All counters are plain ints with no enforced lower bound.
    /// </summary>
    public interface ISystemTotals
    {
        /// <summary>
        /// gets/sets the overall number of classes contained in the model
        /// </summary>
        int TotalNumberOfClasses { get; set; }
        /// <summary>
        /// gets/sets the overall number of interfaces contained in the model
        /// </summary>
        int TotalNumberOfInterfaces { get; set; }
        /// <summary>
        /// gets/sets the overall number of delegates contained in the model
        /// </summary>
        int TotalNumberOfDelegates { get; set; }
        /// <summary>
        /// gets/sets the overall number of enums contained in the model
        /// </summary>
        int TotalNumberOfEnums { get; set; }
        /// <summary>
        /// gets/sets the overall number of structs contained in the model
        /// </summary>
        int TotalNumberOfStructs { get; set; }
        /// <summary>
        /// gets/sets the overall number of statements contained in the model
        /// </summary>
        int TotalNumberOfStatements { get; set; }
        /// <summary>
        /// gets/sets the overall number of complexity contained in the model
        /// </summary>
        int TotalComplexity { get; set; }
        /// <summary>
        /// gets/sets the overall number of types contained in the model
        /// </summary>
        int TotalNumberOfTypes { get; set; }
        /// <summary>
        /// gets/sets the overall number of methods contained in the model
        /// </summary>
        int TotalNumberOfMethods { get; set; }
        /// <summary>
        /// gets/sets the overall number of namespaces contained in the model
        /// </summary>
        int TotalNumberOfNamespaces { get; set; }
    }
}
