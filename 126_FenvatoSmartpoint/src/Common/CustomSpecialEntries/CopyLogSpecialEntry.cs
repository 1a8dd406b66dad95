/*
 * Copies the whole log file to the clipboard and reports in the current terminal pane whether the
 * file was found. The pane is cleared first, then the log path is resolved and read, and Execute
 * returns true whether or not the copy happened.
 */
using System.IO;
using System.Windows;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Logging;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    public class CopyLogSpecialEntry: ISpecialEntry
    {
        public CopyLogSpecialEntry()
        {
        }

        public bool Execute()
        {
            UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl, true);

            string logPath = TracingHelper.GetSmartpointLogFilePath();
            if (File.Exists(logPath))
            {
                // FileShare.ReadWrite lets the read succeed even while another handle has the file
                // open for writing.
                using (var stream = new StreamReader(new FileStream(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    Clipboard.SetText(stream.ReadToEnd());
                    UIHelper.Instance.ShowMessageInTerminal(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.CopyLogSuccessfullyCompleted, UIHelper.Instance.CurrentTEControl);
                }
            }
            else
            {
                UIHelper.Instance.ShowMessageInTerminal(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.CopyLogSuccessfullyFailed, UIHelper.Instance.CurrentTEControl);
            }
            return true;
        }
    }

}
