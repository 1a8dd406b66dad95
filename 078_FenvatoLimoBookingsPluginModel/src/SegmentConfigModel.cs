/*
 * Holds the editable data for one flight segment and up to three limousine bookings tied to it, as
 * a WPF-bindable model that raises PropertyChanged through OnPropertyChanged. For each limo, the
 * departure leg is made of Name, Phone, DepAddress and DepInfo, and the arrival leg of Name,
 * Phone, ArrAddress and ArrInfo. The lengths of each leg's four strings share a budget of 70
 * characters. Whenever one of those text setters runs, it rebuilds the remaining-count text of
 * each leg the field feeds and flips that leg's pair of Visibility flags, then announces its own
 * change. The three limos never read each other's fields.
 */
namespace Fenvato.LimoBookings.Plugin.Model
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// Notifications come only from the limo text, counter and Visibility properties. The flight
    /// fields and the limo DateTime properties are plain auto-properties, so a view bound to them
    /// is not told when their values change after binding.
    /// </summary>
    public class SegmentConfigModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribers receive the exact property name string passed to OnPropertyChanged. WPF
        /// bindings match on that string, so renaming a property without updating its literal
        /// silently stops the view from refreshing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Central raise point used by every notifying setter in this class. It fires on every
        /// assignment, even when the new value equals the old one, because no setter compares
        /// values before calling it.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // Copies the delegate to a local so that a subscriber detaching on another thread
            // between the null check and the call cannot turn the invocation into a null
            // dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers attached, nothing happens. Setters can therefore run before any
            // view binds without failing.
            if (handler != null)
            {
                // The sender is always this model instance, so one handler can serve several
                // SegmentConfigModel objects and tell them apart by sender.
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Initializes nothing. The strings start as null and the DateTime properties as
        /// DateTime.MinValue. Every Visibility backing field starts at the enum's zero value, which
        /// is Visible, so both flags of each pair show until a text setter for that limo first
        /// runs.
        /// </summary>
        public SegmentConfigModel()
        {
        }

        /// <summary>
        /// The flight-segment strings from here to ArrTime are stored as given, with no parsing,
        /// validation or notification. Dates and times stay strings, and none of them takes part in
        /// the 70-character budget.
        /// </summary>
        public string SegmentHeader { get; set; }

        public string Airline { get; set; }

        public string FlightNo { get; set; }

        public string Org { get; set; }

        public string Dest { get; set; }

        public string DepDate { get; set; }

        public string DepTime { get; set; }

        public string ArrDate { get; set; }

        public string ArrTime { get; set; }

        /// <summary>
        /// These times default to DateTime.MinValue until assigned and raise no notification. They
        /// play no part in the counter or visibility logic.
        /// </summary>
        public DateTime Limo1DepTime { get; set; }

        public DateTime Limo1ArrTime { get; set; }

        /// <summary>
        /// Display text such as "(3 characters left)". It is normally written only by the limo 1
        /// Name, Phone, DepAddress and DepInfo setters. A direct assignment is accepted as is and
        /// lasts until the next of those setters overwrites it.
        /// </summary>
        public string Limo1DepCharaters
        {
            get { return limo1DepCharaters; }
            set
            {
                limo1DepCharaters = value;
                // Raised so a bound label refreshes whenever a text setter rebuilds the departure
                // count.
                OnPropertyChanged("Limo1DepCharaters");
            }
        }

        /// <summary>
        /// Arrival counterpart of Limo1DepCharaters. It is rebuilt by the limo 1 Name, Phone,
        /// ArrAddress and ArrInfo setters.
        /// </summary>
        public string Limo1ArrCharaters
        {
            get { return limo1ArrCharaters; }
            set
            {
                limo1ArrCharaters = value;
                OnPropertyChanged("Limo1ArrCharaters");
            }
        }

        /// <summary>
        /// Name counts toward both limo 1 legs, so this setter refreshes the departure and arrival
        /// counters and both pairs of flags.
        /// </summary>
        public string Limo1Name
        {
            get { return limo1Name; }
            set
            {
                // Stored before any counting. The new length is taken from value, while the other
                // three lengths are read through their getters, so the sums always combine the new
                // name with the current values of the sibling fields.
                limo1Name = value;
                // Remaining count equals 70 minus the sum of the four lengths, with null counted
                // as 0. For example, name 10, phone 12, departure address 40 and departure info 5
                // sum to 67, giving "(3 characters left)". The result is not clamped, so a sum of
                // 75 yields "(-5 characters left)".
                Limo1DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1DepAddress == null ? 0 : Limo1DepAddress.Length) + Convert.ToInt32(Limo1DepInfo == null ? 0 : Limo1DepInfo.Length))) + " characters left)";
                // Same formula for the arrival leg, using ArrAddress and ArrInfo in place of the
                // departure fields. With name 10, phone 12, arrival address 50 and arrival info
                // 10, the sum is 82 and the text reads "(-12 characters left)".
                Limo1ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1ArrAddress == null ? 0 : Limo1ArrAddress.Length) + Convert.ToInt32(Limo1ArrInfo == null ? 0 : Limo1ArrInfo.Length))) + " characters left)";

                // Recomputes the departure sum rather than reusing the counter string. The test is
                // strictly greater than 70, so a total of exactly 70 still counts as within budget
                // and shows "(0 characters left)".
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1DepAddress == null ? 0 : Limo1DepAddress.Length) + Convert.ToInt32(Limo1DepInfo == null ? 0 : Limo1DepInfo.Length) > 70)
                {
                    // Over-budget state: VisLimo1DepChar collapses and VisLimo1DepCharaters shows.
                    // After any limo 1 departure setter runs, exactly one flag of this pair is
                    // Visible.
                    VisLimo1DepChar = Visibility.Collapsed;
                    VisLimo1DepCharaters = Visibility.Visible;
                }
                else
                {
                    // Within-budget state, the mirror image of the branch above. With the
                    // 67-character example, this branch runs.
                    VisLimo1DepChar = Visibility.Visible;
                    VisLimo1DepCharaters = Visibility.Collapsed;
                }

                // The arrival check is independent of the departure check, so one leg can be over
                // budget while the other is not. With the 82-character arrival example, this
                // condition is true.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1ArrAddress == null ? 0 : Limo1ArrAddress.Length) + Convert.ToInt32(Limo1ArrInfo == null ? 0 : Limo1ArrInfo.Length) > 70)
                {
                    VisLimo1ArrChar = Visibility.Collapsed;
                    VisLimo1ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1ArrChar = Visibility.Visible;
                    VisLimo1ArrCharaters = Visibility.Collapsed;
                }
                // Raised last, after the counter and flag notifications. A listener reacting to
                // Limo1Name therefore already sees the counters and flags consistent with the new
                // name.
                OnPropertyChanged("Limo1Name");
            }
        }

        /// <summary>
        /// Phone is also shared by both limo 1 legs and follows the same steps as Limo1Name, with
        /// the roles of Name and Phone swapped in each sum.
        /// </summary>
        public string Limo1Phone
        {
            get { return limo1Phone; }
            set
            {
                limo1Phone = value;
                // Name is now read through its getter while Phone comes from value. The resulting
                // total is the same as if Limo1Name had been set with the same data.
                Limo1DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1DepAddress == null ? 0 : Limo1DepAddress.Length) + Convert.ToInt32(Limo1DepInfo == null ? 0 : Limo1DepInfo.Length))) + " characters left)";
                Limo1ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1ArrAddress == null ? 0 : Limo1ArrAddress.Length) + Convert.ToInt32(Limo1ArrInfo == null ? 0 : Limo1ArrInfo.Length))) + " characters left)";

                // Departure budget test. It has the same strictly-greater-than-70 rule as the Name
                // setter.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1DepAddress == null ? 0 : Limo1DepAddress.Length) + Convert.ToInt32(Limo1DepInfo == null ? 0 : Limo1DepInfo.Length) > 70)
                {
                    VisLimo1DepChar = Visibility.Collapsed;
                    VisLimo1DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1DepChar = Visibility.Visible;
                    VisLimo1DepCharaters = Visibility.Collapsed;
                }

                // Arrival budget test, evaluated whatever the departure result was.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1ArrAddress == null ? 0 : Limo1ArrAddress.Length) + Convert.ToInt32(Limo1ArrInfo == null ? 0 : Limo1ArrInfo.Length) > 70)
                {
                    VisLimo1ArrChar = Visibility.Collapsed;
                    VisLimo1ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1ArrChar = Visibility.Visible;
                    VisLimo1ArrCharaters = Visibility.Collapsed;
                }
                // Notified after the derived values, as in every text setter.
                OnPropertyChanged("Limo1Phone");
            }
        }

        /// <summary>
        /// DepAddress feeds only the departure leg, so only Limo1DepCharaters and the departure
        /// flag pair are touched. The arrival counter and flags keep their last values.
        /// </summary>
        public string Limo1DepAddress
        {
            get { return limo1DepAddress; }
            set
            {
                limo1DepAddress = value;
                // For example, with name 10, phone 12 and departure info 5 already set, a
                // 50-character address makes 77 and the text "(-7 characters left)".
                Limo1DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1DepInfo == null ? 0 : Limo1DepInfo.Length))) + " characters left)";

                // With the 77-character example, this test is true and the over-budget branch
                // runs.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1DepInfo == null ? 0 : Limo1DepInfo.Length) > 70)
                {
                    VisLimo1DepChar = Visibility.Collapsed;
                    VisLimo1DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1DepChar = Visibility.Visible;
                    VisLimo1DepCharaters = Visibility.Collapsed;
                }
                // Raised after the departure counter and flags have been updated.
                OnPropertyChanged("Limo1DepAddress");
            }
        }

        /// <summary>
        /// DepInfo is the fourth departure-only field. Like DepAddress, it leaves the arrival state
        /// alone.
        /// </summary>
        public string Limo1DepInfo
        {
            get { return limo1DepInfo; }
            set
            {
                limo1DepInfo = value;
                // Remaining count with the new info length plus the stored name, phone and
                // departure address. An empty string and null both contribute 0.
                Limo1DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1DepAddress == null ? 0 : Limo1DepAddress.Length))) + " characters left)";

                // Same strict over-70 threshold as the other departure setters, so a given set of
                // four values gives the same flags whichever of them was assigned last.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1DepAddress == null ? 0 : Limo1DepAddress.Length) > 70)
                {
                    VisLimo1DepChar = Visibility.Collapsed;
                    VisLimo1DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1DepChar = Visibility.Visible;
                    VisLimo1DepCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo1DepInfo");
            }
        }

        /// <summary>
        /// ArrAddress feeds only the arrival leg. The departure counter and flags are untouched.
        /// </summary>
        public string Limo1ArrAddress
        {
            get { return limo1ArrAddress; }
            set
            {
                limo1ArrAddress = value;
                // Arrival remaining count with the new address length plus name, phone and arrival
                // info.
                Limo1ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1ArrInfo == null ? 0 : Limo1ArrInfo.Length))) + " characters left)";

                // Arrival over-budget test. A total of exactly 70 takes the else branch.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1ArrInfo == null ? 0 : Limo1ArrInfo.Length) > 70)
                {
                    VisLimo1ArrChar = Visibility.Collapsed;
                    VisLimo1ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1ArrChar = Visibility.Visible;
                    VisLimo1ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo1ArrAddress");
            }
        }

        /// <summary>
        /// ArrInfo completes the arrival set of fields and follows the same steps as ArrAddress.
        /// </summary>
        public string Limo1ArrInfo
        {
            get { return limo1ArrInfo; }
            set
            {
                limo1ArrInfo = value;
                // For example, with name 8, phone 10 and arrival address 30, an info of 22
                // characters sums to 70 and gives "(0 characters left)".
                Limo1ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1ArrAddress == null ? 0 : Limo1ArrAddress.Length))) + " characters left)";

                // With the 70-character example, the test is false, so VisLimo1ArrChar stays
                // Visible.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo1Name == null ? 0 : Limo1Name.Length) + Convert.ToInt32(Limo1Phone == null ? 0 : Limo1Phone.Length) + Convert.ToInt32(Limo1ArrAddress == null ? 0 : Limo1ArrAddress.Length) > 70)
                {
                    VisLimo1ArrChar = Visibility.Collapsed;
                    VisLimo1ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo1ArrChar = Visibility.Visible;
                    VisLimo1ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo1ArrInfo");
            }
        }

        /// <summary>
        /// Limo 2 times, unnotified and defaulting to DateTime.MinValue like those of limo 1.
        /// </summary>
        public DateTime Limo2DepTime { get; set; }

        public DateTime Limo2ArrTime { get; set; }

        /// <summary>
        /// Limo 2 departure counter text, maintained only by the limo 2 text setters.
        /// </summary>
        public string Limo2DepCharaters
        {
            get { return limo2DepCharaters; }
            set
            {
                limo2DepCharaters = value;
                OnPropertyChanged("Limo2DepCharaters");
            }
        }

        /// <summary>
        /// Limo 2 arrival counter text, maintained only by the limo 2 Name, Phone, ArrAddress and
        /// ArrInfo setters.
        /// </summary>
        public string Limo2ArrCharaters
        {
            get { return limo2ArrCharaters; }
            set
            {
                limo2ArrCharaters = value;
                OnPropertyChanged("Limo2ArrCharaters");
            }
        }

        /// <summary>
        /// Limo 2 repeats the limo 1 scheme field for field, reading only limo2 fields, so editing
        /// limo 2 never changes a limo 1 or limo 3 counter.
        /// </summary>
        public string Limo2Name
        {
            get { return limo2Name; }
            set
            {
                limo2Name = value; ;
                // Departure remaining count for limo 2. A null name counts as 0 length, so
                // clearing the name raises the count by the old name's length.
                Limo2DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2DepAddress == null ? 0 : Limo2DepAddress.Length) + Convert.ToInt32(Limo2DepInfo == null ? 0 : Limo2DepInfo.Length))) + " characters left)";
                // Arrival remaining count for limo 2, sharing the name and phone lengths with the
                // departure leg.
                Limo2ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2ArrAddress == null ? 0 : Limo2ArrAddress.Length) + Convert.ToInt32(Limo2ArrInfo == null ? 0 : Limo2ArrInfo.Length))) + " characters left)";

                // Strictly greater than 70 switches the limo 2 departure flags to the over-budget
                // state.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2DepAddress == null ? 0 : Limo2DepAddress.Length) + Convert.ToInt32(Limo2DepInfo == null ? 0 : Limo2DepInfo.Length) > 70)
                {
                    VisLimo2DepChar = Visibility.Collapsed;
                    VisLimo2DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2DepChar = Visibility.Visible;
                    VisLimo2DepCharaters = Visibility.Collapsed;
                }

                // Independent arrival test for limo 2.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2ArrAddress == null ? 0 : Limo2ArrAddress.Length) + Convert.ToInt32(Limo2ArrInfo == null ? 0 : Limo2ArrInfo.Length) > 70)
                {
                    VisLimo2ArrChar = Visibility.Collapsed;
                    VisLimo2ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2ArrChar = Visibility.Visible;
                    VisLimo2ArrCharaters = Visibility.Collapsed;
                }
                // Raised after all four limo 2 flags and both counters have been set.
                OnPropertyChanged("Limo2Name");
            }
        }

        /// <summary>
        /// Limo 2 phone counts toward both legs, so this setter refreshes both counters and both
        /// flag pairs.
        /// </summary>
        public string Limo2Phone
        {
            get { return limo2Phone; }
            set
            {
                limo2Phone = value;
                // Departure sum with the phone from value and the name read through its getter.
                Limo2DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2DepAddress == null ? 0 : Limo2DepAddress.Length) + Convert.ToInt32(Limo2DepInfo == null ? 0 : Limo2DepInfo.Length))) + " characters left)";
                Limo2ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2ArrAddress == null ? 0 : Limo2ArrAddress.Length) + Convert.ToInt32(Limo2ArrInfo == null ? 0 : Limo2ArrInfo.Length))) + " characters left)";

                // Departure budget check, which flips the limo 2 departure pair.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2DepAddress == null ? 0 : Limo2DepAddress.Length) + Convert.ToInt32(Limo2DepInfo == null ? 0 : Limo2DepInfo.Length) > 70)
                {
                    VisLimo2DepChar = Visibility.Collapsed;
                    VisLimo2DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2DepChar = Visibility.Visible;
                    VisLimo2DepCharaters = Visibility.Collapsed;
                }

                // Arrival budget check, which flips the limo 2 arrival pair.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2ArrAddress == null ? 0 : Limo2ArrAddress.Length) + Convert.ToInt32(Limo2ArrInfo == null ? 0 : Limo2ArrInfo.Length) > 70)
                {
                    VisLimo2ArrChar = Visibility.Collapsed;
                    VisLimo2ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2ArrChar = Visibility.Visible;
                    VisLimo2ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo2Phone");
            }
        }

        /// <summary>
        /// Limo 2 departure address affects only the departure counter and flags.
        /// </summary>
        public string Limo2DepAddress
        {
            get { return limo2DepAddress; }
            set
            {
                limo2DepAddress = value;
                // Remaining departure count after the new address is applied.
                Limo2DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2DepInfo == null ? 0 : Limo2DepInfo.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2DepInfo == null ? 0 : Limo2DepInfo.Length) > 70)
                {
                    VisLimo2DepChar = Visibility.Collapsed;
                    VisLimo2DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2DepChar = Visibility.Visible;
                    VisLimo2DepCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo2DepAddress");
            }
        }

        /// <summary>
        /// Limo 2 departure info affects only the departure counter and flags.
        /// </summary>
        public string Limo2DepInfo
        {
            get { return limo2DepInfo; }
            set
            {
                limo2DepInfo = value;
                // Remaining departure count after the new info is applied.
                Limo2DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2DepAddress == null ? 0 : Limo2DepAddress.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2DepAddress == null ? 0 : Limo2DepAddress.Length) > 70)
                {
                    VisLimo2DepChar = Visibility.Collapsed;
                    VisLimo2DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2DepChar = Visibility.Visible;
                    VisLimo2DepCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo2DepInfo");
            }
        }

        /// <summary>
        /// Limo 2 arrival address affects only the arrival counter and flags.
        /// </summary>
        public string Limo2ArrAddress
        {
            get { return limo2ArrAddress; }
            set
            {
                limo2ArrAddress = value;
                // Remaining arrival count after the new address is applied.
                Limo2ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2ArrInfo == null ? 0 : Limo2ArrInfo.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2ArrInfo == null ? 0 : Limo2ArrInfo.Length) > 70)
                {
                    VisLimo2ArrChar = Visibility.Collapsed;
                    VisLimo2ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2ArrChar = Visibility.Visible;
                    VisLimo2ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo2ArrAddress");
            }
        }

        /// <summary>
        /// Limo 2 arrival info affects only the arrival counter and flags.
        /// </summary>
        public string Limo2ArrInfo
        {
            get { return limo2ArrInfo; }
            set
            {
                limo2ArrInfo = value;
                // Remaining arrival count after the new info is applied.
                Limo2ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2ArrAddress == null ? 0 : Limo2ArrAddress.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo2Name == null ? 0 : Limo2Name.Length) + Convert.ToInt32(Limo2Phone == null ? 0 : Limo2Phone.Length) + Convert.ToInt32(Limo2ArrAddress == null ? 0 : Limo2ArrAddress.Length) > 70)
                {
                    VisLimo2ArrChar = Visibility.Collapsed;
                    VisLimo2ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo2ArrChar = Visibility.Visible;
                    VisLimo2ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo2ArrInfo");
            }
        }

        /// <summary>
        /// Limo 3 times, with the same default and lack of notification as the other limos.
        /// </summary>
        public DateTime Limo3DepTime { get; set; }

        public DateTime Limo3ArrTime { get; set; }

        /// <summary>
        /// Limo 3 departure counter text. It stays null until a limo 3 text setter runs.
        /// </summary>
        public string Limo3DepCharaters
        {
            get { return limo3DepCharaters; }
            set
            {
                limo3DepCharaters = value;
                OnPropertyChanged("Limo3DepCharaters");
            }
        }

        /// <summary>
        /// Limo 3 arrival counter text. It stays null until a limo 3 Name, Phone, ArrAddress or
        /// ArrInfo setter runs.
        /// </summary>
        public string Limo3ArrCharaters
        {
            get { return limo3ArrCharaters; }
            set
            {
                limo3ArrCharaters = value;
                OnPropertyChanged("Limo3ArrCharaters");
            }
        }

        /// <summary>
        /// Limo 3 repeats the same budget logic over limo3 fields only.
        /// </summary>
        public string Limo3Name
        {
            get { return limo3Name; }
            set
            {
                limo3Name = value; ;
                // Limo 3 departure remaining count.
                Limo3DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3DepAddress == null ? 0 : Limo3DepAddress.Length) + Convert.ToInt32(Limo3DepInfo == null ? 0 : Limo3DepInfo.Length))) + " characters left)";
                // Limo 3 arrival remaining count.
                Limo3ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3ArrAddress == null ? 0 : Limo3ArrAddress.Length) + Convert.ToInt32(Limo3ArrInfo == null ? 0 : Limo3ArrInfo.Length))) + " characters left)";

                // Limo 3 departure over-70 check.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3DepAddress == null ? 0 : Limo3DepAddress.Length) + Convert.ToInt32(Limo3DepInfo == null ? 0 : Limo3DepInfo.Length) > 70)
                {
                    VisLimo3DepChar = Visibility.Collapsed;
                    VisLimo3DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3DepChar = Visibility.Visible;
                    VisLimo3DepCharaters = Visibility.Collapsed;
                }

                // Limo 3 arrival over-70 check.
                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3ArrAddress == null ? 0 : Limo3ArrAddress.Length) + Convert.ToInt32(Limo3ArrInfo == null ? 0 : Limo3ArrInfo.Length) > 70)
                {
                    VisLimo3ArrChar = Visibility.Collapsed;
                    VisLimo3ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3ArrChar = Visibility.Visible;
                    VisLimo3ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo3Name");
            }
        }

        /// <summary>
        /// Limo 3 phone feeds both limo 3 legs.
        /// </summary>
        public string Limo3Phone
        {
            get { return limo3Phone; }
            set
            {
                limo3Phone = value;
                // Limo 3 departure sum with the new phone length.
                Limo3DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3DepAddress == null ? 0 : Limo3DepAddress.Length) + Convert.ToInt32(Limo3DepInfo == null ? 0 : Limo3DepInfo.Length))) + " characters left)";
                // Limo 3 arrival sum with the new phone length.
                Limo3ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3ArrAddress == null ? 0 : Limo3ArrAddress.Length) + Convert.ToInt32(Limo3ArrInfo == null ? 0 : Limo3ArrInfo.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3DepAddress == null ? 0 : Limo3DepAddress.Length) + Convert.ToInt32(Limo3DepInfo == null ? 0 : Limo3DepInfo.Length) > 70)
                {
                    VisLimo3DepChar = Visibility.Collapsed;
                    VisLimo3DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3DepChar = Visibility.Visible;
                    VisLimo3DepCharaters = Visibility.Collapsed;
                }

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3ArrAddress == null ? 0 : Limo3ArrAddress.Length) + Convert.ToInt32(Limo3ArrInfo == null ? 0 : Limo3ArrInfo.Length) > 70)
                {
                    VisLimo3ArrChar = Visibility.Collapsed;
                    VisLimo3ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3ArrChar = Visibility.Visible;
                    VisLimo3ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo3Phone");
            }
        }

        /// <summary>
        /// Limo 3 departure address updates the departure leg only.
        /// </summary>
        public string Limo3DepAddress
        {
            get { return limo3DepAddress; }
            set
            {
                limo3DepAddress = value;
                // For example, with name 10, phone 12 and departure info 0, a 48-character address
                // totals 70 and gives "(0 characters left)" without entering the over-budget
                // branch.
                Limo3DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3DepInfo == null ? 0 : Limo3DepInfo.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3DepInfo == null ? 0 : Limo3DepInfo.Length) > 70)
                {
                    VisLimo3DepChar = Visibility.Collapsed;
                    VisLimo3DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3DepChar = Visibility.Visible;
                    VisLimo3DepCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo3DepAddress");
            }
        }

        /// <summary>
        /// Limo 3 departure info updates the departure leg only.
        /// </summary>
        public string Limo3DepInfo
        {
            get { return limo3DepInfo; }
            set
            {
                limo3DepInfo = value;
                Limo3DepCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3DepAddress == null ? 0 : Limo3DepAddress.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3DepAddress == null ? 0 : Limo3DepAddress.Length) > 70)
                {
                    VisLimo3DepChar = Visibility.Collapsed;
                    VisLimo3DepCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3DepChar = Visibility.Visible;
                    VisLimo3DepCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo3DepInfo");
            }
        }

        /// <summary>
        /// Limo 3 arrival address updates the arrival leg only.
        /// </summary>
        public string Limo3ArrAddress
        {
            get { return limo3ArrAddress; }
            set
            {
                limo3ArrAddress = value;
                Limo3ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3ArrInfo == null ? 0 : Limo3ArrInfo.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3ArrInfo == null ? 0 : Limo3ArrInfo.Length) > 70)
                {
                    VisLimo3ArrChar = Visibility.Collapsed;
                    VisLimo3ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3ArrChar = Visibility.Visible;
                    VisLimo3ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo3ArrAddress");
            }
        }

        /// <summary>
        /// Limo 3 arrival info updates the arrival leg only.
        /// </summary>
        public string Limo3ArrInfo
        {
            get { return limo3ArrInfo; }
            set
            {
                limo3ArrInfo = value;
                // Limo 3 arrival remaining count with the new info length.
                Limo3ArrCharaters = "(" + (70 - (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3ArrAddress == null ? 0 : Limo3ArrAddress.Length))) + " characters left)";

                if (Convert.ToInt32(value == null ? 0 : value.Length) + Convert.ToInt32(Limo3Name == null ? 0 : Limo3Name.Length) + Convert.ToInt32(Limo3Phone == null ? 0 : Limo3Phone.Length) + Convert.ToInt32(Limo3ArrAddress == null ? 0 : Limo3ArrAddress.Length) > 70)
                {
                    VisLimo3ArrChar = Visibility.Collapsed;
                    VisLimo3ArrCharaters = Visibility.Visible;
                }
                else
                {
                    VisLimo3ArrChar = Visibility.Visible;
                    VisLimo3ArrCharaters = Visibility.Collapsed;
                }
                OnPropertyChanged("Limo3ArrInfo");
            }
        }

        /// <summary>
        /// Visible only while the limo 1 departure total is above 70, and collapsed otherwise. It
        /// is always set together with VisLimo1DepChar, which holds the opposite value.
        /// </summary>
        public Visibility VisLimo1DepCharaters
        {
            get { return visLimo1DepCharaters; }
            set
            {
                visLimo1DepCharaters = value;
                OnPropertyChanged("VisLimo1DepCharaters");
            }
        }

        /// <summary>
        /// Arrival counterpart: Visible only while the limo 1 arrival total exceeds 70.
        /// </summary>
        public Visibility VisLimo1ArrCharaters
        {
            get { return visLimo1ArrCharaters; }
            set
            {
                visLimo1ArrCharaters = value;
                OnPropertyChanged("VisLimo1ArrCharaters");
            }
        }

        /// <summary>
        /// Visible while the limo 1 departure total is 70 or less. It mirrors VisLimo1DepCharaters
        /// once any departure setter has run.
        /// </summary>
        public Visibility VisLimo1DepChar
        {
            get { return visLimo1DepChar; }
            set
            {
                visLimo1DepChar = value;
                OnPropertyChanged("VisLimo1DepChar");
            }
        }

        /// <summary>
        /// Visible while the limo 1 arrival total is 70 or less. It mirrors VisLimo1ArrCharaters
        /// once any arrival setter has run.
        /// </summary>
        public Visibility VisLimo1ArrChar
        {
            get { return visLimo1ArrChar; }
            set
            {
                visLimo1ArrChar = value;
                OnPropertyChanged("VisLimo1ArrChar");
            }
        }

        /// <summary>
        /// Limo 2 departure over-budget flag, driven by the limo 2 departure text setters.
        /// </summary>
        public Visibility VisLimo2DepCharaters
        {
            get { return visLimo2DepCharaters; }
            set
            {
                visLimo2DepCharaters = value;
                OnPropertyChanged("VisLimo2DepCharaters");
            }
        }

        /// <summary>
        /// Limo 2 arrival over-budget flag, driven by the limo 2 arrival text setters.
        /// </summary>
        public Visibility VisLimo2ArrCharaters
        {
            get { return visLimo2ArrCharaters; }
            set
            {
                visLimo2ArrCharaters = value;
                OnPropertyChanged("VisLimo2ArrCharaters");
            }
        }

        /// <summary>
        /// Limo 2 departure within-budget flag, the opposite of VisLimo2DepCharaters after any limo
        /// 2 departure setter.
        /// </summary>
        public Visibility VisLimo2DepChar
        {
            get { return visLimo2DepChar; }
            set
            {
                visLimo2DepChar = value;
                OnPropertyChanged("VisLimo2DepChar");
            }
        }

        /// <summary>
        /// Limo 2 arrival within-budget flag, the opposite of VisLimo2ArrCharaters after any limo 2
        /// arrival setter.
        /// </summary>
        public Visibility VisLimo2ArrChar
        {
            get { return visLimo2ArrChar; }
            set
            {
                visLimo2ArrChar = value;
                OnPropertyChanged("VisLimo2ArrChar");
            }
        }

        /// <summary>
        /// Limo 3 departure over-budget flag.
        /// </summary>
        public Visibility VisLimo3DepCharaters
        {
            get { return visLimo3DepCharaters; }
            set
            {
                visLimo3DepCharaters = value;
                OnPropertyChanged("VisLimo3DepCharaters");
            }
        }

        /// <summary>
        /// Limo 3 arrival over-budget flag.
        /// </summary>
        public Visibility VisLimo3ArrCharaters
        {
            get { return visLimo3ArrCharaters; }
            set
            {
                visLimo3ArrCharaters = value;
                OnPropertyChanged("VisLimo3ArrCharaters");
            }
        }

        /// <summary>
        /// Limo 3 departure within-budget flag.
        /// </summary>
        public Visibility VisLimo3DepChar
        {
            get { return visLimo3DepChar; }
            set
            {
                visLimo3DepChar = value;
                OnPropertyChanged("VisLimo3DepChar");
            }
        }

        /// <summary>
        /// Limo 3 arrival within-budget flag.
        /// </summary>
        public Visibility VisLimo3ArrChar
        {
            get { return visLimo3ArrChar; }
            set
            {
                visLimo3ArrChar = value;
                OnPropertyChanged("VisLimo3ArrChar");
            }
        }

        /// <summary>
        /// Backing stores for the limo 1 text properties. A null value here counts as length 0 in
        /// every budget sum.
        /// </summary>
        private string limo1Name;
        private string limo1Phone;
        private string limo1DepAddress;
        private string limo1DepInfo;
        private string limo1ArrAddress;
        private string limo1ArrInfo;

        /// <summary>
        /// Backing store for the limo 1 departure counter text, null until first computed.
        /// </summary>
        private string limo1DepCharaters;
        public string limo1ArrCharaters;

        /// <summary>
        /// Backing stores for the limo 2 text properties, null until assigned.
        /// </summary>
        private string limo2Name;
        private string limo2Phone;
        private string limo2DepAddress;
        private string limo2DepInfo;
        private string limo2ArrAddress;
        private string limo2ArrInfo;

        private string limo2DepCharaters;
        public string limo2ArrCharaters;

        /// <summary>
        /// Backing stores for the limo 3 text properties, null until assigned.
        /// </summary>
        private string limo3Name;
        private string limo3Phone;
        private string limo3DepAddress;
        private string limo3DepInfo;
        private string limo3ArrAddress;
        private string limo3ArrInfo;

        private string limo3DepCharaters;
        public string limo3ArrCharaters;

        /// <summary>
        /// The Visibility backing fields have no initializer, so each starts as Visible, the enum's
        /// zero value, until its limo's setters assign it.
        /// </summary>
        Visibility visLimo1DepCharaters;
        Visibility visLimo1ArrCharaters;
        Visibility visLimo1DepChar;
        Visibility visLimo1ArrChar;

        Visibility visLimo2DepCharaters;
        Visibility visLimo2ArrCharaters;
        Visibility visLimo2DepChar;
        Visibility visLimo2ArrChar;

        Visibility visLimo3DepCharaters;
        Visibility visLimo3ArrCharaters;
        Visibility visLimo3DepChar;
        Visibility visLimo3ArrChar;
    }
}
