/*
 * Declares an obsolete nested enum with two values, Small and Big, inside UIHelper.
 */
using System;

namespace Fenvato.Smartpoint.Helpers.UI
{
    public partial class UIHelper
    {

        [Obsolete("This should no longer be of any use.")]
        public enum TerminalFontType
        {
            Small,
            Big
        }
    }
}
