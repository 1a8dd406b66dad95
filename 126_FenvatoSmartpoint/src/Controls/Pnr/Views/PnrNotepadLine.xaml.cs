/*
 * Inline Span loaded from XAML that disposes its view model once the element unloads, provided the
 * DataContext implements IDisposable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrNotepadLine.xaml
    /// </summary>
    public partial class PnrNotepadLine : Span
    {
        public PnrNotepadLine()
        {
            InitializeComponent();
            // Runs on Unloaded, so disposal follows removal of the span from a loaded element
            // tree.
            Unloaded += OnDispatcherShutDownStarted;
        }

        /// <summary>
        /// Implement IDisposable in a control
        /// </summary>
        private void OnDispatcherShutDownStarted(object sender, RoutedEventArgs e)
        {
            // A null or non-disposable DataContext fails the pattern match and is left alone.
            if (DataContext is IDisposable viewModel)
            {
                viewModel.Dispose();
            }
        }
    }
}
