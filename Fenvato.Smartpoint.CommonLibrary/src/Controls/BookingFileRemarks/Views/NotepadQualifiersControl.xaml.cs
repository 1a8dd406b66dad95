/*
 * Code-behind of the notepad qualifiers dialog; its close button closes the hosting window through
 * the shared CloseWindow helper.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Views
{
    /// <summary>The notepad qualifiers dialog (its DataContext is a NotepadQualifiersViewModel).</summary>
    public partial class NotepadQualifiersControl : UserControl
    {
        public NotepadQualifiersControl()
        {
            this.InitializeComponent();
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            BookingFileRemarksControl.CloseWindow(this);
        }
    }
}
