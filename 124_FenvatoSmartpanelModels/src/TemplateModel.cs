/*
 * Carries the settings of an air search template: itinerary legs, passengers for search and for
 * pricing, pricing modifiers, column visibility, a description and a flag for templates loaded
 * from a policy. The constructor stores the modifiers and column-visibility models it is given and
 * creates empty lists for the rest, so the list properties are non-null right after construction.
 * Every property except AirSearchAction raises PropertyChanged with its own name when set. The
 * class is serializable, but the event and the search callback are excluded, so both are null
 * after deserialization and must be attached again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Models
{
    [Serializable]
    public class TemplateModel : ITemplateModel, INotifyPropertyChanged
    {
        private string templateDescription;
        private List<IAirLegModel> airSearchItinerary;
        private IAirPricingModifiersModel airPricingModifiers;
        private List<IPassengerModel> airSearchPassengers;
        private List<IPassengerPricingModel> airPricingPassengers;
        private IColumnsVisibilityModel airSearchColumnsVisibility;
        /// <summary>
        /// Defaults to false until a caller sets LoadedFromPolicy.
        /// </summary>
        private bool loadedFromPolicy;

        /// <summary>
        /// Excluded from serialization, so a deserialized template has no callback until one is
        /// assigned again.
        /// </summary>
        [NonSerialized]
        private Action<List<IAirLegModel>> airSearchAction;

        /// <summary>
        /// Both models are kept as the references passed in, not copied, and are not checked for
        /// null.
        /// </summary>
        public TemplateModel(IColumnsVisibilityModel columnsVisibilityModel, IAirPricingModifiersModel airPricingModifiersModel)
        {
            this.airSearchItinerary = new List<IAirLegModel>();
            this.airPricingModifiers = airPricingModifiersModel;
            this.airSearchPassengers = new List<IPassengerModel>();
            this.airPricingPassengers = new List<IPassengerPricingModel>();
            this.airSearchColumnsVisibility = columnsVisibilityModel;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string TemplateDescription
        {
            get
            {
                return this.templateDescription;
            }

            // Notifies on every assignment, including when the text is unchanged.
            set
            {
                this.templateDescription = value;
                this.OnPropertyChanged("TemplateDescription");
            }
        }

        public bool LoadedFromPolicy
        {
            get
            {
                return this.loadedFromPolicy;
            }

            set
            {
                this.loadedFromPolicy = value;
                this.OnPropertyChanged("LoadedFromPolicy");
            }
        }

        public List<IAirLegModel> AirSearchItinerary
        {
            get
            {
                return this.airSearchItinerary;
            }

            // Replaces the whole list and notifies; adding or removing legs in the current list
            // raises no event, because List<T> reports no changes of its own.
            set
            {
                this.airSearchItinerary = value;
                this.OnPropertyChanged("AirSearchItinerary");
            }
        }

        public IAirPricingModifiersModel AirPricingModifiers
        {
            get
            {
                return this.airPricingModifiers;
            }

            set
            {
                this.airPricingModifiers = value;
                this.OnPropertyChanged("AirPricingModifiers");
            }
        }

        public List<IPassengerModel> AirSearchPassengers
        {
            get
            {
                return this.airSearchPassengers;
            }

            set
            {
                this.airSearchPassengers = value;
                this.OnPropertyChanged("AirSearchPassengers");
            }
        }

        public List<IPassengerPricingModel> AirPricingPassengers
        {
            get
            {
                return this.airPricingPassengers;
            }

            set
            {
                this.airPricingPassengers = value;
                this.OnPropertyChanged("AirPricingPassengers");
            }
        }

        public IColumnsVisibilityModel AirSearchColumnsVisibility
        {
            get
            {
                return airSearchColumnsVisibility;
            }

            set
            {
                this.airSearchColumnsVisibility = value;
                this.OnPropertyChanged("AirSearchColumnsVisibility");
            }
        }

        /// <summary>
        /// Setting the callback raises no PropertyChanged, unlike the other properties, and no code
        /// in this class invokes it.
        /// </summary>
        public Action<List<IAirLegModel>> AirSearchAction
        {
            get
            {
                return this.airSearchAction;
            }
            set
            {
                this.airSearchAction = value;
            }
        }

        /// <summary>
        /// The null check lets properties be set while no listener is subscribed without throwing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
