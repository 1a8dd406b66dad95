/*
 * Holds one flight's values as plain settable fields. IsValid checks each field against the length
 * constants, and Clear resets the fields IsValid checks. DateChange reports the whole-day
 * difference between arrival and departure: it rebuilds both from month, day and HHmm time in the
 * current year, moves any already-past date into next year, and rejects results beyond DaysAhead
 * days from now.
 */
namespace Fenvato.GDTools
{
    #region NameSpaces
    using System;

    using Fenvato.LocalData;
    #endregion

    public class Flight
    {
        #region Instance Variables
        public static readonly int AirLineCodeLength = 2;
        /// <summary>
        /// This is a minimum: IsValid accepts flight numbers of one or more characters, while the
        /// other lengths must match exactly.
        /// </summary>
        public static readonly int FlightNumberLength = 1;
        public static readonly int ClassCodeLength = 1;
        public static readonly int AirportCodeLength = 3;
        public static readonly int TimeLength = 4;
        private string airlineCode = string.Empty;
        private string flightNumber = string.Empty;
        private string classCode = string.Empty;
        private DateTime departureDate = DateTime.MinValue;
        private DateTime arrivalDate = DateTime.MinValue;
        private string originCode = string.Empty;
        private string destinationCode = string.Empty;
        private int numberOfPassengers = 0;
        private string departTime = string.Empty;
        private string arriveTime = string.Empty;
        private string status = string.Empty;
        /// <summary>
        /// The window, in days from now, within which DateChange accepts dates. It is write-only
        /// and Clear does not reset it.
        /// </summary>
        private int daysAhead = 0;
        #endregion

        #region Constructors
        public Flight()
        {
        }
        #endregion

        #region Accessors
        public int DaysAhead
        {
            set { this.daysAhead = value; }
        }
        #endregion

        #region Accessors
        public string AirlineCode
        {
            get { return this.airlineCode; }
            set { this.airlineCode = value; }
        }
        #endregion
        #region Accessors
        public string FlightNumber
        {
            get { return this.flightNumber; }
            set { this.flightNumber = value; }
        }
        #endregion
        #region Accessors
        public string ClassCode
        {
            get { return this.classCode; }
            set { this.classCode = value; }
        }
        #endregion
        #region Accessors
        public DateTime DepartureDate
        {
            get { return this.departureDate; }
            set { this.departureDate = value; }
        }
        #endregion
        #region Accessors
        public DateTime ArrivalDate
        {
            get { return this.arrivalDate; }
            set { this.arrivalDate = value; }
        }
        #endregion
        #region Accessors
        public string OriginCode
        {
            get { return this.originCode; }
            set { this.originCode = value; }
        }
        #endregion
        #region Accessors
        public string DestinationCode
        {
            get { return this.destinationCode; }
            set { this.destinationCode = value; }
        }
        #endregion
        #region Accessors
        public int NumberOfPassengers
        {
            get { return this.numberOfPassengers; }
            set { this.numberOfPassengers = value; }
        }
        #endregion
        #region Accessors
        public string DepartTime
        {
            get { return this.departTime; }
            set { this.departTime = value; }
        }
        #endregion
        #region Accessors
        public string ArriveTime
        {
            get { return this.arriveTime; }
            set { this.arriveTime = value; }
        }
        #endregion
        #region Accessors
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
        #endregion
        #region Accessors
        /// <summary>
        /// Returns -2 when the dates cannot be compared; see GetDateChangeDays.
        /// </summary>
        public int DateChange
        {
            get { return this.GetDateChangeDays(); }
        }
        #endregion

        #region Methods
        private int GetDateChangeDays()
        {
            // -2 is returned when a date or time is unset, a time is not four characters, or a
            // rebuilt date lies beyond DaysAhead.
            int dateChangeDays = -2;
            if (this.arrivalDate > DateTime.MinValue && this.departureDate > DateTime.MinValue &&
                this.arriveTime.Length == TimeLength && this.departTime.Length == TimeLength)
            {
                // Only month and day of the stored dates are kept; hour and minute come from the
                // HHmm strings. Int32.Parse throws on non-digit times, and a 29 February date
                // throws in a non-leap current year.
                DateTime currentArrivalDate = new DateTime(DateTime.Now.Year, this.arrivalDate.Month,
                    this.arrivalDate.Day, Int32.Parse(this.arriveTime.Substring(0, 2)),
                    Int32.Parse(this.arriveTime.Substring(2, 2)), 0);
                DateTime currentDepartureDate = new DateTime(DateTime.Now.Year, this.departureDate.Month,
                    this.departureDate.Day, Int32.Parse(this.departTime.Substring(0, 2)),
                    Int32.Parse(this.departTime.Substring(2, 2)), 0);

                // Moves dates already past this year forward, so trips across New Year compare
                // correctly. With today 20 December, departure 31 Dec 2300 and arrival 2 Jan 0100,
                // only the arrival moves forward. That gives a 26-hour span and DateChange 1, if
                // DaysAhead is at least 14.
                if (this.GoUpAYear(currentArrivalDate))
                {
                    currentArrivalDate = currentArrivalDate.AddYears(1);
                }

                if (this.GoUpAYear(currentDepartureDate))
                {
                    currentDepartureDate = currentDepartureDate.AddYears(1);
                }

                if (this.IsInRange(currentArrivalDate) && this.IsInRange(currentDepartureDate))
                {
                    // TimeSpan.Days truncates toward zero, so a 23-hour span gives 0 and an
                    // arrival before departure gives zero or a negative count.
                    TimeSpan dateChange = currentArrivalDate.Subtract(currentDepartureDate);
                    dateChangeDays = dateChange.Days;
                }
            }

            return dateChangeDays;
        }

        private bool IsInRange(DateTime dateToTest)
        {
            bool isInRange = false;

            // Determine if date is up to DaysAhead into the future.  Not checking past dates since flight shouldn't be in the past.
            DateTime maximumFutureDate = DateTime.Now.AddDays(this.daysAhead);
            // Past dates always pass. With DaysAhead left at 0, a date later than the current
            // moment fails, so DaysAhead must be set for future flights.
            int comparison = dateToTest.CompareTo(maximumFutureDate);
            if (comparison <= 0)
                isInRange = true;

            return isInRange;
        }

        private bool GoUpAYear(DateTime dateToTest)
        {
            bool goUpAYear = false;

            // Compares month and day only, so a date earlier today is not moved into next year.
            if (dateToTest.Month < DateTime.Now.Month)
            {
                goUpAYear = true;
            }
            else if(dateToTest.Month == DateTime.Now.Month)
            {
                if (dateToTest.Day < DateTime.Now.Day)
                    goUpAYear = true;
            }

            return goUpAYear;
        }

        public bool IsValid()
        {
            bool isValid = false;

            // Example: "XY", "100", "Y", 1 passenger, "JFK" to "LAX", "0900" and "1730", status
            // "HK", with both dates set, is valid; an empty status or a 3-letter airline code is
            // not.
            if (this.airlineCode.Length == Flight.AirLineCodeLength && this.flightNumber.Length >= Flight.FlightNumberLength &&
                this.classCode.Length == Flight.ClassCodeLength && this.departureDate > DateTime.MinValue &&
                this.arrivalDate > DateTime.MinValue && this.originCode.Length == Flight.AirportCodeLength &&
                this.destinationCode.Length == Flight.AirportCodeLength && this.numberOfPassengers > 0 &&
                this.departTime.Length == Flight.TimeLength && this.arriveTime.Length == Flight.TimeLength &&
                this.status.Length > 0)
                isValid = true;

            return isValid;
        }

        /// <summary>
        /// Resets every field IsValid checks, leaving daysAhead unchanged.
        /// </summary>
        public void Clear()
        {
            this.airlineCode = string.Empty;
            this.flightNumber = string.Empty;
            this.classCode = string.Empty;
            this.departureDate = DateTime.MinValue;
            this.arrivalDate = DateTime.MinValue;
            this.originCode = string.Empty;
            this.destinationCode = string.Empty;
            this.numberOfPassengers = 0;
            this.departTime = string.Empty;
            this.arriveTime = string.Empty;
            this.status = string.Empty;
        }
        #endregion
    }
}
