/*
 * Tracks which optional columns are shown and stores the choice in user settings. The constructor
 * applies fixed defaults for the chosen mode. Only the search mode, which is also the fallback for
 * unknown modes, then overlays the pipe-separated values saved in settings. Each property change
 * raises PropertyChanged and, when a handler is attached, at once writes all nine saved flags back
 * to that same setting, in the order they are read.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpanel.Models.Air
{
    [Serializable]
    public class ColumnsVisibilityModel : IColumnsVisibilityModel, INotifyPropertyChanged
    {
        private bool expandToAllAirportFromDestinationVisibility;
        private bool expandToAllAirportFromOriginVisibility;
        private bool timeOfDayValueVisibility;
        private bool classServiceVisibility;
        private bool directFlightsOnlyVisibility;
        private bool includeExcludeCarrierVisibility;
        private bool carriersVisibility;
        private bool connectionOneVisibility;
        private bool connectionTwoVisibility;
        /// <summary>
        /// This field is not part of any default set or of the saved settings string, so it starts
        /// false and is never persisted.
        /// </summary>
        private bool ticketVisibility;

        /// <summary>
        /// The defaults assign backing fields directly, so construction raises no events and writes
        /// nothing to settings.
        /// </summary>
        public ColumnsVisibilityModel(ColumnsVisibilityModality visibilityModality)
        {
            switch (visibilityModality)
            {
                case ColumnsVisibilityModality.AirSearchVisibilityMode:
                    this.SetAirSearchDefaultVisibility();
                    break;
                case ColumnsVisibilityModality.AirPricingVisibilityMode:
                    this.SetAirPricingDefaultVisibility();
                    break;
                default:
                    this.SetAirSearchDefaultVisibility();
                    break;
            }
        }

        public bool ExpandToAllAirportFromDestinationVisibility
        {
            get
            {
                return this.expandToAllAirportFromDestinationVisibility;
            }

            set
            {
                this.expandToAllAirportFromDestinationVisibility = value;
                this.OnPropertyChanged("ExpandToAllAirportFromDestinationVisibility");
            }
        }

        public bool ExpandToAllAirportFromOriginVisibility
        {
            get
            {
                return this.expandToAllAirportFromOriginVisibility;
            }

            set
            {
                this.expandToAllAirportFromOriginVisibility = value;
                this.OnPropertyChanged("ExpandToAllAirportFromOriginVisibility");
            }
        }

        public bool TimeOfDayValueVisibility
        {
            get
            {
                return this.timeOfDayValueVisibility;
            }

            set
            {
                this.timeOfDayValueVisibility = value;
                this.OnPropertyChanged("TimeOfDayValueVisibility");
            }
        }

        public bool ClassServiceVisibility
        {
            get
            {
                return this.classServiceVisibility;
            }

            set
            {
                this.classServiceVisibility = value;
                this.OnPropertyChanged("ClassServiceVisibility");
            }
        }

        public bool DirectFlightsOnlyVisibility
        {
            get
            {
                return this.directFlightsOnlyVisibility;
            }

            set
            {
                this.directFlightsOnlyVisibility = value;
                this.OnPropertyChanged("DirectFlightsOnlyVisibility");
            }
        }

        public bool IncludeExcludeCarrierVisibility
        {
            get
            {
                return this.includeExcludeCarrierVisibility;
            }

            set
            {
                this.includeExcludeCarrierVisibility = value;
                this.OnPropertyChanged("IncludeExcludeCarrierVisibility");
            }
        }

        public bool CarriersVisibility
        {
            get
            {
                return this.carriersVisibility;
            }

            set
            {
                this.carriersVisibility = value;
                this.OnPropertyChanged("CarriersVisibility");
            }
        }

        public bool ConnectionOneVisibility
        {
            get
            {
                return this.connectionOneVisibility;
            }

            set
            {
                // Hiding the first connection also hides the second. ConnectionTwoVisibility is
                // updated first, so its save still writes the old value of this flag, and this
                // setter then saves again with the new value.
                if (!value)
                {
                    this.ConnectionTwoVisibility = false;
                }

                this.connectionOneVisibility = value;
                this.OnPropertyChanged("ConnectionOneVisibility");
            }
        }

        public bool ConnectionTwoVisibility
        {
            get
            {
                return this.connectionTwoVisibility;
            }

            set
            {
                this.connectionTwoVisibility = value;
                this.OnPropertyChanged("ConnectionTwoVisibility");
            }
        }

        public bool TicketVisibility
        {
            get
            {
                return this.ticketVisibility;
            }

            set
            {
                this.ticketVisibility = value;
                this.OnPropertyChanged("TicketVisibility");
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void SetAirSearchDefaultVisibility()
        {
            this.expandToAllAirportFromDestinationVisibility = true;
            this.expandToAllAirportFromOriginVisibility = true;
            this.timeOfDayValueVisibility = true;
            this.classServiceVisibility = true;
            this.directFlightsOnlyVisibility = true;
            this.includeExcludeCarrierVisibility = false;
            this.carriersVisibility = true;
            this.connectionOneVisibility = false;
            this.connectionTwoVisibility = false;
            this.ApplyUserSettingsOnColumnVisibility();
        }

        /// <summary>
        /// Pricing mode ignores the saved settings. includeExcludeCarrierVisibility and
        /// ticketVisibility are not assigned here, so they keep their initial false values.
        /// </summary>
        private void SetAirPricingDefaultVisibility()
        {
            this.expandToAllAirportFromDestinationVisibility = false;
            this.expandToAllAirportFromOriginVisibility = false;
            this.timeOfDayValueVisibility = true;
            this.classServiceVisibility = true;
            this.directFlightsOnlyVisibility = false;
            this.carriersVisibility = false;
            this.connectionOneVisibility = false;
            this.connectionTwoVisibility = false;
        }

        private void ApplyUserSettingsOnColumnVisibility()
        {
            // The saved string holds nine True/False values separated by '|', in field order.
            // Split always returns at least one element, so the Any check passes even for an empty
            // setting.
            var visiblityString = Settings.Default.SmartpanelColumnVisibility.Split('|');
            // A parse failure is logged and stops reading at that entry: fields before the bad
            // entry keep their parsed values, and the rest keep the defaults. For example,
            // 'True|False' sets the two airport-expansion flags and then fails at index 2. An
            // empty string fails at the first entry and leaves every default in place.
            try
            {
                if (visiblityString.Any())
                {
                    this.expandToAllAirportFromDestinationVisibility = bool.Parse(visiblityString[0]);
                    this.expandToAllAirportFromOriginVisibility = bool.Parse(visiblityString[1]);
                    this.timeOfDayValueVisibility = bool.Parse(visiblityString[2]);
                    this.classServiceVisibility = bool.Parse(visiblityString[3]);
                    this.directFlightsOnlyVisibility = bool.Parse(visiblityString[4]);
                    this.includeExcludeCarrierVisibility = bool.Parse(visiblityString[5]);
                    this.carriersVisibility = bool.Parse(visiblityString[6]);
                    this.connectionOneVisibility = bool.Parse(visiblityString[7]);
                    this.connectionTwoVisibility = bool.Parse(visiblityString[8]);
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "Error occured while reading properties");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            // Settings are saved only when a handler is attached, so changes made while nothing is
            // listening are not persisted.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
                this.SaveColumnsVisibility();
            }
        }

        private void SaveColumnsVisibility()
        {
            // The values are written in the same order that ApplyUserSettingsOnColumnVisibility
            // reads them. Booleans format as 'True' or 'False', which bool.Parse accepts. With
            // every flag on except the include/exclude carrier flag and both connection flags, the
            // result is 'True|True|True|True|True|False|True|False|False'.
            var visiblity = string.Format("{0}|{1}|{2}|",
                this.expandToAllAirportFromDestinationVisibility, this.expandToAllAirportFromOriginVisibility, this.timeOfDayValueVisibility) +
                string.Format("{0}|{1}|{2}|{3}|",
                this.classServiceVisibility, this.directFlightsOnlyVisibility, this.includeExcludeCarrierVisibility, this.carriersVisibility) +
                string.Format("{0}|{1}", this.connectionOneVisibility, this.connectionTwoVisibility);

            Settings.Default.SmartpanelColumnVisibility = visiblity;
            // Every single property change saves the full string.
            Settings.Default.Save();
        }
    }
}
