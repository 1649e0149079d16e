/*
 * Wraps a code model as the payload of a model-change notification. CodeModel reads it from the
 * base's data field, and only this assembly can construct it.
 */
using System;

using TelreLix.UI.Common.EventArgs;
using TelreLix.Domain.Model;


namespace TelreLix.UI.Services.EventArgs
{
    public class CodeModelChangedEventArgs : ApplicationDataEventArgs<ICodeModel>, ICodeModelChangedEventArgs
    {
        public ICodeModel CodeModel
        {
            get
            {
                return data;
            }
        }


        internal CodeModelChangedEventArgs( object sender, ICodeModel codeModel )
            : base( sender, codeModel )
        {
        }
    }
}
