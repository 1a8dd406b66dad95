/*
 * Opens and tracks a single refund entry dialog. Plugin passes each terminal entry to
 * HandleInputCommand before it is sent, and the exact text "#TPREFUND" opens the dialog or focuses
 * it if it is already open; the entry is then marked handled and blanked. The window and view live
 * in static fields shared by all Handler instances. The Closed handler clears them, so the next
 * request builds a fresh window and view model.
 */
using Fenvato.Smartpoint.Common;

using System;

using Fenvato.Smartpoint.Helpers.UI;
using System.Windows;
using Fenvato.SmartRefunds.Plugin.Views;
using System.Windows.Controls;

namespace Fenvato.SmartRefunds.Plugin.Common
{
    class Handler
    {
        static ISmartDialogWindow spRefundEntryWindow;
        static RefundEntryView refundEntryViewContent;

        public Handler()
        {
            Initialize();
            
        }

        public void HandleInputCommand(TerminalEventArgs e)
        {
            // Equals is ordinal and case-sensitive, so "#tprefund" passes through untouched.
            if (e.TerminalEntry.Equals("#TPREFUND"))
            {
                this.StartRefundEntryWindow();
                Helper.SendTerminalOutput(string.Empty, true);
                e.Handled = true;
                e.TerminalEntry = string.Empty;
            }
        }

        internal void HandleOutputCommand(TerminalEventArgs e)
        {

        }
       
        private void StartRefundEntryWindow()
        {
            if (spRefundEntryWindow == null)
            {
                spRefundEntryWindow = UIHelper.Instance.CreateNewSmartDialogWindow("StartRefundEntryWindow");
                refundEntryViewContent = new RefundEntryView();
                refundEntryViewContent.DataContext = new ViewModels.RefundEntryViewModel();
                spRefundEntryWindow.Content = refundEntryViewContent;
                spRefundEntryWindow.SizeToContent = SizeToContent.WidthAndHeight;
                spRefundEntryWindow.ResizeMode = ResizeMode.NoResize;
                spRefundEntryWindow.Title = Properties.Resources.WINDOW_TITLE;
                spRefundEntryWindow.Closed += new EventHandler(spRefundEntryWindow_Closed);
                Environment.SetEnvironmentVariable("spRefundEntryWindow", "Open");
                spRefundEntryWindow.Show();
            }
            else
            {
                // A repeat request focuses the open dialog instead of creating another.
                spRefundEntryWindow.Activate();
            }
        }

        public void CancelRefundEntryWindow()
        {
            if (spRefundEntryWindow != null)
            {
                // Closing raises Closed, which resets the shared fields.
                spRefundEntryWindow.Close();
            }
        }

        void spRefundEntryWindow_Closed(object sender, EventArgs e)
        {
            spRefundEntryWindow.Closed -= new EventHandler(spRefundEntryWindow_Closed);
            refundEntryViewContent = null;
            // Nulling the statics lets the next StartRefundEntryWindow build a new dialog.
            spRefundEntryWindow = null;
            Environment.SetEnvironmentVariable("refundEntryViewContent", "Closed");
        }

        private void Initialize()
        {
            Environment.SetEnvironmentVariable("csWindow", "Never Opened");
        }
    }
}
