/*
 * Code-behind of the notepad history dialog; its close button closes the hosting window through
 * the shared CloseWindow helper.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Views
{
    /// <summary>The notepad history dialog (its DataContext is a NotepadHistoryViewModel).</summary>
    public partial class NotepadHistoryControl : UserControl
    {
        public NotepadHistoryControl()
        {
            this.InitializeComponent();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            BookingFileRemarksControl.CloseWindow(this);
        }
    }
}
