/*
 * One tax line: display text, per-passenger and total amounts, currency, type, code and a PTC
 * display string.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class Tax
    {
        /// <summary>
        /// Every string starts empty rather than null, and the amounts start at 0.
        /// </summary>
        public Tax()
        {
            this.DisplayText = "";
            this.Currency = "";
            this.Type = "";
            this.Code = "";
            this.PTCCodeDisplay = "";
        }

        public string DisplayText { get; set; }
        public double PerPaxAmount { get; set; }
        public double TotalAmount { get; set; }
        public string Currency { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string PTCCodeDisplay { get; set; }
    }
}
