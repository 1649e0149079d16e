namespace TelreLix.UI.Services.EventArgs
{
    using TelreLix.Domain.Model;

    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// The event arguments for namespace events.
    /// </summary>
    public class NamespaceDefinitionEventArgs : ApplicationDataEventArgs<INamespaceDefinition>, INamespaceDefinitionEventArgs
    {
        #region Public

        /// <summary>
        /// The namespace definition.
        /// </summary>
        public INamespaceDefinition NamespaceDefinition
        {
            // No setter: handlers read the definition but cannot swap it, and only this assembly
            // can create these arguments because the constructor is internal.
            get
            {
                // Returns the base data field, which holds the namespaceDefinition argument.
                return this.data;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceDefinitionEventArgs"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="namespaceDefinition">The namespace definition.</param>
        internal NamespaceDefinitionEventArgs(object sender, INamespaceDefinition namespaceDefinition)
            : base(sender, namespaceDefinition)
        {
        }

        #endregion
    }
}
