/*
 * Holds the JSON data-transfer models for an HCP hotel content API, mapped with Newtonsoft.Json
 * attributes. Two request types are built from domain input through their constructors: a geo
 * search from `ISearchParameters` plus a GDS code, and a hotel-info list from a collection of
 * `IHotelIdentifier`. Their replies are read into `HcpApiGeoSearchResponse` and
 * `HcpApiGetHotelInfoListResponse`, and the remaining classes form the nested content tree those
 * replies carry. Many JSON lists arrive wrapped in an object holding one array, which is why
 * single-array wrapper classes appear. Most flags and counts are nullable, so a key missing from
 * the payload stays null instead of turning into false or 0.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Distribution;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// Used in both directions: as the search radius written into a geo search request, and as each
    /// result's distance read back from the geo search response.
    /// </summary>
    internal class HcpApiDistance
    {
        #region Properties

        /// <summary>
        /// Non-nullable, so a payload without "value" deserializes to 0, and that cannot be told
        /// apart from a real zero distance.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public decimal Value { get; set; }

        /// <summary>
        /// On the request side this holds one of the two `DistanceUnitsConstants` values chosen in
        /// the `HcpApiGeoSearchRequest` constructor; on the response side it is whatever text the
        /// service sends.
        /// </summary>
        [JsonProperty(PropertyName = "unit")]
        public string Unit { get; set; }

        #endregion
    }

    /// <summary>
    /// Uses camelCase JSON keys, while most content classes below use PascalCase keys; the
    /// attribute string is the exact name written on serialization, so it must match the service's
    /// spelling.
    /// </summary>
    public class HcpApiDistribSystem
    {
        #region Properties

        [JsonProperty(PropertyName = "companyName")]
        public HcpApiCompanyName CompanyName { get; set; }

        [JsonProperty(PropertyName = "chainCode")]
        public string ChainCode { get; set; }

        [JsonProperty(PropertyName = "brandCode")]
        public string BrandCode { get; set; }

        [JsonProperty(PropertyName = "hotelCode")]
        public string HotelCode { get; set; }

        [JsonProperty(PropertyName = "hotelCityCode")]
        public string HotelCityCode { get; set; }

        [JsonProperty(PropertyName = "hotelName")]
        public string HotelName { get; set; }

        [JsonProperty(PropertyName = "hotelCodeContext")]
        public string HotelCodeContext { get; set; }

        [JsonProperty(PropertyName = "chainName")]
        public string ChainName { get; set; }

        [JsonProperty(PropertyName = "brandName")]
        public string BrandName { get; set; }

        [JsonProperty(PropertyName = "areaID")]
        public string AreaID { get; set; }

        /// <summary>
        /// Nullable, so an omitted "removal" key is distinguishable from an explicit false.
        /// </summary>
        [JsonProperty(PropertyName = "removal")]
        public bool? Removal { get; set; }
        #endregion
    }

    /// <summary>
    /// Wrapper matching the nested shape {"distribSystem":[...]}; the array is null when the key is
    /// absent and empty when the service sends [].
    /// </summary>
    public class HcpApiDistribSystems
    {
        #region Properties

        [JsonProperty(PropertyName = "distribSystem")]
        public HcpApiDistribSystem[] DistribSystem { get; set; }
        #endregion
    }

    /// <summary>
    /// Start, duration and end are kept as raw strings; nothing here parses them into dates or time
    /// spans, so consumers must do that and handle malformed text.
    /// </summary>
    public class HcpApiEffectivePeriod
    {
        #region Properties

        [JsonProperty(PropertyName = "StartPeriod")]
        public string StartPeriod { get; set; }

        [JsonProperty(PropertyName = "Duration")]
        public string Duration { get; set; }

        [JsonProperty(PropertyName = "EndPeriod")]
        public string EndPeriod { get; set; }
        #endregion
    }

    public class HcpApiEffectivePeriods
    {
        #region Properties

        [JsonProperty(PropertyName = "EffectivePeriod")]
        public HcpApiEffectivePeriod[] EffectivePeriod { get; set; }
        #endregion
    }

    /// <summary>
    /// `ShareSynchInd` and `ShareMarketInd` stay as strings while `DefaultInd` and `Removal` are
    /// nullable booleans, so each follows the JSON type the payload uses for that key.
    /// </summary>
    public class HcpApiEmail
    {
        #region Properties

        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }

        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }

        [JsonProperty(PropertyName = "ShareSynchInd")]
        public string ShareSynchInd { get; set; }

        [JsonProperty(PropertyName = "ShareMarketInd")]
        public string ShareMarketInd { get; set; }

        [JsonProperty(PropertyName = "DefaultInd")]
        public bool? DefaultInd { get; set; }

        [JsonProperty(PropertyName = "EmailType")]
        public string EmailType { get; set; }

        /// <summary>
        /// The C# name is `Rph` but the JSON key is "RPH"; renaming the property is harmless as
        /// long as the attribute string stays.
        /// </summary>
        [JsonProperty(PropertyName = "RPH")]
        public string Rph { get; set; }

        [JsonProperty(PropertyName = "Remark")]
        public string Remark { get; set; }
        #endregion
    }

    public class HcpApiEmails
    {
        #region Properties

        [JsonProperty(PropertyName = "Email")]
        public HcpApiEmail[] Email { get; set; }
        #endregion
    }

    /// <summary>
    /// All three members are plain strings, including `Dow`; no day-of-week or date conversion
    /// happens in this class.
    /// </summary>
    public class HcpApiEndDateWindow
    {
        #region Properties

        [JsonProperty(PropertyName = "EarliestDate")]
        public string EarliestDate { get; set; }

        [JsonProperty(PropertyName = "LatestDate")]
        public string LatestDate { get; set; }

        [JsonProperty(PropertyName = "Dow")]
        public string Dow { get; set; }
        #endregion
    }

    /// <summary>
    /// The set of available facilities at the hotel: guest rooms, meeting rooms and restaurants.
    /// </summary>
    public class HcpApiFacilityInfo
    {
        #region Properties

        /// <summary>
        /// The JSON key "GuestRooms" maps to a wrapper object, and the actual room list sits one
        /// level deeper in `HcpApiGuestRooms.GuestRooms`.
        /// </summary>
        [JsonProperty(PropertyName = "GuestRooms")]
        public HcpApiGuestRooms GuestRooms { get; set; }

        /// <summary>
        /// Typed as `HcpApiMeetingRoom` rather than a list wrapper, so the "MeetingRooms" key is
        /// read as a single object.
        /// </summary>
        [JsonProperty(PropertyName = "MeetingRooms")]
        public HcpApiMeetingRoom MeetingRooms { get; set; }

        [JsonProperty(PropertyName = "Restaurants")]
        public HcpApiRestaurants Restaurants { get; set; }

        /// <summary>
        /// Carries no `JsonProperty` attribute, so Newtonsoft uses the C# name "LastUpdated" as the
        /// key; renaming this property changes the wire name.
        /// </summary>
        public string LastUpdated { get; set; }
        #endregion
    }

    public class HcpApiFeature
    {
        #region Properties

        /// <summary>
        /// Charge and multimedia details are nested objects that stay null when the feature entry
        /// omits them.
        /// </summary>
        [JsonProperty(PropertyName = "Charge")]
        public HcpApiCharge Charge { get; set; }

        [JsonProperty(PropertyName = "MultimediaDescriptions")]
        public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }

        [JsonProperty(PropertyName = "DescriptiveText")]
        public string DescriptiveText { get; set; }

        [JsonProperty(PropertyName = "AccessibleCode")]
        public string AccessibleCode { get; set; }

        [JsonProperty(PropertyName = "SecurityCode")]
        public string SecurityCode { get; set; }

        [JsonProperty(PropertyName = "ExistsCode")]
        public string ExistsCode { get; set; }

        [JsonProperty(PropertyName = "ProximityCode")]
        public string ProximityCode { get; set; }

        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }

        /// <summary>
        /// Nullable like the other `Removal` flags in this file, so absent, true and false stay
        /// three separate states.
        /// </summary>
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }

        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }
        #endregion
    }

    public class HcpApiFeatures
    {
        #region Properties

        /// <summary>
        /// Wrapper for {"Feature":[...]}; consumers must null-check both this object and the array.
        /// </summary>
        [JsonProperty(PropertyName = "Feature")]
        public HcpApiFeature[] Feature { get; set; }
        #endregion
    }

    public class HcpApiFeePolicies
    {
        #region Properties

        [JsonProperty(PropertyName = "FeePolicy")]
        public HcpApiFeePolicy[] FeePolicy { get; set; }
        #endregion
    }

    /// <summary>
    /// One fee rule, with amounts and percentages kept as text beside a separate `DecimalPlaces`;
    /// nothing in this class combines or converts them into numbers.
    /// </summary>
    public class HcpApiFeePolicy
    {
        #region Properties

        [JsonProperty(PropertyName = "TaxInclusive")]
        public bool? TaxInclusive { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "Percent")]
        public string Percent { get; set; }

        [JsonProperty(PropertyName = "Amount")]
        public string Amount { get; set; }

        [JsonProperty(PropertyName = "CurrencyCode")]
        public string CurrencyCode { get; set; }

        [JsonProperty(PropertyName = "DecimalPlaces")]
        public int? DecimalPlaces { get; set; }

        [JsonProperty(PropertyName = "EffectiveDate")]
        public string EffectiveDate { get; set; }

        [JsonProperty(PropertyName = "ExpireDate")]
        public string ExpireDate { get; set; }

        [JsonProperty(PropertyName = "ExpireDateExclusiveIndicator")]
        public bool? ExpireDateExclusiveIndicator { get; set; }

        [JsonProperty(PropertyName = "MandatoryIndicator")]
        public bool? MandatoryIndicator { get; set; }

        [JsonProperty(PropertyName = "RPH")]
        public string RPH { get; set; }

        [JsonProperty(PropertyName = "ChargeUnit")]
        public string ChargeUnit { get; set; }

        [JsonProperty(PropertyName = "ChargeFrequency")]
        public string ChargeFrequency { get; set; }

        /// <summary>
        /// The exemption and maximum counters are nullable ints, so absent values stay null rather
        /// than 0; a JSON value that is not an integer makes deserialization fail.
        /// </summary>
        [JsonProperty(PropertyName = "ChargeUnitExempt")]
        public int? ChargeUnitExempt { get; set; }

        [JsonProperty(PropertyName = "ChargeFrequencyExempt")]
        public int? ChargeFrequencyExempt { get; set; }

        [JsonProperty(PropertyName = "MaxChargeUnitApplies")]
        public int? MaxChargeUnitApplies { get; set; }

        /// <summary>
        /// The lowercase "f" in "MaxChargefrequencyApplies" is the key as mapped; the property name
        /// simply mirrors it.
        /// </summary>
        [JsonProperty(PropertyName = "MaxChargefrequencyApplies")]
        public int? MaxChargefrequencyApplies { get; set; }

        [JsonProperty(PropertyName = "TaxableIndicator")]
        public bool? TaxableIndicator { get; set; }
        #endregion
    }

    public class HcpApiGdsInfo
    {
        #region Properties

        [JsonProperty(PropertyName = "MasterChainCode")]
        public string MasterChainCode { get; set; }
        #endregion
    }

    /// <summary>
    /// Reply to `HcpApiGeoSearchRequest`; each element of `SearchResults` pairs a property identity
    /// with its distance.
    /// </summary>
    internal class HcpApiGeoSearchResponse
    {
        #region Properties

        [JsonProperty(PropertyName = "searchResults")]
        public HcpApiGeoSearchResponseListItem[] SearchResults { get; set; }

        /// <summary>
        /// Non-nullable int, so a body without "httpStatusCode" leaves it at 0.
        /// </summary>
        [JsonProperty(PropertyName = "httpStatusCode")]
        public int HttpStatusCode { get; set; }
        #endregion
    }

    /// <summary>
    /// Built in one step from the caller's search parameters; the public setters still let the
    /// three serialized members be overwritten before sending.
    /// </summary>
    internal class HcpApiGeoSearchRequest
    {
        #region Constructors

        public HcpApiGeoSearchRequest(ISearchParameters searchParameters, string gdsCode)
        {
            // Reads `searchParameters` without a null check, so a null argument throws
            // `NullReferenceException` here before any other member is set.
            Position = new HcpApiCoordinate(searchParameters.GeoCoordinatesForSearch);

            // When no distance parameters are supplied, `Radius` stays null, and how it is written
            // then depends on the serializer's null-value handling.
            if (searchParameters.DistanceParameters != null)
            {
                // Example: `MaxDistance` 25 with `UseKilometers` true yields Value 25 and Unit
                // `DistanceUnitsConstants.Kilometers`; with `UseKilometers` false the same 25 is
                // sent in miles, with no conversion of the number.
                Radius = new HcpApiDistance
                {
                    Value = (decimal)searchParameters.DistanceParameters.MaxDistance,
                    Unit =
                    searchParameters.DistanceParameters.UseKilometers
                    ? DistanceUnitsConstants.Kilometers
                    : DistanceUnitsConstants.Miles
                };
            }

            // The GDS code is passed through unchanged and may be null; it is written under the
            // key "GDS".
            GdsCode = gdsCode;
        }
        #endregion

        #region Properties

        [JsonProperty(PropertyName = "GDS")]
        public string GdsCode { get; set; }

        [JsonProperty(PropertyName = "position")]
        public HcpApiCoordinate Position { get; set; }

        [JsonProperty(PropertyName = "radius")]
        public HcpApiDistance Radius { get; set; }
        #endregion
    }

    /// <summary>
    /// One geo search hit, carrying two separate property-number strings under "propertyNumber" and
    /// "propertyNumber1P"; nothing here relates one to the other.
    /// </summary>
    internal class HcpApiGeoSearchResponseListItem
    {
        #region Properties

        [JsonProperty(PropertyName = "chainCode")]
        public string ChainCode { get; set; }

        [JsonProperty(PropertyName = "propertyNumber")]
        public string PropertyNumber { get; set; }

        [JsonProperty(PropertyName = "propertyNumber1P")]
        public string PropertyNumber1P { get; set; }

        /// <summary>
        /// Reuses `HcpApiDistance`, so a missing "value" inside it reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "distance")]
        public HcpApiDistance Distance { get; set; }

        [JsonProperty(PropertyName = "hotelName")]
        public string HotelName { get; set; }
        #endregion
    }

    /// <summary>
    /// Marked as excluded from code coverage, so tests that exercise this constructor do not count
    /// toward coverage figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HcpApiGetHotelInfoListRequest
    {
        #region Constructors

        public HcpApiGetHotelInfoListRequest(
            ICollection<IHotelIdentifier> hotelIdentifiers,
            string imageSizeCode,
            string gdsCode,
            string contentProfile)
        {
            // Projects each identifier into a chain code and property number pair, in the
            // collection's enumeration order; an empty collection gives an empty array, and a null
            // one makes `Select` throw `ArgumentNullException`.
            PropertyIds = hotelIdentifiers.Select(
                t => new HcpApiPropertyIdentifier { ChainCode = t.HotelChain, PropertyNumber = t.PropertyIdentifier }).ToArray();
            // The image size code, GDS code and content profile are copied as given without
            // validation, so nulls pass straight into the serialized request.
            ImagesSizeCode = imageSizeCode;
            GdsCode = gdsCode;
            ContentProfile = contentProfile;
        }
        #endregion

        #region Properties

        [JsonProperty(PropertyName = "imagesSizeCode")]
        public string ImagesSizeCode { get; set; }

        [JsonProperty(PropertyName = "propertyIds")]
        public HcpApiPropertyIdentifier[] PropertyIds { get; set; }

        [JsonProperty(PropertyName = "GDS")]
        public string GdsCode { get; set; }

        [JsonProperty(PropertyName = "contentProfile")]
        public string ContentProfile { get; set; }
        #endregion
    }

    /// <summary>
    /// Reply to `HcpApiGetHotelInfoListRequest`; `HttpStatusCode` reads 0 when the body omits it.
    /// </summary>
    public class HcpApiGetHotelInfoListResponse
    {
        #region Properties

        [JsonProperty(PropertyName = "searchResults")]
        public HcpApiPropertyDetailListItem[] SearchResults { get; set; }

        [JsonProperty(PropertyName = "httpStatusCode")]
        public int HttpStatusCode { get; set; }
        #endregion
    }

    /// <summary>
    /// One guarantee or payment rule, holding accepted payments, amount or percent, deadlines,
    /// descriptions and per-day applicability.
    /// </summary>
    public class HcpApiGuaranteePayment
    {
        #region Properties

        [JsonProperty(PropertyName = "AcceptedPayments")]
        public HcpApiAcceptedPayments AcceptedPayments { get; set; }

        [JsonProperty(PropertyName = "AmountPercent")]
        public HcpApiAmountPercent AmountPercent { get; set; }

        [JsonProperty(PropertyName = "Deadline")]
        public HcpApiDeadline[] Deadline { get; set; }

        [JsonProperty(PropertyName = "Description")]
        public HcpApiParagraphType[] Description { get; set; }

        [JsonProperty(PropertyName = "address")]
        public HcpApiAddress[] Address { get; set; }

        [JsonProperty(PropertyName = "TPA_Extensions")]
        public HcpApiTpaExtensions TpaExtensions { get; set; }

        [JsonProperty(PropertyName = "RetributionType")]
        public string RetributionType { get; set; }

        [JsonProperty(PropertyName = "PaymentCode")]
        public string PaymentCode { get; set; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "GuaranteeCode")]
        public string GuaranteeCode { get; set; }

        [JsonProperty(PropertyName = "GuaranteeType")]
        public string GuaranteeType { get; set; }

        [JsonProperty(PropertyName = "HoldTime")]
        public string HoldTime { get; set; }

        [JsonProperty(PropertyName = "NoCardHolderInfoReqInd")]
        public bool? NoCardHolderInfoReqInd { get; set; }

        [JsonProperty(PropertyName = "NameInd")]
        public bool? NameInd { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft stores whatever token arrives (for example a boolean, a
        /// string or a nested `JToken`), and readers must check the runtime type before using it.
        /// </summary>
        [JsonProperty(PropertyName = "AddressInd")]
        public object AddressInd { get; set; }

        [JsonProperty(PropertyName = "PhoneInd")]
        public bool? PhoneInd { get; set; }

        [JsonProperty(PropertyName = "InterbankNbrInd")]
        public bool? InterbankNbrInd { get; set; }

        [JsonProperty(PropertyName = "RoomTypeCode")]
        public string RoomTypeCode { get; set; }

        [JsonProperty(PropertyName = "InfoSource")]
        public string InfoSource { get; set; }

        [JsonProperty(PropertyName = "NonRefundableIndicator")]
        public bool? NonRefundableIndicator { get; set; }

        [JsonProperty(PropertyName = "PolicyCode")]
        public string PolicyCode { get; set; }

        /// <summary>
        /// The seven day flags are independent nullable booleans, with keys spelled as the service
        /// sends them (note "Weds" and "Thur"); null means the day was not stated.
        /// </summary>
        [JsonProperty(PropertyName = "Mon")]
        public bool? Mon { get; set; }

        [JsonProperty(PropertyName = "Tue")]
        public bool? Tue { get; set; }

        [JsonProperty(PropertyName = "Weds")]
        public bool? Weds { get; set; }

        [JsonProperty(PropertyName = "Thur")]
        public bool? Thur { get; set; }

        [JsonProperty(PropertyName = "Fri")]
        public bool? Fri { get; set; }

        [JsonProperty(PropertyName = "Sat")]
        public bool? Sat { get; set; }

        [JsonProperty(PropertyName = "Sun")]
        public bool? Sun { get; set; }

        /// <summary>
        /// `Start`, `Duration` and `End` are unparsed strings, like the effective-period fields
        /// above.
        /// </summary>
        [JsonProperty(PropertyName = "Start")]
        public string Start { get; set; }

        [JsonProperty(PropertyName = "Duration")]
        public string Duration { get; set; }

        [JsonProperty(PropertyName = "End")]
        public string End { get; set; }
        #endregion
    }

    /// <summary>
    /// Wraps the guarantee payment array together with its own `Removal` flag, which applies to the
    /// policy as a whole.
    /// </summary>
    public class HcpApiGuaranteePaymentPolicy
    {
        #region Properties

        [JsonProperty(PropertyName = "GuaranteePayment")]
        public HcpApiGuaranteePayment[] GuaranteePayment { get; set; }

        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
        #endregion
    }

    /// <summary>
    /// The JSON key "GuestRoom" is singular while the C# property is `GuestRooms`; the attribute is
    /// what binds them.
    /// </summary>
    public class HcpApiGuestRooms
    {
        #region Properties

        [JsonProperty(PropertyName = "GuestRoom")]
        public HcpApiGuestRoom[] GuestRooms { get; set; }

        [JsonProperty(PropertyName = "MaxOccupancy")]
        public int? MaxOccupancy { get; set; }
        #endregion
    }

    public class HcpApiGuestRoomAmenities
    {
        #region Properties

        [JsonProperty(PropertyName = "Amenity")]
        public HcpApiAmenity[] Amenity { get; set; }
        #endregion
    }

    /// <summary>
    /// Inherits `Code`, `ExistsCode`, `CodeDetail` and `Removal` from `HcpApiBaseCategory`; its
    /// `Quantity` is a string, unlike the nullable int `Quantity` on `HcpApiGuestRoom`.
    /// </summary>
    public class HcpApiGuestRoomInfo : HcpApiBaseCategory
    {
        #region Properties

        [JsonProperty(PropertyName = "RateRanges")]
        public string RateRanges { get; set; }

        [JsonProperty(PropertyName = "MultimediaDescriptions")]
        public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }

        [JsonProperty(PropertyName = "DescriptiveText")]
        public string DescriptiveText { get; set; }

        [JsonProperty(PropertyName = "Quantity")]
        public string Quantity { get; set; }
        #endregion
    }

    /// <summary>
    /// One room type with its features, amenities, occupancy limits and codes.
    /// </summary>
    public class HcpApiGuestRoom
    {

        #region Properties

        [JsonProperty(PropertyName = "TypeRoom")]
        public HcpApiTypeRoom[] TypeRoom { get; set; }

        [JsonProperty(PropertyName = "Features")]
        public HcpApiFeatures Features { get; set; }

        /// <summary>
        /// `Amenities`, `MultimediaDescriptions`, `MaxAdultOccupancy` and `MaxChildOccupancy` are
        /// public fields, not properties; Newtonsoft maps both the same way, but code that reflects
        /// only over properties will not see these four.
        /// </summary>
        [JsonProperty(PropertyName = "Amenities")]
        public HcpApiGuestRoomAmenities Amenities;

        [JsonProperty(PropertyName = "MultimediaDescriptions")]
        public HcpApiMultimediaDescriptions MultimediaDescriptions;

        [JsonProperty(PropertyName = "DescriptiveText")]
        public string DescriptiveText { get; set; }

        [JsonProperty(PropertyName = "RoomTypeName")]
        public string RoomTypeName { get; set; }

        [JsonProperty(PropertyName = "Composite")]
        public bool? Composite { get; set; }

        [JsonProperty(PropertyName = "Quality")]
        public string Quality { get; set; }

        /// <summary>
        /// `MaxOccupancy` and the adult and child limits are separate nullable values, and nothing
        /// here checks that they add up.
        /// </summary>
        [JsonProperty(PropertyName = "MaxOccupancy")]
        public int? MaxOccupancy { get; set; }

        [JsonProperty(PropertyName = "MaxAdultOccupancy")]
        public int? MaxAdultOccupancy;

        [JsonProperty(PropertyName = "MaxChildOccupancy")]
        public int? MaxChildOccupancy;

        [JsonProperty(PropertyName = "NonsmokingQuantity")]
        public int? NonsmokingQuantity { get; set; }

        [JsonProperty(PropertyName = "Sort")]
        public int? Sort { get; set; }

        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }

        [JsonProperty(PropertyName = "URI")]
        public string URI { get; set; }

        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "CodeContext")]
        public string CodeContext { get; set; }

        [JsonProperty(PropertyName = "Quantity")]
        public int? Quantity { get; set; }

        #endregion
    }

    /// <summary>
    /// Shared base that adds the code and removal members to derived categories such as
    /// `HcpApiGuestRoomInfo`; the inherited JSON keys are serialized as part of the derived object.
    /// </summary>
    public class HcpApiBaseCategory
    {
        #region Properties

        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "ExistsCode")]
        public string ExistsCode { get; set; }

        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }

        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
        #endregion
    }
}
