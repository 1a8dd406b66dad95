/*
 * Starts an external program named in an entry of the form exec*name. It prints an error in the
 * stored pane when the entry does not match or the start fails, and Execute returns true in every
 * case.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class ExecSpecialEntry : ISpecialEntry
    {
        private string format;
        private TEControl teControl;
        public ExecSpecialEntry(string format, TEControl teControl)
        {
            this.format = format;
            this.teControl = teControl;
        }
        public bool Execute()
        {
            // The match ignores case and takes everything after the asterisk as the name; for
            // example, "EXEC*notepad.exe" yields "notepad.exe".
            Regex rgx = new Regex(@"^exec\*(?<name>.*)$", RegexOptions.IgnoreCase);
            Match m = rgx.Match(format);
            bool success = false;
            if (m.Success)
            {
                var appNameGroup = m.Groups["name"];
                if (appNameGroup != null)
                {
                    string fileName = appNameGroup.Value;
                    // Any exception from Process.Start is swallowed and only leaves success false,
                    // which leads to the error message below.
                    try
                    {
                        Process p = Process.Start(fileName);
                        success = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (!success)
            {
                UIHelper.Instance.AddMessageInTerminal(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEXECError, teControl, true);
            }

            return true;
        }
    }

}
