/*
 * Holds the fields of a flight sell form, checks them in Validate and, through BuildHostRequest,
 * turns them into one host entry that sells seats with NN or, when IsPassive, records the flight
 * under the chosen passive status. The fields live in the base class's property store through Get
 * and Set. LoadFlightDirectPassiveSell sizes the seat count from the booking file, and Validate
 * gathers every message at once rather than stopping at the first. Every field passes through
 * Upper before it is checked or written.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels
{
    /// <summary>
    /// The flight sell dialog: sells seats on a flight (NN status) or records a flight booked
    /// outside the host (a passive status such as BK), as a 0 entry: 0UA123Y15MARDENORDNN2.
    /// </summary>
    public class FlightDirectPassiveSellViewModel : SellViewModelBase
    {
        public FlightDirectPassiveSellViewModel()
        {
            // Defaults: departure tomorrow, one seat, passive status BK.
            this.DepartureDate = DateTime.Today.AddDays(1);
            this.NumberOfSeats = 1;
            this.PassiveStatusCodes = new ObservableCollection<string> { "BK", "AK", "GK" };
            this.PassiveStatus = "BK";
        }

        /// <summary>Two-character airline code.</summary>
        public string Carrier { get { return this.Get<string>("Carrier"); } set { this.Set("Carrier", value); } }

        public string FlightNumber { get { return this.Get<string>("FlightNumber"); } set { this.Set("FlightNumber", value); } }

        /// <summary>One-letter booking class.</summary>
        public string BookingClass { get { return this.Get<string>("BookingClass"); } set { this.Set("BookingClass", value); } }

        public DateTime DepartureDate { get { return this.Get<DateTime>("DepartureDate"); } set { this.Set("DepartureDate", value); } }

        public string Origin { get { return this.Get<string>("Origin"); } set { this.Set("Origin", value); } }

        public string Destination { get { return this.Get<string>("Destination"); } set { this.Set("Destination", value); } }

        public int NumberOfSeats { get { return this.Get<int>("NumberOfSeats"); } set { this.Set("NumberOfSeats", value); } }

        /// <summary>True to record the flight as booked outside the host.</summary>
        public bool IsPassive { get { return this.Get<bool>("IsPassive"); } set { this.Set("IsPassive", value); } }

        public ObservableCollection<string> PassiveStatusCodes { get; private set; }

        public string PassiveStatus { get { return this.Get<string>("PassiveStatus"); } set { this.Set("PassiveStatus", value); } }

        /// <summary>Departure and arrival times of a passive flight (HHMM each); optional.</summary>
        public string DepartureTime { get { return this.Get<string>("DepartureTime"); } set { this.Set("DepartureTime", value); } }

        public string ArrivalTime { get { return this.Get<string>("ArrivalTime"); } set { this.Set("ArrivalTime", value); } }

        /// <summary>Opens the form for the booking file: as many seats as it has passengers (one when none).</summary>
        public void LoadFlightDirectPassiveSell(BookingFile bookingFile, Gds gds)
        {
            int passengers = bookingFile == null || bookingFile.Passengers == null ? 0 : bookingFile.Passengers.Count;
            // Clamped to 1 to 9: no booking file or no passengers gives 1, 4 passengers give 4, 12
            // give 9.
            this.NumberOfSeats = Math.Max(1, Math.Min(9, passengers));
            // Clears any entry left from a previous use of the form.
            this.HostRequest = string.Empty;
        }

        public override IEnumerable<string> Validate()
        {
            var errors = new List<string>();
            if (!Matches(Upper(this.Carrier), "[A-Z0-9]{2}"))
            {
                errors.Add("AIRLINE MUST BE TWO CHARACTERS");
            }

            if (!Matches(Upper(this.FlightNumber), "[0-9]{1,4}"))
            {
                errors.Add("FLIGHT NUMBER MUST BE 1 TO 4 DIGITS");
            }

            if (!Matches(Upper(this.BookingClass), "[A-Z]"))
            {
                errors.Add("BOOKING CLASS MUST BE ONE LETTER");
            }

            // A passive flight may carry a past date, so this check applies only to a sell.
            if (!this.IsPassive && this.DepartureDate.Date < DateTime.Today)
            {
                errors.Add("DEPARTURE DATE CANNOT BE IN THE PAST");
            }

            // The equality check runs only when both codes are well formed, so one bad code gives
            // one message, not two.
            if (!Matches(Upper(this.Origin), "[A-Z]{3}") || !Matches(Upper(this.Destination), "[A-Z]{3}"))
            {
                errors.Add("ORIGIN AND DESTINATION MUST BE THREE-LETTER CODES");
            }
            else if (Upper(this.Origin) == Upper(this.Destination))
            {
                errors.Add("ORIGIN AND DESTINATION MUST DIFFER");
            }

            // The count is written as a single digit in the entry, which this range keeps true.
            if (this.NumberOfSeats < 1 || this.NumberOfSeats > 9)
            {
                errors.Add("NUMBER OF SEATS MUST BE 1 TO 9");
            }

            // Checked after Upper against the codes offered, BK, AK or GK.
            if (this.IsPassive && !this.PassiveStatusCodes.Contains(Upper(this.PassiveStatus)))
            {
                errors.Add("SELECT A PASSIVE STATUS");
            }

            // Times are checked only for a passive flight with at least one time given, and then
            // both must be valid: a departure time with no arrival time fails.
            bool hasTimes = Upper(this.DepartureTime).Length > 0 || Upper(this.ArrivalTime).Length > 0;
            if (this.IsPassive && hasTimes && (!IsTime(this.DepartureTime) || !IsTime(this.ArrivalTime)))
            {
                errors.Add("TIMES MUST BE HHMM");
            }

            return errors;
        }

        /// <summary>0UA123Y15MARDENORDNN2; a passive flight has its status and, when given, /HHMMHHMM times.</summary>
        protected override string BuildHostRequest()
        {
            // Trace for a passive flight with times 0800 and 1130: 0UA123Y15MARDENORDBK2/08001130.
            var entry = new StringBuilder("0");
            entry.Append(Upper(this.Carrier)).Append(Upper(this.FlightNumber)).Append(Upper(this.BookingClass))
                .Append(this.DepartureDate.ToDDMMMFormatString()).Append(Upper(this.Origin)).Append(Upper(this.Destination))
                .Append(this.IsPassive ? Upper(this.PassiveStatus) : "NN").Append(this.NumberOfSeats.ToString(CultureInfo.InvariantCulture));
            // Only the departure time decides whether the time block is written; Validate has
            // already required a valid arrival time alongside it.
            if (this.IsPassive && Upper(this.DepartureTime).Length > 0)
            {
                entry.Append('/').Append(Upper(this.DepartureTime)).Append(Upper(this.ArrivalTime));
            }

            return entry.ToString();
        }

        private static bool IsTime(string value)
        {
            int time;
            // Four digits with hours below 24 and minutes below 60: 2359 passes, 2400 and 1260
            // fail. NumberStyles.None also rejects signs and spaces.
            return Matches(Upper(value), "[0-9]{4}") && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out time) && time / 100 < 24 && time % 100 < 60;
        }
    }
}
