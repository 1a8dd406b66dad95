namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Denotes the available electronic gateway types supported by the TravelDataFactory library.
    /// </summary>
    public enum EGatewayDeviceType
    {
        /// <summary>
        /// Unknown is 0, so a gateway type left unset is neither Crt nor Dir.
        /// </summary>
        Unknown,

        /// <summary>
        /// Identifies the EGateway as being "Character User Interface" - A TravelDataFactory Elsavan
        /// class object will have an emulated session.  This actually is a permanent session managed by
        /// the EGateway proxy on behalf of the TravelDataFactory.  As such all calls actually originate
        /// through the EGateway proxy.
        /// </summary>
        Crt,

        /// <summary>
        /// Identifies the EGateway as being "DirectIntegration" - A TravelDataFactory Elsavan class object will
        /// have no actual terminal session and all calls are handled as encapsulated UAPI requests.
        /// </summary>
        Dir
    }
}
