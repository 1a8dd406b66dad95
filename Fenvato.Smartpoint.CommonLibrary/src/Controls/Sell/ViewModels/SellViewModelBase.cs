using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels
{
    /// <summary>
    /// Base of the sell dialogs. The dialog validates its form when the agent confirms; a valid
    /// form becomes the host entry (<see cref="HostRequest"/>) the caller sends once the dialog
    /// closes. Cancelling leaves the request empty, so nothing is sent.
    /// </summary>
    public abstract class SellViewModelBase : StoredValuesViewModelBase
    {
        private RelayCommand sellCommand;

        private RelayCommand cancelCommand;

        /// <summary>Raised when the dialog should close (after a valid confirmation or a cancel).</summary>
        public event EventHandler RequestClose;

        /// <summary>The entry to send to the host; empty until the form is confirmed valid.</summary>
        public string HostRequest { get { return this.Get<string>("HostRequest"); } protected set { this.Set("HostRequest", value); } }

        /// <summary>The reasons the form was refused, one a line.</summary>
        public ObservableCollection<string> ValidationErrors { get; } = new ObservableCollection<string>();

        public int SelectedTabIndex { get { return this.Get<int>("SelectedTabIndex"); } set { this.Set("SelectedTabIndex", value); } }

        public ICommand SellCommand
        {
            get { return this.sellCommand ?? (this.sellCommand = new RelayCommand(a => this.Sell())); }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(a => this.Cancel())); }
        }

        /// <summary>
        /// Checks the form; when it is valid, builds <see cref="HostRequest"/> and asks to close.
        /// Returns whether the form was valid.
        /// </summary>
        public bool Sell()
        {
            this.ValidationErrors.Clear();
            foreach (string error in this.Validate())
            {
                this.ValidationErrors.Add(error);
            }

            if (this.ValidationErrors.Any())
            {
                this.HostRequest = string.Empty;
                return false;
            }

            this.HostRequest = this.BuildHostRequest();
            this.OnRequestClose();
            return true;
        }

        /// <summary>Drops the request and asks to close.</summary>
        public void Cancel()
        {
            this.HostRequest = string.Empty;
            this.OnRequestClose();
        }

        /// <summary>The reasons the form cannot be sold; empty when it can.</summary>
        public abstract IEnumerable<string> Validate();

        /// <summary>The host entry of a valid form.</summary>
        protected abstract string BuildHostRequest();

        /// <summary>
        /// The values the pattern finds in the booking file's remarks (group 1 when the pattern has
        /// one, else the whole match), of the remark category given (any when null), without repeats.
        /// </summary>
        protected static List<string> FindInRemarks(BookingFile bookingFile, string pattern, string category)
        {
            var found = new List<string>();
            if (bookingFile == null || bookingFile.Remarks == null || string.IsNullOrEmpty(pattern))
            {
                return found;
            }

            var regex = new Regex(pattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2));
            foreach (BookingFileRemark remark in bookingFile.Remarks.Where(r => r.Text != null && (category == null || string.Equals(r.Category, category, StringComparison.OrdinalIgnoreCase))))
            {
                foreach (Match match in regex.Matches(remark.Text))
                {
                    string value = (match.Groups.Count > 2 && match.Groups[2].Success ? match.Groups[1].Value + match.Groups[2].Value
                        : match.Groups.Count > 1 && match.Groups[1].Success ? match.Groups[1].Value : match.Value).Trim().ToUpperInvariant();
                    if (value.Length > 0 && !found.Contains(value))
                    {
                        found.Add(value);
                    }
                }
            }

            return found;
        }

        /// <summary>Checks the optional guarantee card (card code, number, EXP and MMYY) and frequent traveller (airline code and number).</summary>
        protected static void ValidateGuaranteeAndTraveller(List<string> errors, string guarantee, string frequentTraveller)
        {
            if (Upper(guarantee).Length > 0 && !Matches(Upper(guarantee), "[A-Z]{2}[0-9]{12,19}EXP[0-9]{4}"))
            {
                errors.Add("GUARANTEE MUST BE CARD CODE, NUMBER, EXP AND MMYY");
            }

            if (Upper(frequentTraveller).Length > 0 && !Matches(Upper(frequentTraveller), "[A-Z0-9]{2}[0-9]+"))
            {
                errors.Add("FREQUENT TRAVELLER MUST BE AIRLINE CODE AND NUMBER");
            }
        }

        /// <summary>A modify entry: the verb and segment, then the changes joined by +, the optional fields as O/ (HOM2/D/..+R/..+O/G-..).</summary>
        protected static string ModifyEntry(string verb, int segmentNumber, List<string> changes, string optionalFields)
        {
            if (!string.IsNullOrEmpty(optionalFields))
            {
                changes.Add("O" + optionalFields);
            }

            return verb + segmentNumber.ToString(CultureInfo.InvariantCulture) + "/" + string.Join("+", changes);
        }

        protected static bool Matches(string value, string pattern)
        {
            return value != null && Regex.IsMatch(value, "^(" + pattern + ")$");
        }

        protected static string Upper(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim().ToUpperInvariant();
        }

        private void OnRequestClose()
        {
            var handler = this.RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
