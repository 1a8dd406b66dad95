using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.Views
{
    /// <summary>
    /// A passenger of the PNR (PassengerLineVM); the name opens the passenger window.
    /// </summary>
    public partial class PassengerLine : Span
    {
        public PassengerLine()
        {
            InitializeComponent();
        }
    }
}
