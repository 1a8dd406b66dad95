/*
 * Handles the buttons of a WPF queue-work control by passing each press to Helper, which moves to
 * the previous or next booking file, removes the current one, or signs out of the queue. Removal
 * first goes through GetDialogResponse, which reads two user-scoped settings and may update them.
 * Sign out and close both call SwitchControls with Visible.
 */
using Fenvato.Smartpoint;
using static Fenvato.Smartpoint.App;
using Fenvato.Smartpoint.Common;
using Fenvato.Plugins.QueueCount.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.Plugins.QueueCount {
  /// <summary>
  /// Interaction logic for QueueWorkButtonsControl.xaml
  /// </summary>
  public partial class QueueWorkButtonsControl : UserControl {
    public QueueWorkButtonsControl() {
      InitializeComponent();
    }

    private void PreviousButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      Helper.RetrievePreviousBookingFile();
    }

    private void IgnoreButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      Helper.RetrieveNextBookingFile();
    }

    private void RemoveButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      if (GetDialogResponse()) {
        Helper.RemoveBookingFile();
      }
    }

    /// <summary>
    /// Returns true only when removal should go ahead. If asking is on, the dialog's answer
    /// decides. If asking is off, RemoveFromQueue decides. Otherwise it returns false.
    /// </summary>
    bool GetDialogResponse() {

      bool delete = false;

      if (Properties.Settings.Default.AskBeforeRemoveFromQueue == true) {
        QueueDeletionDialogControl qdd = new QueueDeletionDialogControl();
        var askingWindow = SmartpointWindow.CreateControl("AskingControl");
        askingWindow.Title = "Smartpoint";
        askingWindow.ResizeMode = ResizeMode.NoResize;
        askingWindow.SizeToContent = SizeToContent.WidthAndHeight;
        askingWindow.Owner = (System.Windows.Window)UIHelper.CurrentTEControl.GetParentWindow();
        askingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        askingWindow.Topmost = true;
        askingWindow.Content = qdd;

        // ShowDialog blocks until the window closes, so DoDeletion is read only after the user has
        // answered.
        askingWindow.ShowDialog();

        delete = qdd.DoDeletion;

        // The choice is remembered only when the box is checked and deletion was confirmed. A
        // checked box with a cancel changes no settings, so the dialog appears again next time.
        if (qdd.chkShowAgain.IsChecked == true) {
          if (delete) {
            Properties.Settings.Default.AskBeforeRemoveFromQueue = false;
            Properties.Settings.Default.RemoveFromQueue = true;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
          }
        }
      }
      else if (Properties.Settings.Default.RemoveFromQueue) {
        delete = true;
      }

      return delete;
    }

    private void SignOutButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      Helper.SignOutQueue();
      Helper.SwitchControls(Visibility.Visible);
    }

    private void CloseButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      Helper.SwitchControls(Visibility.Visible);
    }

  }
}
