namespace TelreLix.UI.Services.EventArgs
{
    using TelreLix.Domain.Model;

    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// The event arguments for type events.
    /// </summary>
    public class TypeDefinitionEventArgs : ApplicationDataEventArgs<ITypeDefinition>, ITypeDefinitionEventArgs
    {
        #region Public

        /// <summary>
        /// The type definition.
        /// </summary>
        public ITypeDefinition TypeDefinition
        {
            // Read-only: only code in this assembly can build these arguments, and handlers cannot
            // replace the definition.
            get
            {
                // Returns the base data field, which holds the typeDefinition argument.
                return this.data;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeDefinitionEventArgs"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="typeDefinition">The type definition.</param>
        internal TypeDefinitionEventArgs(object sender, ITypeDefinition typeDefinition)
            : base(sender, typeDefinition)
        {
        }

        #endregion
    }
}
