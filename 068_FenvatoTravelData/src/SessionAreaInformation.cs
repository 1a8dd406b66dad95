namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines information about work area of GDS session.
    /// </summary>
    public sealed class SessionAreaInformation
    {
        /// <summary>
        /// Instances are created and filled only inside this assembly. Properties that are never
        /// assigned keep their defaults: null strings, false flags and zero for SignOnCheckDigit.
        /// This applies to the Apollo-only and Sabre-only members when another host fills the area.
        /// </summary>
        internal SessionAreaInformation()
        {
        }

        /// <summary>
        /// Gets a value that indicates the name of the area.
        /// </summary>
        public string Name { get; internal set; }
        
        /// <summary>
        /// Gets a value that indicates whether the area is Active Area.
        /// </summary>
        public bool AreaActive { get; internal set; }

        /// <summary>
        /// Gets a value that indicates whether the area is Suspend Area.
        /// </summary>
        public bool AreaSuspended { get; internal set; }

        /// <summary>
        /// Gets the city of this booking area.
        /// </summary>
        public string CityCode { get; internal set; }

        /// <summary>
        /// Gets the department code of this booking area.
        /// </summary>
        public string DepartmentCode { get; internal set; }

        /// <summary>
        /// Gets the NDC city code.
        /// </summary>
        public string SignOnCity { get; internal set; }

        /// <summary>
        /// Gets the NDC department code.
        /// </summary>
        public string SignOnDepartmentCode { get; internal set; }

        /// <summary>
        /// Gets the NDC prime identifier.
        /// </summary>
        public string SignOnIdentifier { get; internal set; }

        /// <summary>
        /// Gets the NDC check digit.
        /// </summary>
        public int SignOnCheckDigit { get; internal set; }

        /// <summary>
        /// Gets the agent's initials.
        /// </summary>
        public string AgentInitials { get; internal set; }

        /// <summary>
        /// Gets a value that indicates the duty code of the agent.
        /// </summary>
        public string AgentDutyCode { get; internal set; }

        /// <summary>
        /// Gets the agent's PCC.
        /// </summary>
        public string AgentPcc { get; internal set; }

        /// <summary>
        /// Gets a value that indicates the agent's domestic mode (Office ID in Apollo).
        /// </summary>
        /// <remarks>Only returned for Apollo.</remarks>
        public string AgentDomesticMode { get; internal set; }

        /// <summary>
        /// Gets a value that indicates the agent's international mode (Office ID in Apollo).
        /// </summary>
        /// <remarks>Only returned for Apollo.</remarks>
        public string AgentInternationalMode { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the current PNR has data.
        /// </summary>
        public bool CurrentPnrHaveData { get; internal set; }

        /// <summary>
        /// Gets the first PNR passenger's name.
        /// </summary>
        public string PnrFirstPassengerName { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether a group PNR an exist this area.
        /// </summary>
        public bool GroupPnrExists { get; internal set; }

        /// <summary>
        /// Gets the name of the active area group PNR.
        /// </summary>
        public string GroupPnrName { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this area is currently emulating another.
        /// </summary>
        /// <remarks>Only returned for Sabre.</remarks>
        public bool IsEmulating { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this area is currently in Japan multi access mode.
        /// </summary>
        /// <remarks>Only returned for Sabre.</remarks>
        public bool IsInMuliAccessJapanMode { get; internal set; }

        /// <summary>
        /// Gets a the value indicating whether is a carrier which is eligible for 80 column mode.
        /// </summary>
        /// <remarks>Only returned for Sabre.</remarks>
        public bool IsCarrierEligibleForEightyColumnMode { get; internal set; }

        /// <summary>
        /// Gets the value indicating the multi access Japan mode's carrier code, if in use.
        /// </summary>
        /// <remarks>Only returned for Sabre.</remarks>
        public string MultiAccessJapanModeCarrierCode { get; internal set; }
    }
}
