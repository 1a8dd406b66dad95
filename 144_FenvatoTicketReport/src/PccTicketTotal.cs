/*
 * Holds one row of ticket totals, keyed by a PCC string and a currency, with a double amount for
 * each payment category plus a separate total. Every property is a plain get/set over its own
 * private field, with no validation or calculation.
 */
namespace Fenvato.TicketReport
{
    public class PccTicketTotal
    {
        private string pcc;

        public string Pcc
        {
            get { return pcc; }   
            set { pcc = value; }
        }

        /// <summary>
        /// Currency is backed by the field curr. A new instance has null Pcc and Currency and zero
        /// for every amount.
        /// </summary>
        private string curr;

        public string Currency
        {
            get { return curr; }
            set { curr = value; }
        }

        private double cash;

        public double Cash
        {
            get { return cash; }
            set { cash = value; }
        }

        private double cheque;

        public double Cheque
        {
            get { return cheque; }
            set { cheque = value; }
        }

        private double nonRef;

        public double NonRef
        {
            get { return nonRef; }
            set { nonRef = value; }
        }

        private double misc;

        public double Misc
        {
            get { return misc; }
            set { misc = value; }
        }

        private double inv;

        public double Inv
        {
            get { return inv; }
            set { inv = value; }
        }

        private double ps;

        public double PS
        {
            get { return ps; }
            set { ps = value; }
        }

        private double total;

        /// <summary>
        /// Total is not derived from Cash, Cheque or the other amounts. It holds whatever a caller
        /// assigns, so keeping it in step with them is up to the caller.
        /// </summary>
        public double Total
        {
            get { return total; }
            set { total = value; }
        }

        private double cashRefunds;

        public double CashRefunds
        {
            get { return cashRefunds; }
            set { cashRefunds = value; }
        }

        private double creditCard;

        public double CreditCard
        {
            get { return creditCard; }
            set { creditCard = value; }
        }
    }
}
