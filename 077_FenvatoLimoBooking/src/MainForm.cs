/*
 * Runs a four-step limo request: air segments from the current PNR fill the list, and each step
 * enables the next as the user picks a segment, a pickup type and a number of limos. The chain
 * runs from segment selection, which enables group 2, to group 2's EnabledChanged and the two
 * check boxes, which call DepartureArrivalChanged to enable groups 3, 4 and Submit. SendBooking
 * gathers up to three DetailsControl panels into a LimoBooking, validates it and submits it. The
 * ticketing city is read from a per-user settings file on load and written back only after a
 * booking succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvato.GDTools;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Fenvato.LimoBooking
{
    public partial class MainForm : GDForm
    {
        #region Constructor
        public MainForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        private void MainForm_Load(object sender, EventArgs e)
        {
            // RetrieveFlightDetails returns false only when no PNR could be fetched, and it has
            // already shown a message by then.
            if (!this.RetrieveFlightDetails())
            {
                Application.Exit();
            }

            this.RetrieveTicketingCity();

            // One limo is the designer default, so limo 1's name field starts disabled;
            // ShowHideLimoSelectors toggles it after that.
            uxDetailsLimo1.uxName.Enabled = false;
            uxDetailsLimo1.uxNameLabel.Enabled = false;
        }

        private void uxSegments_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection disables group 2, and its EnabledChanged handler then
            // disables groups 3 and 4 and Submit.
            if (uxSegments.SelectedItems.Count == 0) { uxGroup2.Enabled = false; return; }
            AirSegment airSeg = (AirSegment)uxSegments.SelectedItems[0].Tag;

            DateTime suggestedPickupTime;
            // The suggested pickup starts at midnight on the segment's end date and then adds the
            // hour and minute read from EndTime.
            suggestedPickupTime = new DateTime(airSeg.GetEndDate().Year, airSeg.GetEndDate().Month, airSeg.GetEndDate().Day);
            // EndTime is read with the hour at positions 0-1 and the minute at 3-4, so "23:30"
            // adds 23 hours and 30 minutes.
            suggestedPickupTime = suggestedPickupTime.AddHours(int.Parse(airSeg.EndTime.Substring(0, 2)));
            suggestedPickupTime = suggestedPickupTime.AddMinutes(int.Parse(airSeg.EndTime.Substring(3, 2)));

            uxGroup2.Enabled = true;

            // Only the arrival pickers are seeded; departure times are left as the user sets them.
            uxDetailsLimo1.uxArrivalTime.Value = suggestedPickupTime;
            uxDetailsLimo2.uxArrivalTime.Value = suggestedPickupTime;
            uxDetailsLimo3.uxArrivalTime.Value = suggestedPickupTime;
        }

        private void ShowHideLimoSelectors(object sender, EventArgs e)
        {
            // Limo tab 2 is enabled for two or three limos, and tab 3 only for three.
            uxLimo2.Enabled = (uxTwoLimos.Checked || uxThreeLimos.Checked);
            uxLimo3.Enabled = uxThreeLimos.Checked;

            // A name per limo matters only when there is more than one, so limo 1's name is
            // enabled exactly when "1 Limo" is not checked.
            uxDetailsLimo1.uxName.Enabled = !uxOneLimo.Checked;
            uxDetailsLimo1.uxNameLabel.Enabled = !uxOneLimo.Checked;
        }

        private void ShowHideLimoDetails(object sender, EventArgs e)
        {
            // Each radio raises CheckedChanged both when it is cleared and when it is set, and
            // each call shows the panel for whichever tab is checked at that moment.
            uxDetailsLimo1.Visible = (uxLimo1.Checked);
            uxDetailsLimo2.Visible = (uxLimo2.Checked);
            uxDetailsLimo3.Visible = (uxLimo3.Checked);
        }

        private void DepartureArrival_CheckedChanged(object sender, EventArgs e)
        {
            this.DepartureArrivalChanged();
        }

        private void uxGroup2_EnabledChanged(object sender, EventArgs e)
        {
            this.DepartureArrivalChanged();
        }

        private void DepartureArrivalChanged()
        {
            // Groups 3 and 4 need group 2 to be enabled, which requires a selected segment, and at
            // least one pickup type checked.
            uxGroup3.Enabled = (uxGroup2.Enabled && (uxDeparture.Checked || uxArrival.Checked));
            uxGroup4.Enabled = (uxGroup2.Enabled && (uxDeparture.Checked || uxArrival.Checked));

            this.SetSubmitButtonStatus();

            // Pass this data on to DetailsControls
            uxDetailsLimo1.AddArrival = uxArrival.Checked;
            // The flags go to all three panels whatever the limo count, because
            // SetSubmitButtonStatus checks IsValid on every panel.
            uxDetailsLimo1.AddDeparture = uxDeparture.Checked;

            uxDetailsLimo2.AddArrival = uxArrival.Checked;
            uxDetailsLimo2.AddDeparture = uxDeparture.Checked;

            uxDetailsLimo3.AddArrival = uxArrival.Checked;
            uxDetailsLimo3.AddDeparture = uxDeparture.Checked;
        }

        private void uxOK_Click(object sender, EventArgs e)
        {
            // On a validation or booking failure the form stays open so the user can correct the
            // input.
            if (this.SendBooking())
            {
                Application.Exit();
            }
        }

        private void uxCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion

        #region Methods

        private bool RetrieveFlightDetails()
        {
            PNR pnr = null;
            try
            {
                // Any exception from the host is treated as having no active PNR.
                pnr = Host.GetCurrentPnr(false);
            }
            catch
            {
                MessageBox.Show("No current PNR found. Please make sure you have an active PNR in Elsavan Desktop.");
                return false;
            }

            ListViewItem li;
            foreach (AirSegment airSeg in pnr.AirSegments)
            {
                li = new ListViewItem();
                li.Text = airSeg.SegmentNumber.ToString();
                li.SubItems.Add(airSeg.Vendor + airSeg.FlightNumber);
                li.SubItems.Add(airSeg.StartAirport);
                li.SubItems.Add(airSeg.EndAirport);
                // Dates use invariant month names and are upper-cased, so 5 August shows as
                // "05AUG".
                li.SubItems.Add(airSeg.GetStartDate().ToString("ddMMM", DateTimeFormatInfo.InvariantInfo).ToUpper());
                li.SubItems.Add(airSeg.StartTime);
                li.SubItems.Add(airSeg.GetEndDate().ToString("ddMMM", DateTimeFormatInfo.InvariantInfo).ToUpper());
                li.SubItems.Add(airSeg.EndTime);
                // The AirSegment in Tag is cast back by the selection handler, SendBooking and
                // GetPassengerInfo.
                li.Tag = airSeg;
                this.uxSegments.Items.Add(li);
            }
            return true;
        }

        private void RetrieveTicketingCity()
        {
            // File location
            string fileString = Locations.CurrentUserFolder + "LimoSettings.txt";

            // Look for the file, create an empty one if not found
            if (!File.Exists(fileString))
            {
                // An empty file is created so that WriteTicketingCity, which writes only to an
                // existing file, can save the city later; the designer default stays in the box.
                FileStream fs = new FileStream(fileString, FileMode.CreateNew);
                fs.Close();
                return;
            }

            // Assume file is good and read it
            uxTicketCity.Text = File.ReadAllText(fileString);
        }

        private void WriteTicketingCity()
        {
            // File location
            string fileString = Locations.CurrentUserFolder + "LimoSettings.txt";

            // Look for the file to write to
            if (!File.Exists(fileString))
            {
                // The file is expected to have been created on load by RetrieveTicketingCity.
                return;
            }

            // Assume file is good and write to it
            File.WriteAllText(fileString, uxTicketCity.Text);
        }

        public void SetSubmitButtonStatus()
        {
            // Submit needs all three panels to report IsValid, including panels for limos not
            // requested, plus an enabled group 2 and a checked pickup type.
            bool limosReady = true;

            // If I can't add an arrival or departure for any limo, don't enable the button
            if (!(uxDetailsLimo1.IsValid &&
                uxDetailsLimo2.IsValid &&
                uxDetailsLimo3.IsValid))
            {
                limosReady = false;
            }

            bool addArrOrDep = (uxGroup2.Enabled && (uxDeparture.Checked || uxArrival.Checked));

            uxOK.Enabled = (limosReady && addArrOrDep);
        }

        private bool SendBooking()
        {
            LimoBooking limoBooking = new LimoBooking();

            // Submit is enabled only while group 2 is enabled, and that requires a selected
            // segment, so index 0 is present here.
            AirSegment airSegment = (AirSegment)this.uxSegments.SelectedItems[0].Tag;

            limoBooking.BookArrival = this.uxArrival.Checked;
            limoBooking.BookDeparture = this.uxDeparture.Checked;
            limoBooking.TicketingCity = this.uxTicketCity.Text;

            limoBooking.Owner = this;

            // Any state other than one or two limos checked is treated as three.
            if (this.uxOneLimo.Checked)
            {
                limoBooking.NumberRequired = 1;
            }
            else if (this.uxTwoLimos.Checked)
            {
                limoBooking.NumberRequired = 2;
            }
            else
            {
                limoBooking.NumberRequired = 3;
            }

            limoBooking.ArrivalAirport = airSegment.EndAirport;
            limoBooking.ArrivalDate = airSegment.GetEndDate();
            limoBooking.Carrier = airSegment.Vendor;
            limoBooking.DepartureAirport = airSegment.StartAirport;
            // The short date text and StartTime are joined and parsed with the current culture.
            limoBooking.DepartureDate = DateTime.Parse(airSegment.GetStartDate().ToShortDateString() + " " + airSegment.StartTime);
            limoBooking.FlightNumber = airSegment.FlightNumber;

            limoBooking.PassengerInfoCollection = this.GetPassengerInfo(limoBooking.NumberRequired);

            if (this.Validate(limoBooking) == false)
            {
                return false;
            }

            // The ticketing city is saved only after validation and the booking call have both
            // succeeded.
            if (limoBooking.BookLimoService(CarrierSystem.EK) == false)
            {
                return false;
            }
            this.WriteTicketingCity();
            return true;
        }

        /// <summary>
        /// Builds one PassengerInfo per limo, keyed 1 to numberRequired, with key 1 from panel 1,
        /// key 2 from panel 2 and every higher key from panel 3.
        /// </summary>
        private Dictionary<int, PassengerInfo> GetPassengerInfo(int numberRequired)
        {
            Dictionary<int, PassengerInfo> passengerDictionary = new Dictionary<int, PassengerInfo>();

            // Real date, not text date i.e. "5AUG04" for some reason resolves to year 1904?!...
            DateTime flightStartDate = ((AirSegment)this.uxSegments.SelectedItems[0].Tag).StartDateTime;
            DateTime flightEndDate = ((AirSegment)this.uxSegments.SelectedItems[0].Tag).EndDateTime;

            for (int i = 1; i <= numberRequired; i++)
            {
                PassengerInfo pax = new PassengerInfo();

                DetailsControl dcDetails;
                if (i == 1)
                {
                    dcDetails = uxDetailsLimo1;
                }
                else if (i == 2)
                {
                    dcDetails = uxDetailsLimo2;
                }
                else
                {
                    dcDetails = uxDetailsLimo3;
                }

                pax.Name = dcDetails.uxName.Text;
                pax.Phone = dcDetails.uxPhone.Text;

                pax.DeparturePickupAddress = dcDetails.uxDepartureAddress.Text;
                pax.DepartureNotes = dcDetails.uxDepartureInfo.Text;

                // The entered departure pickup time is placed on the flight's start date.
                DateTime departureTime = DateTime.Parse(flightStartDate.ToShortDateString() + " " + dcDetails.uxDepartureTime.Value.ToShortTimeString());
                // A pickup later than take-off is moved to the day before; for a flight leaving at
                // 01:00 on the 11th, an entered 22:00 becomes 22:00 on the 10th.
                if (departureTime > flightStartDate)
                {
                    pax.DeparturePickupTime = DateTime.Parse(departureTime.AddDays(-1).ToShortDateString() + " " + dcDetails.uxDepartureTime.Value.ToShortTimeString());
                }
                else
                {
                    pax.DeparturePickupTime = DateTime.Parse(departureTime.ToShortDateString() + " " + dcDetails.uxDepartureTime.Value.ToShortTimeString());
                }

                pax.ArrivalDropoffAddress = dcDetails.uxArrivalAddress.Text;
                pax.ArrivalNotes = dcDetails.uxArrivalInfo.Text;

                DateTime arrivalTime = DateTime.Parse(flightEndDate.ToShortDateString() + " " + dcDetails.uxArrivalTime.Value.ToShortTimeString());
                // Arrival pickups mirror this rule against the landing time. For a landing at
                // 23:30 on the 10th with 00:30 entered, the pickup becomes 00:30 on the 11th.
                if (arrivalTime < flightEndDate)
                {
                    pax.ArrivalPickupTime = DateTime.Parse(arrivalTime.AddDays(1).ToShortDateString() + " " + dcDetails.uxArrivalTime.Value.ToShortTimeString());
                }
                else
                {
                    pax.ArrivalPickupTime = DateTime.Parse(arrivalTime.ToShortDateString() + " " + dcDetails.uxArrivalTime.Value.ToShortTimeString());
                }

                passengerDictionary.Add(i, pax);
            }
            return passengerDictionary;
        }

        /// <summary>
        /// Returns true when the value has no character outside 0-9.
        /// </summary>
        private bool IsNumeric(string value)
        {
            Regex re = new Regex(@"[^0-9]");
            if (re.IsMatch(value))
            { return false; }
            else
            { return true; }
        }

        private bool IsAlpha(string value)
        {
            // Letters, slash and space are allowed; any other character makes this return false.
            Regex re = new Regex(@"[^a-zA-Z/ ]");
            if (re.IsMatch(value))
            { return false; }
            else
            { return true; }
        }

        /// <summary>
        /// Checks run in order (empty, not three characters, non-letters); the first failure shows
        /// a message, focuses the box and stops SendBooking before anything is booked.
        /// </summary>
        private bool Validate(LimoBooking limoBooking)
        {
            if (limoBooking.TicketingCity.Equals(string.Empty))
            {
                MessageBox.Show("Please enter Ticketing City.");
                uxTicketCity.Focus();
                return false;
            }

            if (limoBooking.TicketingCity.Length != 3)
            {
                MessageBox.Show("Ticketing City must be 3 characters long.");
                uxTicketCity.Focus();
                return false;
            }

            if (!this.IsAlpha(limoBooking.TicketingCity))
            {
                MessageBox.Show("Ticketing City must have alphabets only.");
                uxTicketCity.Focus();
                return false;
            }

            return true;
        }
        #endregion
    }
}
