/*
 * Code-behind for the progress dialog's user control; the constructor only loads its XAML markup.
 */
namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Views
{
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for ProgressbarView.xaml
    /// </summary>
    public partial class ProgressbarView : UserControl
    {
        public ProgressbarView()
        {
            InitializeComponent();
        }
    }
}
