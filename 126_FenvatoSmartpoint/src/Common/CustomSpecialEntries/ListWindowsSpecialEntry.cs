/*
 * Lists every Smartpoint window known to UIHelper and adds the list to the current terminal
 * control. Each window gets one line with its text, its runtime type name and whether it is
 * loaded.
 */
using System;
using Fenvato.Smartpoint.Helpers.UI;
using System.Text;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class ListWindowsSpecialEntry : ISpecialEntry
    {
        public ListWindowsSpecialEntry()
        {
        }

        public bool Execute()
        {
            // The builder is seeded with a newline, so the list opens with a line break before the
            // first window line.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Environment.NewLine);

            foreach (var spWin in UIHelper.Instance.SmartpointWindows)
            {
                sb.AppendLine(string.Format("Window: {0}, {1}, {2}",
                    spWin,
                    spWin.GetType().Name,
                    spWin.IsLoaded));
            }

            UIHelper.Instance.AddMessageInTerminal(sb.ToString(), UIHelper.Instance.CurrentTEControl, true);

            return true;
        }
    }
}
