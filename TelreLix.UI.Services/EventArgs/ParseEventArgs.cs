namespace TelreLix.UI.Services.EventArgs
{
    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// The Parse Event Arguments.
    /// </summary>
    public class ParseEventArgs : ApplicationDataEventArgs<string>, IParseEventArgs
    {
        #region Public

        /// <summary>
        /// The name.
        /// </summary>
        public string Name
        {
            // Read-only, so every handler of one raised event sees the same name.
            get
            {
                // Name is the string passed to the constructor, kept in the base data field.
                return this.data;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Initializes a new instance of the <see cref="ParseEventArgs"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="name">The name.</param>
        internal ParseEventArgs(object sender, string name)
            : base(sender, name)
        {
        }

        #endregion
    }
}
