using System.Collections;

namespace Fenvato.TicketHelper
{
    /// <summary>
    /// The breakdown of one tax of a manual fare: the tax code, its currency, the decimals of its
    /// amounts, and per city the amount levied there (details: city code to amount text).
    /// </summary>
    public class TaxBreakdown
    {
        public string code = string.Empty;
        public string currency = string.Empty;
        public string decimalPosition = string.Empty;
        public Hashtable details = new Hashtable();
    }
}
