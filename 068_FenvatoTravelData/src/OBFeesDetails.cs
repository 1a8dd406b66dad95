/*
 * Ties a fare quote, a passenger and a filed fare passenger to that passenger's OBFees.
 */
namespace Fenvato.TravelData
{
    public class OBFeesDetails
    {
        /// <summary>
        /// Fixed once constructed. Only OBFees can be replaced later, and only from within this
        /// assembly.
        /// </summary>
        public AirFiledFare FareQuote { get; private set; }

        public Person Passenger { get; private set; }

        public AirFiledFarePassenger FiledFarePassenger { get; private set; }

        public OBFees OBFees{ get; internal set; }

        /// <summary>
        /// Stores each argument as given, without null checks.
        /// </summary>
        public OBFeesDetails(AirFiledFare fareQuote, Person passenger, AirFiledFarePassenger filedFarePassenger, OBFees oBFees)
        {
            FareQuote = fareQuote;
            Passenger = passenger;
            FiledFarePassenger = filedFarePassenger;
            OBFees = oBFees;
        }
    }
}
