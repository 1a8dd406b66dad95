/*
 * Clears the current terminal control and writes a diagnostic dump of its window into it. The dump
 * lists every TEControl held by the window's Smartpoint user control, with each control's type. It
 * then gives the current control's Guid and the window title. When the window's content is a
 * SmartpointUserControl, it adds each open tab with the Guids of its top and bottom controls.
 */
using System;
using System.Text;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using TETabControl = Fenvato.Smartpoint.Controls.TETabControl;
    internal class ListTEControlsSpecialEntry : ISpecialEntry
    {
        public ListTEControlsSpecialEntry()
        {
        }

        public bool Execute()
        {
            // Clearing first means the dump replaces whatever the terminal was showing.
            UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl, true);

            StringBuilder sb = new StringBuilder();

            foreach (TEControl control in UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartpointUserControl.TEControls)
            {
                // Each control takes two lines: its ToString text, then its TEControlType.
                sb.AppendLine(control + Environment.NewLine + control.TEControlType);
            }

            sb.AppendLine();
            sb.AppendLine("*** TEWindows ***");
            sb.AppendLine("CurrentTEControl.Guid: " + UIHelper.Instance.CurrentTEControl.Guid);
            sb.AppendLine("smpointWindow.Title: " + UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.Title);
            // The tab list is read through the window's Content, while the control list above goes
            // through its SmartpointUserControl property. When Content is not that type, the tab
            // section is skipped and the user control line prints with nothing after the label.
            var suc = UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.Content as SmartpointUserControl;
            sb.AppendLine("Smartpoint UserControl: " + suc);
            if (suc != null)
            {
                sb.AppendLine("SPUC.TabControl: " + suc.TETabControl);
                sb.AppendLine("*** Open Tabs ***");
                foreach (CloseableTabItem tab in suc.TETabControl.Items)
                {
                    sb.AppendLine("TabHeader: " + tab.Header);
                    sb.AppendLine("TabContent: " + tab.DoubleTEControl);
                    sb.AppendLine("TopTEControl: " + tab.DoubleTEControl.TopTEControl.Guid);
                    sb.AppendLine("BottomTEControl: " + tab.DoubleTEControl.BottomTEControl.Guid);
                }
            
            }

            UIHelper.Instance.ShowMessageInTerminal(sb.ToString(), UIHelper.Instance.CurrentTEControl, true);

            return true;
        }
    }
}
