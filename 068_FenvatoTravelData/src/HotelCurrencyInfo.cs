namespace Fenvato.TravelData
{
    /// <summary>
    /// A system's Hotel currency information
    /// </summary>
	public sealed class HotelCurrencyInfo
	{
        /// <summary>
        /// Only this assembly can create instances. Callers receive them already filled.
        /// </summary>
        internal HotelCurrencyInfo()
		{
		}

        /// <summary>
        /// The Currency used in the system
        /// </summary>
        public Currency Currency { get; internal set; }

        /// <summary>
        /// the decimal positions used. ex: "2"
        /// </summary>
        public int DecimalPosition { get; internal set; }

        /// <summary>
        /// The alternate Currency used in the system
        /// </summary>
        public Currency AlternateCurrency { get; internal set; }

        /// <summary>
        /// the decimal positions used. ex: "0"
        /// </summary>
        public int AlternateCurrencyDecimalPosition { get; internal set; }

        /// <summary>
        /// returns the Currency information in the same formatting used by SMARTPOINT
        /// </summary>
        public override string ToString()
        {
            // For example, USD with 2 and JPY with 0 gives "USD(2) JPY(0)". With no main currency
            // there is a leading space: " JPY(0)". With neither currency the result is empty.
            string output = string.Empty;

            if (this.Currency != null)
            {
                output = output + this.Currency.Code + "(" + this.DecimalPosition.ToString() + ")";
            }
            
            if (this.AlternateCurrency != null)
            {
                output = output + " " + this.AlternateCurrency.Code + "(" + this.AlternateCurrencyDecimalPosition.ToString() + ")";
            }
            
            return output;
        }
	}
}
