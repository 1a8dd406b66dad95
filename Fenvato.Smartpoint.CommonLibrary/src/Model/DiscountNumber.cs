namespace Fenvato.Smartpoint.CommonLibrary.Model
{
    /// <summary>A car rental corporate discount (CD) number and the vendor it is for.</summary>
    public class DiscountNumber
    {
        /// <summary>Two-letter code of the car rental vendor.</summary>
        public string Vendor { get; set; }

        public string CdNumber { get; set; }
    }
}
