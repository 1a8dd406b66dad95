using Fenvato.TravelData.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents amenities information
    /// </summary>
    public class Amenities
    {
        #region Declaration
        /// <summary>
        /// The collection is lazily created by CommonHelper and exposed only through the read-only
        /// view.
        /// </summary>
        private ReadOnlyCollection<Amenity> _readAmenitiesText;
        private List<Amenity> _underlyingAmenitiesText;
        #endregion Declaration

        #region Property

        /// <summary>
        /// Gets the underlying Amenities for set operations
        /// </summary>
        private List<Amenity> UnderlyingAmenitiesText
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAmenitiesText, ref _readAmenitiesText);
                return _underlyingAmenitiesText;
            }
        }

        /// <summary>
        /// Gets the amenities text.
        /// </summary>
        /// <value>The amenities text.</value>
        public ReadOnlyCollection<Amenity> AmenitiesText
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAmenitiesText, ref _readAmenitiesText);
                return _readAmenitiesText;
            }
        }

        /// <summary>
        /// Gets/sets the key of the amenity.
        /// </summary>
        /// <value>The amenity key</value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets/sets the language code of the amenity.
        /// </summary>
        /// <value>The language code</value>
        public string LanguageCode { get; internal set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Adds a collection of amenity text message.
        /// Instantiates the AmenityText property if not instantiated.
        /// </summary>
        /// <param name="amenitiesText">The amenities text.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddAmenitiesText(ICollection<Amenity> amenitiesText)
        {
            Verify.ArgumentIsNotNull("amenitiesText", amenitiesText);

            // The count passed to the check is amenitiesText.Count, the number of items being
            // added to the current list.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<Amenity>(this.UnderlyingAmenitiesText, string.Empty, "AmenitiesText", amenitiesText.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingAmenitiesText.AddRange(amenitiesText);
            }
            return returnMessage;
        }

        #endregion Method

    }
}
