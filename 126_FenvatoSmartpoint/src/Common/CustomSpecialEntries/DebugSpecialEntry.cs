/*
 * Shows or hides the debug window kept on CoreHelper.Instance, as chosen by the constructor flag,
 * and prints an on or off message in the given pane. The window is created only once and then
 * reused, and hiding it leaves the instance in place, so a later on entry shows the same window
 * again.
 */
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class DebugSpecialEntry : ISpecialEntry
    {
        private bool turnOn;
        private TEControl teControl;
        public DebugSpecialEntry(bool turnOn, TEControl teControl)
        {
            this.turnOn = turnOn;
            this.teControl = teControl;
        }
        public bool Execute()
        {
            if (turnOn)
            {
                // A window is created only when none exists, so repeated on entries never stack
                // windows.
                if (CoreHelper.Instance.dbgWindow == null)
                {
                    CoreHelper.Instance.dbgWindow = new DebugWindow();
                }

                Settings.Default.Save();
                CoreHelper.Instance.dbgWindow.Show();

                UIHelper.Instance.ShowMessageInTerminal(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDebugOn, teControl);
            }
            else
            {
                // The null check covers an off entry issued before any on entry has created the
                // window.
                if (CoreHelper.Instance.dbgWindow != null)
                {
                    CoreHelper.Instance.dbgWindow.Hide();
                }

                Settings.Default.Save();
                UIHelper.Instance.ShowMessageInTerminal(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDebugOff, teControl);
            }
            return true;
        }

    }
}
