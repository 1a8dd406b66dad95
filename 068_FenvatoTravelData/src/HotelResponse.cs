using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents the response to a hotel availability request.
    /// </summary>
    public sealed class HotelResponse {
        /// <summary>
        /// Initializes a new instance of the HotelResponse class.
        /// </summary>
        internal HotelResponse() {
            // The list is created up front so Properties never wraps a null list.
            this.PropertyList = new List<HotelProperty>();
        }

        /// <summary>
        /// Gets the name of the city for which the properties were found.
        /// </summary>
        /// <example>TYO</example>
        public string ReferencePoint { get; internal set; }

        /// <summary>
        /// Gets the name of the city for which the properties were found.
        /// </summary>
        /// <example>WATERLOO</example>
        public string City { get; internal set; }

        /// <summary>
        /// Gets the name of the matching reference point.
        /// </summary>
        public string CityRefPointMatched { get; internal set; }

        /// <summary>
        /// Gets the distance unit for the hotel properties.
        /// </summary>
        public DistanceUnit DistanceUnit { get; internal set; }

        /// <summary>
        /// Gets a collection of hotel properties returned in response to a hotel availability request.
        /// </summary>
        public ReadOnlyCollection<HotelProperty> Properties {
            // The debugger skips this getter, since it only wraps the list.
            [System.Diagnostics.DebuggerStepThrough]
            get {
                // A new read-only wrapper is made on each call, over the same live list.
                return this.PropertyList.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets a collection records that represent the locations for which a car rental
        /// was obtained.
        /// </summary>
        public ReadOnlyCollection<Place> Places { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether there are more properties or rooms available.
        /// </summary>
        public bool AdditionalResultsAvailable { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance of the HotelResponse class is from the
        /// availability response.
        /// </summary>
        /// <remarks>Relevant to the GetHotelRateAvailabilityResponse message.</remarks>
        public bool InsideAvailabilityResponse { get; internal set; }

        /// <summary>
        /// Gets the Travel Screen Preferences.
        /// </summary>
        public TravelScreenPreferences TravelScreenPreferences { get; internal set; }

        /// <summary>
        /// Gets the Advertising Headlines.
        /// </summary>
        public ReadOnlyCollection<string> AdvertisingHeadlines { get; internal set; }

        /// <summary>
        /// Gets or sets the Error Messages.
        /// </summary>
        public ReadOnlyCollection<string> ErrorMessages {
            get { 
                return _errorMessages; 
            }
            internal set { 
                _errorMessages = value; 
            }
        }

        /// <summary>
        /// Gets or sets the Header Alert message.
        /// </summary>
        public string HeaderAlertMessage {
            get { 
                return _headerAlertMessage; 
            }
            internal set { 
                _headerAlertMessage = value; 
            }
        }

        /// <summary>
        /// Declare  _headerAlertMessage var.
        /// </summary>
        private string _headerAlertMessage;

        /// <summary>
        /// Declare  _errorMessages var.
        /// </summary>
        private ReadOnlyCollection<string> _errorMessages;
        internal List<HotelProperty> PropertyList { get; set; }

        /// <summary>
        /// Kept internal for follow-up requests that fetch more properties.
        /// </summary>
        internal string MoreTokenText { get; set; }
    }
}
