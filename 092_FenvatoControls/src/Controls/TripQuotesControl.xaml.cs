using System.Windows.Controls;


namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// Interaction logic for TripQuotesControl.xaml
    /// </summary>
    public partial class TripQuotesControl : UserControl
    {
        public TripQuotesControl()
        {
            InitializeComponent();
        }
    }
}
