namespace Fenvato.TravelData
{
    /// <summary>
    /// Built and filled only inside this assembly. Other code sees read-only values.
    /// </summary>
    public sealed class HomeCityInformation
    {
        internal HomeCityInformation()
        {
        }

        public IataLocation AvailabilityAssumedCity { get; internal set; }
        public IataLocation FareOriginAssumedCity { get; internal set; }
        public IataLocation LocalCity { get; internal set; }
        public string PrivateFaresPcc { get; internal set; }
        public string PrivateFaresPcc2 { get; internal set; }
        public string PrivateFaresPcc3 { get; internal set; }
        /// <summary>
        /// Nullable, so null means the setting was not given, which is different from false.
        /// </summary>
        public bool? IsTwelveHoursTimeSetting { get; internal set; }
    }
}
