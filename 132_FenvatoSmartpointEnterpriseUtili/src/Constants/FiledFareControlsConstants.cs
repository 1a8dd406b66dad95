namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    /// <summary>
    /// Fenvato constants for a PNR filed fare section.
    /// </summary>
    public class FiledFareControlsConstants
    {
        //Filed Fare Number
        public const string Number = "FARENUM";

        //Filed Fare Carrier
        public const string Carrier = "CARRIER";

        //Filed Fare Passengers per Segment
        public const string PassengerSegmentFormat = "PAXSEG";

        //Filed Fare Total Amount
        public const string TotalAmount = "TOTAL";

        //Filed Fare Currency
        public const string Currency = "CUR";

        //Filed Fare Segments
        public const string Segments = "SEG";

        //Filed Fare Passengers
        public const string Passengers = "PAX";

        //Filed Fare Construction
        public const string Construction = "CONSTR";
    }
}
