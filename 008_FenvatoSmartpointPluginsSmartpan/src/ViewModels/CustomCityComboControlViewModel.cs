/*
 * Backs an editable city combo box: the constructors set its display defaults, every bindable
 * property raises a change notification, and LocationsCollection holds the cities that typed text
 * is matched against. When focus leaves the box, LocationLostFocus parses CityText and resolves it
 * to a city from the collection, or else to a placeholder city it builds. It then passes that
 * city's IATA code or name to ExecuteMethod, going through the WPF dispatcher. LastSelectedCity
 * keeps the city last passed on, so the callback normally fires only when the selection changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels
{
    /// <summary>
    /// City combo
    /// </summary>
    public class CustomCityComboControlViewModel : SimpleViewModelBase
    {
        #region Fields

        private bool canAutoCompleteSelectItems;

        private string cityText;

        private string emptyText;

        /// <summary>
        /// Callback that receives the resolved IATA code or city name, or an empty string when the
        /// text is cleared.
        /// </summary>
        private Action<string> executeMethod;

        private bool isEditable;

        private bool isTextSearchEnabled;

        /// <summary>
        /// City last passed to the callback; it is compared with SelectedCity to skip repeat
        /// callbacks.
        /// </summary>
        private CityLocationModel lastSelectedCity;

        private RelayCommand locationLostFocusCommand;

        private ObservableCollection<CityLocationModel> locationsCollection;

        private int maxWidth;

        private int minWidth;

        private bool openDropDownOnFocus;

        private CityLocationModel selectedCity;

        private bool staysOpenOnEdit;

        private int tabIndex;

        /// <summary>
        /// Only stored and exposed for binding; no code here executes it.
        /// </summary>
        private RelayCommand enableActionCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the display defaults: an editable box 220 wide at both limits, with text search and
        /// autocomplete off and the drop-down opening on focus and staying open while editing.
        /// ExecuteMethod stays null with this constructor, so a caller must assign it before
        /// LocationLostFocus resolves any text.
        /// </summary>
        public CustomCityComboControlViewModel(ObservableCollection<CityLocationModel> collection)
        {
            this.LocationsCollection = collection;
            this.IsEditable = true;
            this.MaxWidth = 220;
            this.MinWidth = 220;
            this.IsTextSearchEnabled = false;
            this.CanAutoCompleteSelectItems = false;
            this.OpenDropDownOnFocus = true;
            this.StaysOpenOnEdit = true;
            this.TabIndex = 0;
            // Placeholder text comes from the common library's resources, not from this plugin's.
            this.EmptyText = Fenvato.Smartpoint.CommonLibrary.Properties.Resources.SELECT_CITY;
        }

        /// <summary>
        /// Chains to the first constructor for all the defaults, then stores the callback.
        /// </summary>
        public CustomCityComboControlViewModel(Action<string> executeMethod, ObservableCollection<CityLocationModel> locationsCollection)
            : this(locationsCollection)
        {
            this.ExecuteMethod = executeMethod;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the CanAutoCompleteSelectItems.
        /// </summary>
        [Obsolete("Use the CanAutoCompleteSelectItems property")]
        public bool CanAutocompleteSelectItems
        {
            get
            {
                // Forwards to CanAutoCompleteSelectItems, so both names read and write the same
                // field and raise the same notification.
                return this.CanAutoCompleteSelectItems;
            }

            set
            {
                this.CanAutoCompleteSelectItems = value;
            }
        }

        /// <summary>
        /// Gets or sets the CanAutoCompleteSelectItems.
        /// </summary>
        public bool CanAutoCompleteSelectItems
        {
            get
            {
                return this.canAutoCompleteSelectItems;
            }

            set
            {
                this.canAutoCompleteSelectItems = value;
                this.OnPropertyChanged("CanAutoCompleteSelectItems");
            }
        }

        /// <summary>
        /// Gets or sets the CityText.
        /// </summary>
        public string CityText
        {
            get
            {
                return this.cityText;
            }

            set
            {
                this.cityText = value;
                this.OnPropertyChanged("CityText");
            }
        }

        /// <summary>
        /// Gets or sets the EmptyText.
        /// </summary>
        public string EmptyText
        {
            get
            {
                return this.emptyText;
            }

            set
            {
                this.emptyText = value;
                this.OnPropertyChanged("EmptyText");
            }
        }

        /// <summary>
        /// Gets or sets the ExecuteMethod.
        /// </summary>
        public Action<string> ExecuteMethod
        {
            get
            {
                return this.executeMethod;
            }

            // No change notification is raised here, so bindings never see a new callback.
            set
            {
                this.executeMethod = value;
            }
        }

        /// <summary>
        /// Gets or sets the IsEditable.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return this.isEditable;
            }

            set
            {
                this.isEditable = value;
                this.OnPropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Gets or sets the IsTextSearchEnabled.
        /// </summary>
        public bool IsTextSearchEnabled
        {
            get
            {
                return this.isTextSearchEnabled;
            }

            set
            {
                this.isTextSearchEnabled = value;
                this.OnPropertyChanged("IsTextSearchEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the LastSelectedCity.
        /// </summary>
        public CityLocationModel LastSelectedCity
        {
            get
            {
                return this.lastSelectedCity;
            }

            set
            {
                this.lastSelectedCity = value;
                this.OnPropertyChanged("LastSelectedCity");
            }
        }

        /// <summary>
        /// Gets the LocationLostFocusCommand.
        /// </summary>
        public ICommand LocationLostFocusCommand
        {
            get
            {
                if (this.locationLostFocusCommand == null)
                {
                    // Created once on first read and reused after that; the command parameter is
                    // ignored.
                    this.locationLostFocusCommand = new RelayCommand(a => this.LocationLostFocus());
                }

                return this.locationLostFocusCommand;
            }
        }

        /// <summary>
        /// Gets or sets the EnableActionCommand.
        /// </summary>
        public ICommand EnableActionCommand
        {
            get
            {
                return this.enableActionCommand;
            }
            set
            {
                // The cast means any ICommand that is not a RelayCommand throws
                // InvalidCastException here, while null is stored as is.
                this.enableActionCommand = (RelayCommand)value;
                this.OnPropertyChanged("EnableActionCommand");
            }
        }

        /// <summary>
        /// Gets or sets the LocationsCollection.
        /// </summary>
        public ObservableCollection<CityLocationModel> LocationsCollection
        {
            get
            {
                return this.locationsCollection;
            }

            set
            {
                this.locationsCollection = value;
                this.OnPropertyChanged("LocationsCollection");
            }
        }

        /// <summary>
        /// Gets or sets the MaxWidth.
        /// </summary>
        public int MaxWidth
        {
            get
            {
                return this.maxWidth;
            }

            set
            {
                this.maxWidth = value;
                this.OnPropertyChanged("MaxWidth");
            }
        }

        /// <summary>
        /// Gets or sets the MinWidth.
        /// </summary>
        public int MinWidth
        {
            get
            {
                return this.minWidth;
            }

            set
            {
                this.minWidth = value;
                this.OnPropertyChanged("MinWidth");
            }
        }

        /// <summary>
        /// Gets or sets the OpenDropDownOnFocus.
        /// </summary>
        public bool OpenDropDownOnFocus
        {
            get
            {
                return this.openDropDownOnFocus;
            }

            set
            {
                this.openDropDownOnFocus = value;
                this.OnPropertyChanged("OpenDropDownOnFocus");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedCity.
        /// </summary>
        public CityLocationModel SelectedCity
        {
            get
            {
                return this.selectedCity;
            }

            set
            {
                this.selectedCity = value;
                this.OnPropertyChanged("SelectedCity");
            }
        }

        /// <summary>
        /// Gets or sets the StaysOpenOnEdit.
        /// </summary>
        public bool StaysOpenOnEdit
        {
            get
            {
                return this.staysOpenOnEdit;
            }

            set
            {
                this.staysOpenOnEdit = value;
                this.OnPropertyChanged("StaysOpenOnEdit");
            }
        }

        /// <summary>
        /// Gets or sets the TabIndex.
        /// </summary>
        public int TabIndex
        {
            get
            {
                return this.tabIndex;
            }

            set
            {
                this.tabIndex = value;
                this.OnPropertyChanged("TabIndex");
            }
        }

        #endregion

        #region Public Methods

        public void LocationLostFocus()
        {
            // Null and empty text both take the reset branch at the end.
            if (!string.IsNullOrEmpty(this.CityText))
            {
                // Text is read as "<code> - <name>": the part after the first " - " is the city
                // text and the part before the first '-' is tried first as a name. For
                // "LON - London", nameText is "LON" and cityText is "London"; text with no " - "
                // (such as "Winston-Salem") gives the whole trimmed text to cityText.
                var cityText = this.CityText.Split(new[] { " - " }, 2, StringSplitOptions.None).Last().Trim(' ', '-');
                var nameText = this.CityText.Split('-').First().Trim();
                // Text that leaves nothing after trimming, such as "LON - " or "-", goes to the
                // else branch, which clears the selection and text but keeps LastSelectedCity and
                // makes no callback.
                if (!string.IsNullOrEmpty(cityText))
                {
                    // The part before the first dash is tried first. Only when that lookup returns
                    // null is the part after " - " tried, so "LON - London" matches on "LON" if it
                    // can.
                    var resultLocation = CommonLibrary.Helpers.Common.FindLocation(nameText, this.LocationsCollection) ?? CommonLibrary.Helpers.Common.FindLocation(cityText, this.LocationsCollection);
                    if (resultLocation != null)
                    {
                        this.SelectedCity = resultLocation;
                    }
                    else
                    {
                        // With no match, a placeholder city is built with name, city and country
                        // all set to the typed text and the IATA code set to the not-available
                        // marker.
                        this.SelectedCity = new CityLocationModel { Name = cityText, IataCode = NonLocalizableResources.IATA_CODE_NOT_AVAILABLE, CityName = cityText, CountryName = cityText };
                        // The text is rewritten in the "<code> - <name>" form, so a later loss of
                        // focus splits it back to the same city text.
                        this.CityText = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", this.SelectedCity.IataCode, this.SelectedCity.Name);
                    }
                    // A placeholder is a new object on each loss of focus, so it always differs
                    // from LastSelectedCity. If the callback is declared on a type named
                    // CustomerContactViewModel, it fires even when the selection is unchanged.
                    // This check reads ExecuteMethod.Method and so needs ExecuteMethod to be set.
                    if (this.SelectedCity != this.LastSelectedCity || ( this.ExecuteMethod.Method.DeclaringType.Name == "CustomerContactViewModel" ))
                    {
                        // The callback gets the IATA code for a matched city, and the typed name
                        // for a placeholder, which carries the marker code.
                        var invocationArgument = this.SelectedCity.IataCode != NonLocalizableResources.IATA_CODE_NOT_AVAILABLE ? this.SelectedCity.IataCode : this.SelectedCity.Name;
                        this.InvokeLostFocusAction(invocationArgument);
                        // The callback is only queued at this point, so LastSelectedCity is
                        // updated before the callback actually runs.
                        this.LastSelectedCity = this.SelectedCity;
                    }
                }
                else
                {
                    this.SelectedCity = null;
                    this.CityText = string.Empty;
                }

            }
            else
            {
                // Clearing the text resets LastSelectedCity as well, so the next non-empty entry
                // counts as a change even if it is the same city.
                this.SelectedCity = null;
                this.CityText = string.Empty;
                this.LastSelectedCity = null;
                // An empty argument tells the callback that no city is selected.
                this.InvokeLostFocusAction(string.Empty);
            }
        }
        #endregion

        #region Private methods

        private void InvokeLostFocusAction(string invocationArgument)
        {
            // Without a WPF Application, for example under a test host, the callback is never
            // invoked.
            if (Application.Current != null)
            {
                // A blocking Invoke at Background priority returns only after the dispatcher has
                // processed the work queued at higher priority, so pending focus and binding
                // updates are handled before the callback is queued.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.ThreadStart(()=> { }));

                // The BeginInvoke approach is required to make sure the LostFocus event handler gets invoked before the underlying action LostFocusAction gets invoked
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() => { this.ExecuteMethod(invocationArgument); }));
            }

        }

        #endregion
    }
}
