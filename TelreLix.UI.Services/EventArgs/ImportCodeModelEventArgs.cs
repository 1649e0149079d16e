/*
 * Carries only the sender of a request to import a code model.
 */
using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class ImportCodeModelEventArgs : ApplicationEventArgs, IImportCodeModelEventArgs
    {
        internal ImportCodeModelEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
