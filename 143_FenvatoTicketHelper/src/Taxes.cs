/*
 * One tax row for a manual fare, kept in PaxManualFareInfo.FareTaxes: tax text, amount as a
 * string, and a Select flag that starts false.
 */
namespace Fenvato.TicketHelper
{
    public class Taxes
    {
        private string _tax;
        private string _amt;
        private bool _select;
        public string Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }
        public string Amount
        {
            get { return _amt; }
            set { _amt = value; }
        }
        public bool Select
        {
            get { return _select; }
            set { _select = value; }
        }
    }
}
