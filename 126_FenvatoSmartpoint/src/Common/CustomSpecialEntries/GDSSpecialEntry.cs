/*
 * Prints the GDS of the stored pane's connection type, formatted into the SpecialEntryCurrentGDS
 * template, in that same pane. The value is read when the entry runs, not when it is constructed.
 */
using System;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;


namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class GDSSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        public GDSSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }
        public bool Execute()
        {
            string msg = string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryCurrentGDS, teControl.Connection.ConnectionType.Gds) + Environment.NewLine;
            UIHelper.Instance.ShowMessageInTerminal(msg, teControl);
            return true;
        }
    }
}
