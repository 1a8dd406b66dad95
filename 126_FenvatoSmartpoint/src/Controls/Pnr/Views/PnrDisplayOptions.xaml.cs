using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// Interaction logic for PnrDisplayOptions.xaml
    /// </summary>
    public partial class PnrDisplayOptions : StackPanel
    {
        /// <summary>
        /// Creates the two option checkboxes from the XAML; both stay null until this call.
        /// </summary>
        public PnrDisplayOptions()
        {
            InitializeComponent();
        }
    }
}
