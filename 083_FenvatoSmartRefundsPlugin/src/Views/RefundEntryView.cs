/*
 * Code-behind for the refund entry control. Handler creates it, sets a RefundEntryViewModel as its
 * DataContext and hosts it in the dialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.SmartRefunds.Plugin.Views
{
    /// <summary>
    /// Interaction logic for RefundEntryView.xaml
    /// </summary>
    public partial class RefundEntryView : UserControl
    {
        public RefundEntryView()
        {
            InitializeComponent();
        }
    }
}
