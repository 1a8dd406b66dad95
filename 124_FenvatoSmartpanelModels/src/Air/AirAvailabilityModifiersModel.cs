/*
 * Holds the availability search options of an air leg as bindable state. Every setter stores its
 * value and then raises PropertyChanged with the property's name, without checking that the value
 * differs or fits with the other options. The Apply methods give each target leg a deep copy, so
 * legs never share one instance. Because the event is non-serialized on its backing field,
 * listeners are never carried into a serialized form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Models.Air
{
    /// <summary>
    /// The availability options of an air leg: which routings (direct, single and double
    /// connections, online and interline) are asked for, via points, carrier preferences, the
    /// connection and overnight limits and a booking code. A new model asks for every routing.
    /// The via location objects are not serialized (the travel model's locations are not); the
    /// via location codes are.
    /// </summary>
    [Serializable]
    public class AirAvailabilityModifiersModel : IBaseAirModifiersModel, IAirAvailabilityModifiersModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The flags are independent. Setting Single to false clears neither Double nor any other
        /// routing, so a model can end up asking for no routing at all.
        /// </summary>
        private bool stopDirectOnly = true;
        private bool noneStopDirectOnly = true;
        private bool single = true;
        private bool @double = true;
        private bool online = true;
        private bool interline = true;
        /// <summary>
        /// The two multiple-airport flags are separate fields, and nothing here stops both from
        /// being true at the same time.
        /// </summary>
        private bool multipleAirportConnections = false;
        private bool removeMultipleAirportConnections = false;
        private bool reduceFlightTimesCheck = false;
        /// <summary>
        /// The text fields start as empty strings rather than null, so they can be read without a
        /// null check until a caller assigns null.
        /// </summary>
        private string reduceFlightTimesText = string.Empty;
        private bool reduceOvernightsCheck = false;
        private string reduceOvernightsText = string.Empty;
        private string singleViaLocation = string.Empty;
        /// <summary>
        /// After a serialization round trip only the via code is left, because the matching
        /// location object comes back null.
        /// </summary>
        [NonSerialized]
        private IataLocation singleViaLocationObj = null;
        private string doubleViaLocation = string.Empty;
        [NonSerialized]
        private IataLocation doubleViaLocationObj = null;
        private string carrierIncludeExclude = string.Empty;
        private string selectedCarrierValue = string.Empty;
        private string timeWindow = string.Empty;
        private string airAvailabilityBooingCode = string.Empty;

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field, so
        /// binary serialization skips the subscribing views instead of trying to serialize them.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public bool StopDirectOnly
        {
            get { return this.stopDirectOnly; }
            set
            {
                this.stopDirectOnly = value;
                // The event is raised after the store, even when the value has not changed, so
                // assigning the same value still refreshes every listener.
                this.OnPropertyChanged("StopDirectOnly");
            }
        }

        public bool NoneStopDirectOnly
        {
            get { return this.noneStopDirectOnly; }
            set
            {
                this.noneStopDirectOnly = value;
                this.OnPropertyChanged("NoneStopDirectOnly");
            }
        }

        public bool Single
        {
            get { return this.single; }
            set
            {
                this.single = value;
                this.OnPropertyChanged("Single");
            }
        }

        public bool Double
        {
            get { return this.@double; }
            set
            {
                this.@double = value;
                this.OnPropertyChanged("Double");
            }
        }

        public bool Online
        {
            get { return this.online; }
            set
            {
                this.online = value;
                this.OnPropertyChanged("Online");
            }
        }

        public bool Interline
        {
            get { return this.interline; }
            set
            {
                this.interline = value;
                this.OnPropertyChanged("Interline");
            }
        }

        public bool MultipleAirportConnections
        {
            get { return this.multipleAirportConnections; }
            set
            {
                this.multipleAirportConnections = value;
                this.OnPropertyChanged("MultipleAirportConnections");
            }
        }

        public bool RemoveMultipleAirportConnections
        {
            get { return this.removeMultipleAirportConnections; }
            set
            {
                this.removeMultipleAirportConnections = value;
                this.OnPropertyChanged("RemoveMultipleAirportConnections");
            }
        }

        public bool ReduceFlightTimesCheck
        {
            get { return this.reduceFlightTimesCheck; }
            set
            {
                this.reduceFlightTimesCheck = value;
                this.OnPropertyChanged("ReduceFlightTimesCheck");
            }
        }

        /// <summary>
        /// The text is kept apart from its check flag, so clearing ReduceFlightTimesCheck leaves
        /// the text in place.
        /// </summary>
        public string ReduceFlightTimesText
        {
            get { return this.reduceFlightTimesText; }
            set
            {
                this.reduceFlightTimesText = value;
                this.OnPropertyChanged("ReduceFlightTimesText");
            }
        }

        public bool ReduceOvernightsCheck
        {
            get { return this.reduceOvernightsCheck; }
            set
            {
                this.reduceOvernightsCheck = value;
                this.OnPropertyChanged("ReduceOvernightsCheck");
            }
        }

        public string ReduceOvernightsText
        {
            get { return this.reduceOvernightsText; }
            set
            {
                this.reduceOvernightsText = value;
                this.OnPropertyChanged("ReduceOvernightsText");
            }
        }

        public string SingleViaLocation
        {
            get { return this.singleViaLocation; }
            set
            {
                this.singleViaLocation = value;
                this.OnPropertyChanged("SingleViaLocation");
            }
        }

        /// <summary>
        /// Setting the object does not update SingleViaLocation, and setting the code does not
        /// update the object, so callers must keep the two in step themselves.
        /// </summary>
        public IataLocation SingleViaLocationObj
        {
            get { return this.singleViaLocationObj; }
            set
            {
                this.singleViaLocationObj = value;
                this.OnPropertyChanged("SingleViaLocationObj");
            }
        }

        public string DoubleViaLocation
        {
            get { return this.doubleViaLocation; }
            set
            {
                this.doubleViaLocation = value;
                this.OnPropertyChanged("DoubleViaLocation");
            }
        }

        public IataLocation DoubleViaLocationObj
        {
            get { return this.doubleViaLocationObj; }
            set
            {
                this.doubleViaLocationObj = value;
                this.OnPropertyChanged("DoubleViaLocationObj");
            }
        }

        public string CarrierIncludeExclude
        {
            get { return this.carrierIncludeExclude; }
            set
            {
                this.carrierIncludeExclude = value;
                this.OnPropertyChanged("CarrierIncludeExclude");
            }
        }

        public string SelectedCarrierValue
        {
            get { return this.selectedCarrierValue; }
            set
            {
                this.selectedCarrierValue = value;
                this.OnPropertyChanged("SelectedCarrierValue");
            }
        }

        public string TimeWindow
        {
            get { return this.timeWindow; }
            set
            {
                this.timeWindow = value;
                this.OnPropertyChanged("TimeWindow");
            }
        }

        public string AirAvailabilityBooingCode
        {
            get { return this.airAvailabilityBooingCode; }
            set
            {
                this.airAvailabilityBooingCode = value;
                // The name passed here must equal the property name, or bound views listening for
                // that name are never refreshed.
                this.OnPropertyChanged("AirAvailabilityBooingCode");
            }
        }

        /// <summary>
        /// Gives each connected leg its own copy of these options.
        /// </summary>
        public void ApplyToConnectedSegments(IList<IAirLegModel> connectedAirSegments)
        {
            // The list is passed straight through, so the result is the same as calling
            // ApplyModifiersToLegs directly.
            this.ApplyModifiersToLegs(connectedAirSegments);
        }

        /// <summary>
        /// Gives each leg its own copy of these options, so that a later edit of one leg does not
        /// reach the others.
        /// </summary>
        public void ApplyModifiersToLegs(IList<IAirLegModel> currentAirLegs)
        {
            foreach (var airLeg in currentAirLegs)
            {
                // DeepCopy runs once per leg, so three legs receive three distinct models. A null
                // list throws when enumerated, and an empty list changes nothing.
                airLeg.AirAvailabilityModifiers = this.DeepCopy<AirAvailabilityModifiersModel>();
            }
        }

        /// <summary>
        /// Gives a copy of these options to the legs of one search group only.
        /// </summary>
        public void ApplyToGroup(IList<IAirLegModel> currentAirLegs, SearchGroup currentSearchGroup)
        {
            // Legs are matched with SearchGroup.Equals, and ToList collects the matches before any
            // leg is changed. For example, legs in groups A, B and A give copies to the first and
            // third only, and the B leg keeps its current options.
            this.ApplyModifiersToLegs(currentAirLegs.Where(c => c.SearchGroup.Equals(currentSearchGroup)).ToList());
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when nobody has subscribed, which
            // is always the case just after deserialization.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
