namespace TelreLix.UI.Services.EventArgs
{
    using TelreLix.Domain.Model;

    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// The event arguments for system events.
    /// </summary>
    public class SystemDefinitionEventArgs : ApplicationDataEventArgs<ISystemDefinition>, ISystemDefinitionEventArgs
    {
        #region Public

        /// <summary>
        /// The system definition.
        /// </summary>
        public ISystemDefinition SystemDefinition
        {
            // No setter: the definition is fixed when the internal constructor runs, so handlers
            // cannot replace it for later handlers.
            get
            {
                // Returns the base data field, which holds the systemDefinition argument.
                return this.data;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDefinitionEventArgs"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="systemDefinition">The system definition.</param>
        internal SystemDefinitionEventArgs(object sender, ISystemDefinition systemDefinition)
            : base(sender, systemDefinition)
        {
        }

        #endregion
    }
}
