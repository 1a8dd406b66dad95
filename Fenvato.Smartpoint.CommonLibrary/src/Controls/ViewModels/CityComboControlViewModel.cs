using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>
    /// The city picker of the search forms: an editable list of cities and airports. Text typed
    /// as "CODE - Name" (or a code, or a name) is matched to a location when the picker loses focus.
    /// </summary>
    public class CityComboControlViewModel : SimpleViewModelBase
    {
        /// <summary>Code given to a typed city that is not in the list.</summary>
        public const string IataCodeNotAvailable = "N/A";

        private string cityText;

        private CityLocationModel selectedCity;

        private CityLocationModel lastSelectedCity;

        private ObservableCollection<CityLocationModel> locationsCollection;

        private int maxWidth;

        private int minWidth;

        private bool showFullText;

        private RelayCommand locationLostFocusCommand;

        public CityComboControlViewModel(ObservableCollection<CityLocationModel> locationsCollection)
        {
            this.LocationsCollection = locationsCollection;
            this.MaxWidth = 220;
            this.MinWidth = 220;
            this.EmptyText = Properties.Resources.SELECT_CITY;
        }

        public CityComboControlViewModel(Action<string> executeMethod, ObservableCollection<CityLocationModel> locationsCollection)
            : this(locationsCollection)
        {
            this.ExecuteMethod = executeMethod;
        }

        /// <summary>Called with the chosen city's code (the typed name for an unknown city) when the choice changes.</summary>
        public Action<string> ExecuteMethod { get; set; }

        public string EmptyText { get; private set; }

        public string CityText
        {
            get { return this.cityText; }
            set { this.cityText = value; this.OnPropertyChanged("CityText"); }
        }

        public CityLocationModel SelectedCity
        {
            get { return this.selectedCity; }
            set { this.selectedCity = value; this.OnPropertyChanged("SelectedCity"); }
        }

        public CityLocationModel LastSelectedCity
        {
            get { return this.lastSelectedCity; }
            set { this.lastSelectedCity = value; this.OnPropertyChanged("LastSelectedCity"); }
        }

        public ObservableCollection<CityLocationModel> LocationsCollection
        {
            get { return this.locationsCollection; }
            set { this.locationsCollection = value; this.OnPropertyChanged("LocationsCollection"); }
        }

        public int MaxWidth
        {
            get { return this.maxWidth; }
            set { this.maxWidth = value; this.OnPropertyChanged("MaxWidth"); }
        }

        public int MinWidth
        {
            get { return this.minWidth; }
            set { this.minWidth = value; this.OnPropertyChanged("MinWidth"); }
        }

        /// <summary>Whether the picker shows the full "CODE - Name" text of the choice rather than the code.</summary>
        public bool ShowFullText
        {
            get { return this.showFullText; }
            set { this.showFullText = value; this.OnPropertyChanged("ShowFullText"); }
        }

        public ICommand LocationLostFocusCommand
        {
            get
            {
                if (this.locationLostFocusCommand == null)
                {
                    this.locationLostFocusCommand = new RelayCommand(a => this.LocationLostFocus());
                }

                return this.locationLostFocusCommand;
            }
        }

        /// <summary>
        /// Matches the typed text to a location: the part before the first '-' is tried, then the
        /// part after the first " - " (the whole text when it has none, as in "Winston-Salem").
        /// Text that matches nothing becomes a city of its own with the not-available code; empty
        /// text clears the choice.
        /// </summary>
        public void LocationLostFocus()
        {
            if (string.IsNullOrWhiteSpace(this.CityText))
            {
                this.SelectedCity = null;
                this.CityText = string.Empty;
                this.LastSelectedCity = null;
                this.Notify(string.Empty);
                return;
            }

            string nameText = this.CityText.Split('-').First().Trim();
            string namePart = this.CityText.Split(new[] { " - " }, 2, StringSplitOptions.None).Last().Trim(' ', '-');
            if (string.IsNullOrEmpty(namePart))
            {
                this.SelectedCity = null;
                this.CityText = string.Empty;
                return;
            }

            var location = Helpers.Common.FindLocation(nameText, this.LocationsCollection) ?? Helpers.Common.FindLocation(namePart, this.LocationsCollection);
            if (location != null)
            {
                this.SelectedCity = location;
            }
            else
            {
                this.SelectedCity = new CityLocationModel { Name = namePart, IataCode = IataCodeNotAvailable, CityName = namePart, CountryName = namePart };
                this.CityText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", this.SelectedCity.IataCode, this.SelectedCity.Name);
            }

            if (this.SelectedCity != this.LastSelectedCity)
            {
                this.Notify(this.SelectedCity.IataCode != IataCodeNotAvailable ? this.SelectedCity.IataCode : this.SelectedCity.Name);
                this.LastSelectedCity = this.SelectedCity;
            }
        }

        private void Notify(string argument)
        {
            if (this.ExecuteMethod != null)
            {
                this.ExecuteMethod(argument);
            }
        }
    }
}
