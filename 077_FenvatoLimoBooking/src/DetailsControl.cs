/*
 * Collects one passenger's name and phone plus a departure pick-up and an arrival drop-off
 * section, and holds each section to a shared character budget. Every TextChanged on the five text
 * boxes goes through UpdateCharacters to ValidateControl, which recounts both sections, sets
 * IsValid and asks the main form to refresh its submit button; Load runs the same check without
 * that call. AddDeparture and AddArrival only switch a section's controls on or off, and both
 * sections are counted whichever is enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvato.LimoBooking
{
    public partial class DetailsControl : UserControl
    {
        /// <summary>
        /// Budget per section, shared by name, phone, that section's address and its info; e.g.
        /// name 10, phone 12, address 20, info 5 leaves 52 - 47 = 5.
        /// </summary>
        const int numberOfCharactersAllowed = 52;
        
        private bool addDeparture;
        private bool addArrival;
 
        public DetailsControl()
        {
            InitializeComponent();
            this.IsValid = true;

            //Release 7.7 restriction for phone numbers
            this.uxPhone.KeyPress +=new KeyPressEventHandler(uxPhone_KeyPress);
        }

        /// <summary>
        /// Setting Handled drops the typed character; control characters pass, so Backspace and
        /// other editing keys keep working.
        /// </summary>
        private void uxPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Checks that the new key is Backspace, a digit, -, +, (, ), or space
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) &&
                e.KeyChar != '+' && e.KeyChar != '-' && e.KeyChar != '(' && e.KeyChar != ')' && e.KeyChar != ' ')
            {
                // This key is not valid: it is not Backspace, a digit, -, +, (, ), or space
                e.Handled = true;
            } 
        }

        private void DetailsControl_Load(object sender, EventArgs e)
        {
            // Passing false keeps Load from calling Program.LimoMainForm; the counters and IsValid
            // are still refreshed, replacing the designer's placeholder label text.
            ValidateControl(false);
        }

        public bool IsValid { get; set; }

        public bool AddDeparture
        {
            get { return addDeparture; }
            set
            {
                addDeparture = value;
                uxDepartureLabel.Enabled = value;
                uxDepartureAddressLabel.Enabled = value;
                uxDepartureAddress.Enabled = value;
                uxDepartureTimeLabel.Enabled = value;
                uxDepartureTime.Enabled = value;
                uxDepartureInfoLabel.Enabled = value;
                uxDepartureInfo.Enabled = value;
            }
        }

        public bool AddArrival
        {
            get { return addArrival; }
            set
            {
                addArrival = value;
                uxArrivalLabel.Enabled = value;
                uxArrivalAddressLabel.Enabled = value;
                uxArrivalAddress.Enabled = value;
                uxArrivalTimeLabel.Enabled = value;
                uxArrivalTime.Enabled = value;
                uxArrivalInfoLabel.Enabled = value;
                uxArrivalInfo.Enabled = value;
            }
        }

        private void UpdateCharacters(object sender, EventArgs e)
        {
            ValidateControl(true);
        }

        private void ValidateControl(bool updateSubmitButton)
        {
            bool departureIsValid = ShowDepartureCharactersLeft();
            bool arrivalIsValid = ShowArrivalCharactersLeft();
            // Comparing with false adds nothing: IsValid is true only when both sections are
            // within the budget.
            if(departureIsValid && arrivalIsValid != false) {
                this.IsValid = true;
            } else {
                this.IsValid = false;
            }

            // Only text edits pass true, so the main form's SetSubmitButtonStatus sees IsValid
            // after it has been updated.
            if (updateSubmitButton) {
                Program.LimoMainForm.SetSubmitButtonStatus();
            }

        }

        private bool ShowDepartureCharactersLeft()
        {
            // check to make sure the length isn't too long (Release 7.7)
            bool isValid = true;
            int charactersLeft = numberOfCharactersAllowed;
            // Name and phone count against both sections, so editing either one changes both
            // counters.
            charactersLeft = charactersLeft - uxName.Text.Length;
            charactersLeft = charactersLeft - uxPhone.Text.Length;
            charactersLeft = charactersLeft - uxDepartureAddress.Text.Length;
            charactersLeft = charactersLeft - uxDepartureInfo.Text.Length;

            if (charactersLeft >= 0)
            {
                uxDepartureCharacters.Text = "(" + charactersLeft.ToString() + " characters left)";
                uxDepartureCharacters.ForeColor = Color.Black;
                // Caps only the address box at the budget minus the phone length, e.g. phone 12
                // gives 40; it ignores name and info, and keeps its last value when over budget.
                uxDepartureAddress.MaxLength = (numberOfCharactersAllowed-uxPhone.Text.Length);
            }
            else
            {
                // When over budget, a red warning replaces the count and false is returned; the
                // input itself is not trimmed.
                uxDepartureCharacters.Text = "(too many characters entered)";
                uxDepartureCharacters.ForeColor = Color.Red;
                isValid = false;
            }

            return isValid;
        }

        private bool ShowArrivalCharactersLeft()
        {
            // check to make sure the length isn't too long (Release 7.7)
            bool isValid = true;
            int charactersLeft = numberOfCharactersAllowed;
            charactersLeft = charactersLeft - uxName.Text.Length;
            charactersLeft = charactersLeft - uxPhone.Text.Length;
            charactersLeft = charactersLeft - uxArrivalAddress.Text.Length;
            charactersLeft = charactersLeft - uxArrivalInfo.Text.Length;

            if (charactersLeft >= 0) {
                uxArrivalCharacters.Text = "(" + charactersLeft.ToString() + " characters left)";
                uxArrivalCharacters.ForeColor = Color.Black;
                uxArrivalAddress.MaxLength = (numberOfCharactersAllowed-uxPhone.Text.Length);
            } else {
                uxArrivalCharacters.Text = "(too many characters entered)";
                uxArrivalCharacters.ForeColor = Color.Red;
                isValid = false;
            }

            return isValid;
        }

        private void uxDepartureTime_ValueChanged(object sender, EventArgs e)
        {

        }


    }
}
