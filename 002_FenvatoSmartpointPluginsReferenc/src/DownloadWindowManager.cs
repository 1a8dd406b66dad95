/*
 * Shows a modal dialog that hosts a ProgressbarView bound to the given view model, and closes it
 * on request. The dialog is 300 by 100, cannot be resized and cannot be closed by the user.
 * OpenWindow blocks in ShowDialog until CloseWindow is called from another handler, so control
 * returns to the caller only after that call.
 */
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.ViewModels;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Views;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater
{
    class DownloadWindowManager
    {
        private ISmartDialogWindow progressBarWindow;

        internal void OpenWindow(ProgressbarViewModel progressbarViewModel)
        {
            progressBarWindow = UIHelper.Instance.CreateNewSmartDialogWindow("ReferenceDataUpdater");
            progressBarWindow.Title = Resources.APPLICATION_TITLE;
            progressBarWindow.ResizeMode = System.Windows.ResizeMode.NoResize;
            progressBarWindow.NoClose = true;
            progressBarWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
            ProgressbarView progressbarView = new ProgressbarView { DataContext = progressbarViewModel };
            progressBarWindow.Content = progressbarView;
            progressBarWindow.Height = 100;
            progressBarWindow.Width = 300;
            progressBarWindow.ShowDialog();
        }

        /// <summary>
        /// Does nothing when no window is open, and clearing the field turns repeated calls into
        /// no-ops.
        /// </summary>
        internal void CloseWindow()
        {
            if (progressBarWindow != null)
            {
                progressBarWindow.Close();
                progressBarWindow = null;
            }
        }
    }
}
