/*
 * Builds a HotelInfo from one HotelProperty returned by a hotel search. It copies contact, rating,
 * availability and search-date fields, and derives the rest through private helpers. The display
 * name is title-cased, zero coordinates become null, and the compass heading becomes a one- or
 * two-letter code. The vendor's chain code is used to look up brand details in the reference
 * provider's brand dictionary. Whether a property is featured is read through a getter chosen once
 * in the constructor by reflection, so Create depends on that setup having run.
 */
using System;
using System.Globalization;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Factories
{
    /// <summary>
    /// Creates the instance of the <see cref="IHotelInfoFactory" /> which generates a <see cref="HotelInfo" /> based on the
    /// given <see cref="HotelProperty" />.
    /// </summary>
    public class HotelInfoFactory : IHotelInfoFactory
    {
        /// <summary>
        /// An en-US TextInfo with user overrides disabled (false), so title-casing does not follow
        /// the machine's own culture settings.
        /// </summary>
        private static readonly TextInfo RateTextInfo = (new CultureInfo("en-US", false)).TextInfo;

        private readonly IReferencesProvider referencesProvider;
        /// <summary>
        /// The indicator value that marks a property as featured; it is compared by exact,
        /// case-sensitive string equality.
        /// </summary>
        private const string IsFeaturedPropertyValue = "S";
        /// <summary>
        /// Set once by SetFeaturedPropertyGetter from the constructor and called by Create for
        /// every property.
        /// </summary>
        private Func<HotelProperty, bool> getIsFeaturedProperty;

        public HotelInfoFactory(IReferencesProvider referencesProvider)
        {
            this.referencesProvider = referencesProvider;
            // Must run before any Create call, because Create invokes the delegate directly.
            SetFeaturedPropertyGetter();
        }

        #region Implementation of IHotelInfoFactory

        /// <inheritdoc />
        public HotelInfo Create(HotelProperty property)
        {
            // A missing vendor gives an empty chain name and code; the empty code then matches
            // only brands whose ChainCode is also empty.
            var vendorCode = property.Vendor != null ? property.Vendor.Code : string.Empty;
            var vendorShortName = property.Vendor != null ? property.Vendor.ShortName : string.Empty;

            // Location is dereferenced here and in CreateLocationInfo, so every property passed in
            // must carry one.
            var contactInfo = new ContactInfo
            {
                CityName = property.Location.CityName,
                CityCode = property.Location.CityCode,
                Address = property.Address,
                CountryCode = property.Location.CountryCode,
                StateCode = property.Location.StateCode
            };

            // Only the PropertyIsAvailable state counts as available; any other availability value
            // gives false.
            return new HotelInfo
            {
                Contact = contactInfo,
                Rating = new RatingInfo
                {
                    NtmRating = property.NtmRating,
                    AaaRating = property.AaaRating,
                    TripAdvisorId = property.TripAdvisorId,
                    TripAdvisorRating = property.TripAdvisorScore,
                    TripAdvisorReviews = property.TripAdvisorNumberOfReview
                },
                IsAvailable = (property.Availability == HotelAvailability.PropertyIsAvailable),
                ShortName = GetHotelShortName(property),
                HotelId = property.PropertyIdentifier,
                Location = CreateLocationInfo(property),
                HotelChainName = vendorShortName,
                HotelChainCode = vendorCode,
                HotelBrandInfo = CreateHotelBrandInfo(referencesProvider.Brands, vendorCode),
                IsFeaturedProperty = getIsFeaturedProperty(property),
                LineNumber = property.LineNumber,
                SearchContext = new SearchContextInfo
                {
                    CheckinDate = property.CheckInDate,
                    CheckoutDate = property.CheckOutDate
                }
            };
        }

        #endregion

        /// <summary>
        /// Prefers LongName and falls back to ShortName when LongName is blank; a null ShortName
        /// gives an empty string. Lowercasing first lets ToTitleCase change all-caps words, which
        /// it would otherwise leave unchanged, so "GRAND PLAZA HOTEL" becomes "Grand Plaza Hotel".
        /// </summary>
        private static string GetHotelShortName(HotelProperty property)
        {
            var result = string.Empty;
            if (property != null)
            {
                result = !string.IsNullOrWhiteSpace(property.LongName)
                    ? RateTextInfo.ToTitleCase(property.LongName.ToLower())
                    : RateTextInfo.ToTitleCase(property.ShortName?.ToLower() ?? String.Empty);
            }

            return result;
        }

        private static LocationInfo CreateLocationInfo(HotelProperty property)
        {
            // Zero is read as "no coordinate", so a property at exactly 0.0 latitude or longitude
            // gets null for that value. Any distance unit other than Miles maps to Kilometers.
            var locationInfo = new LocationInfo
            {
                Latitude = property.Latitude == 0.0 ? (double?)null : property.Latitude,
                Longitude = property.Longitude == 0.0 ? (double?)null : property.Longitude,
                DistanceUnit = property.DistanceUnit == DistanceUnit.Miles ? DistanceUnits.Miles : DistanceUnits.Kilometers,
                LocationCode = property.Location.Code,
                Distance = property.Distance
            };

            // Maps the eight compass headings to their abbreviations; any other heading value
            // leaves Direction null.
            switch (property.Direction)
            {
                case CompassHeading.North:
                    locationInfo.Direction = "N";
                    break;
                case CompassHeading.Northeast:
                    locationInfo.Direction = "NE";
                    break;
                case CompassHeading.East:
                    locationInfo.Direction = "E";
                    break;
                case CompassHeading.Southeast:
                    locationInfo.Direction = "SE";
                    break;
                case CompassHeading.South:
                    locationInfo.Direction = "S";
                    break;
                case CompassHeading.Southwest:
                    locationInfo.Direction = "SW";
                    break;
                case CompassHeading.West:
                    locationInfo.Direction = "W";
                    break;
                case CompassHeading.Northwest:
                    locationInfo.Direction = "NW";
                    break;
                default:
                    locationInfo.Direction = null;
                    break;
            }

            return locationInfo;
        }

        /// <summary>
        /// Finds the first dictionary entry whose list holds a brand with the vendor's chain code,
        /// then returns the first matching brand in that list. It returns null when nothing matches
        /// or brands is null.
        /// </summary>
        private HotelBrandInfo CreateHotelBrandInfo(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<HotelBrandInfo>> brands, string vendorCode)
        {
            HotelBrandInfo brandInfo = null;
            var brand = brands?.FirstOrDefault(x => x.Value.Exists(y => y.ChainCode == vendorCode));
            // When no entry matches, FirstOrDefault yields a default pair whose Key is null, and
            // this check filters it out.
            if (!string.IsNullOrEmpty(brand?.Key))
            {
                // The returned object is the instance held in the provider's list, not a copy, so
                // any change made to it reaches that list.
                brandInfo = brand.Value.Value.FirstOrDefault(x => x.ChainCode == vendorCode);
                if (brandInfo != null && string.IsNullOrEmpty(brandInfo.ChainCode))
                {
                    brandInfo.ChainCode = vendorCode;
                }
            }
            return brandInfo;
        }

        /// <summary>
        /// Looks up a public string property named FeaturedPropertyIndicator on HotelProperty by
        /// reflection, so the code runs whether or not the referenced type declares it. When the
        /// property exists, a hotel is featured only if its value equals "S"; when it does not,
        /// every property is reported as not featured.
        /// </summary>
        private void SetFeaturedPropertyGetter()
        {
            var featuredPropertySinceV7337 = typeof(HotelProperty).GetProperty("FeaturedPropertyIndicator", typeof(string));

            if (featuredPropertySinceV7337 != null)
            {
                getIsFeaturedProperty = property => featuredPropertySinceV7337.GetValue(property, null) as string == IsFeaturedPropertyValue;
                return;
            }

            getIsFeaturedProperty = property => false;
        }
    }
}
