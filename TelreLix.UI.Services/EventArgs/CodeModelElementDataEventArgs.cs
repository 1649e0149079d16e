/*
 * Pairs a sender with one code model element, exposed as CodeModelElement. Its constructor is
 * public, unlike most argument classes here, and the element is stored without a null check.
 */
using System;

using TelreLix.UI.Common.EventArgs;
using TelreLix.Domain.Model;


namespace TelreLix.UI.Services.EventArgs
{
    public class CodeModelElementDataEventArgs : ApplicationDataEventArgs<ICodeModelElement>,
                                                 ICodeModelElementDataEventArgs
    {
        public CodeModelElementDataEventArgs( object sender, ICodeModelElement data )
            : base( sender, data )
        {
        }


        public ICodeModelElement CodeModelElement
        {
            get
            {
                return data;
            }
        }
    }
}
