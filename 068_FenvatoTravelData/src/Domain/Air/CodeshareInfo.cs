namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Provides the Operating Carrier and the equipment type that is used to describe complex air segments that involve transportation in which the
    /// airline participates but operates under the code of another airline.
    /// </summary>
    public class CodeshareInfo
    {
        /// <summary>
        /// Constructor for a new instance of the operating carrier.
        /// </summary>
        public CodeshareInfo()
        {
        }

        #region Properties

        /// <summary>
        /// The operating carrier, which is the Airline that is ultimately performing the transportation.
        /// </summary>
        public AirVendor OperatingCarrier { get; internal set; }

        ///<summary>
        /// The operating flight number under which the operating carrier is performing the transportation.  This can be different than the Marketing Flight Number.
        /// </summary>
        public string OperatingFlightNumber { get; internal set; }

        ///<summary>
        ///The Operating Flight Name is typically the Operating Carrier followed by the Operating Flight Number, for example UA 10.  This is sometimes important to display to ensure that the passenger is aware that he/she is booking a code share.
        ///</summary>
        public string OperatingFlightName { get; internal set; }
        #endregion        

    }
}
