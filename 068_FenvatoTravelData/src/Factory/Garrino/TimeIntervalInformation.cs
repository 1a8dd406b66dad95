namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Details about the available time intervals, for enabling the process of creating a time slice for a
    /// fare or rail transportation.
    /// </summary>
    public sealed class TimeIntervalInformation
    {
        /// <summary>
        /// An indicator that informs about type of time interval.
        /// </summary>
        public IntervalPeriodType PeriodType { get; internal set; }

        /// <summary>
        /// For the specified Period Type, an indicator that informs as to the number of minutes.
        /// </summary>
        public int IntervalNumber { get; internal set; }

        /// <summary>
        /// An indicator that informs if there are any additional, or more complicated, rules that must be
        /// handled manually.  These rules will typically accompany railway tickets, where the rail operator
        /// may impose its own time constraints.
        /// Refer to TariffIntervalGeneralOptions.CompleteTextualInformation for any additional details.
        /// </summary>
        public string ComplicatedRuleIndicator { get; internal set; }
    }
}
