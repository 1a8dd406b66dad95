/*
 * Expresses a search time as one of several fixed combinations of optional values, chosen by
 * static factories that go through a private constructor. Each factory fixes IsArrival and fills
 * only its own arguments, leaving every other value null. The arrival factories never set extra
 * days, and no factory checks that EarliestTime precedes LatestTime.
 */
using System;

namespace Fenvato.TravelData.Domain.Common
{
    public class SearchTime
    {
        #region construction

        /// <summary>
        /// The parameter order puts extraDaysAfter before extraDaysBefore, and the factories pass
        /// them in that same order. Swapping one side would mix up the two counts without any
        /// error.
        /// </summary>
        private SearchTime(DateTime? earliestTime, int? extraDaysAfter, int? extraDaysBefore, bool isArrival, DateTime? latestTime, DateTime? preferredTime, DateTime? specificTime)
        {
            EarliestTime = earliestTime;
            ExtraDaysAfter = extraDaysAfter;
            ExtraDaysBefore = extraDaysBefore;
            IsArrival = isArrival;
            LatestTime = latestTime;
            PreferredTime = preferredTime;
            SpecificTime = specificTime;
        }

        #endregion

        #region static methods

        public static SearchTime CreateArrival(DateTime preferredTime)
        {
            return new SearchTime(null, null, null, true, null, preferredTime, null);
        }

        /// <summary>
        /// preferredTime may be null here, which gives a window bounded only by the earliest and
        /// latest times.
        /// </summary>
        public static SearchTime CreateArrival(DateTime? preferredTime, DateTime earliestTime, DateTime latestTime)
        {
            return new SearchTime(earliestTime, null, null, true, latestTime, preferredTime, null);
        }

        public static SearchTime CreateArrivalForSpecificTime(DateTime specificTime)
        {
            return new SearchTime(null, null, null, true, null, null, specificTime);
        }

        public static SearchTime CreateDeparture(DateTime preferredTime)
        {
            return new SearchTime(null, null, null, false, null, preferredTime, null);
        }

        public static SearchTime CreateDeparture(DateTime? preferredTime, DateTime earliestTime, DateTime latestTime)
        {
            return new SearchTime(earliestTime, null, null, false, latestTime, preferredTime, null);
        }

        public static SearchTime CreateDeparture(DateTime? preferredTime, DateTime earliestTime, DateTime latestTime, int extraDaysAfter, int extraDaysBefore)
        {
            // Example: CreateDeparture(null, e, l, 2, 1) yields EarliestTime e, LatestTime l,
            // ExtraDaysAfter 2, ExtraDaysBefore 1, and null preferred and specific times.
            return new SearchTime(earliestTime, extraDaysAfter, extraDaysBefore, false, latestTime, preferredTime, null);
        }

        /// <summary>
        /// Example: CreateDeparture(t, 2, 1) yields SpecificTime t, ExtraDaysAfter 2,
        /// ExtraDaysBefore 1, IsArrival false, and null earliest, latest and preferred times.
        /// </summary>
        public static SearchTime CreateDeparture(DateTime specificTime, int extraDaysAfter, int extraDaysBefore)
        {
            return new SearchTime(null, extraDaysAfter, extraDaysBefore, false, null, null, specificTime);
        }

        public static SearchTime CreateDepartureForSpecificTime(DateTime specificTime)
        {
            return new SearchTime(null, null, null, false, null, null, specificTime);
        }

        #endregion

        #region public propertes

        public DateTime? EarliestTime { get; private set; }

        public int? ExtraDaysAfter { get; private set; }

        public int? ExtraDaysBefore { get; private set; }

        public bool IsArrival { get; private set; }

        public DateTime? LatestTime { get; private set; }

        public DateTime? PreferredTime { get; private set; }

        public DateTime? SpecificTime { get; private set; }

        #endregion
    }
}
