/*
 * Confirmation content with two buttons: each records the choice in DoDeletion and closes the
 * window that hosts the control, so whoever showed that window can read the answer once it closes.
 */
namespace Fenvato.Plugins.QueueCount {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QueueDeletionDialogControl.xaml
    /// </summary>
    public partial class QueueDeletionDialogControl : UserControl {
        public QueueDeletionDialogControl() {
            this.InitializeComponent();
            // Stays false unless the confirming button is pressed, so closing the window any other
            // way counts as no deletion.
            this.DoDeletion = false;
        }

        public bool DoDeletion {
            get;
            set;
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            this.DoDeletion = true;
            // Window.GetWindow returns null when the control is not inside a Window, so this
            // control must be hosted in one.
            Window.GetWindow(this).Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e) {
            this.DoDeletion = false;
            Window.GetWindow(this).Close();
        }
    }
}
