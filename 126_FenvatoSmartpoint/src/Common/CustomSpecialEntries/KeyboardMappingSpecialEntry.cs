/*
 * Prints the name of the keyboard mapping that UIHelper reports for the stored pane, or the
 * SpecialEntryNoValue text when it reports none.
 */
using System;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Controls;



namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class KeyboardMappingSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        public KeyboardMappingSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }
        public bool Execute()
        {
            string msg = string.Empty;

            KeyboardMapping km = UIHelper.Instance.GetKeyboardMapping(teControl);
            // A null mapping is the only case that falls back to the no-value text, so exactly one
            // line is always printed.
            string kbdMapping = km != null ? km.Name : DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryNoValue;

            msg = msg + string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypKeyMappingValue, kbdMapping) + Environment.NewLine;
            UIHelper.Instance.ShowMessageInTerminal(msg, teControl);

            return true;
        }
    }
}
