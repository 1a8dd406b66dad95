namespace Fenvato.Smartpoint.CommonLibrary.Model
{
    /// <summary>A car rental loyalty (frequent renter) number and the vendor it is for.</summary>
    public class FrequentRenterNumber
    {
        /// <summary>Two-letter code of the car rental vendor.</summary>
        public string Vendor { get; set; }

        public string Number { get; set; }
    }
}
