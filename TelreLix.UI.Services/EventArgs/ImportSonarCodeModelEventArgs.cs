/*
 * Carries only the sender of a request to import a code model from Sonar.
 */
using System;

using TelreLix.UI.Common.EventArgs;


namespace TelreLix.UI.Services.EventArgs
{
    public class ImportSonarCodeModelEventArgs : ApplicationEventArgs, IImportSonarCodeModelEventArgs
    {
        internal ImportSonarCodeModelEventArgs( object sender )
            : base( sender )
        {
        }
    }
}
