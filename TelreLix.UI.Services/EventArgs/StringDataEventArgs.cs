using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    /// <summary>
    /// Event arguments for a typical string based payload.
    /// </summary>
    public class StringDataEventArgs : ApplicationDataEventArgs<string>, IStringDataEventArgs
    {
        public StringDataEventArgs( object sender, string data )
            : base( sender, data )
        {
        }


        /// <summary>
        /// Returns the string payload unchanged, so it may be null or empty as published.
        /// </summary>
        public string Name
        {
            get
            {
                return data;
            }
        }
    }
}
