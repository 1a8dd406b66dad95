/*
 * Plain data classes that Newtonsoft.Json fills from and writes back to a nested hotel content
 * JSON document; they hold no logic, shared state or required call order. The root
 * HcpApiHotelDescriptiveContent carries top-level codes and names, and links to nested objects
 * such as HcpApiHotelInfo, which lead down to wrapper classes like HcpApiHotelInfoCodes,
 * HcpApiImageItems and HcpApiLanguages. Each wrapper holds one array member, and that member adds
 * the extra object level in the JSON. Every member has an explicit JsonProperty name, so the wire
 * keys keep their mixed camelCase and PascalCase spelling. Value types are nullable, so an absent
 * key reads back as null rather than a default such as 0 or false.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// Root object of the content payload. Members inherited from HcpApiPeriod are also public
    /// members, so the serializer reads and writes them together with the ones declared here.
    /// </summary>
    public class HcpApiHotelDescriptiveContent : HcpApiPeriod
    {
        /// <summary>
        /// The explicit PropertyName fixes the JSON key. Renaming the C# property leaves the wire
        /// format as it is, but editing this string changes which key is read and written.
        /// </summary>
        [JsonProperty(PropertyName = "DestinationSystemsCode")]
        public string DestinationSystemsCode { get; set; }

        /// <summary>
        /// Nested objects like this stay null when their key is missing or explicitly null, so
        /// callers must null-check before drilling into HotelInfo.Descriptions and similar paths.
        /// </summary>
        [JsonProperty(PropertyName = "hotelInfo")]
        public HcpApiHotelInfo HotelInfo { get; set; }

        [JsonProperty(PropertyName = "facilityInfo")]
        public HcpApiFacilityInfo FacilityInfo { get; set; }

        [JsonProperty(PropertyName = "policies")]
        public HcpApiPolicies Policies { get; set; }

        [JsonProperty(PropertyName = "areaInfo")]
        public HcpApiAreaInfo AreaInfo { get; set; }

        [JsonProperty(PropertyName = "affiliationInfo")]
        public HcpApiAffiliationInfo AffiliationInfo { get; set; }

        [JsonProperty(PropertyName = "multimediaDescriptions")]
        public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }

        [JsonProperty(PropertyName = "contactInfos")]
        public HcpApiContactInfos ContactInfos { get; set; }

        /// <summary>
        /// The key keeps its underscore form ("GDS_Info"), unlike the C# name GdsInfo. The
        /// attribute is the only thing that links the two.
        /// </summary>
        [JsonProperty(PropertyName = "GDS_Info")]
        public HcpApiGdsInfo GdsInfo { get; set; }
        
        /// <summary>
        /// Typed as object, so Newtonsoft builds a JObject, a JArray or a primitive value depending
        /// on the JSON shape. Callers must inspect that runtime type before using it.
        /// </summary>
        [JsonProperty(PropertyName = "Viewerships")]
        public object Viewerships { get; set; }
        
        [JsonProperty(PropertyName = "EffectivePeriods")]
        public HcpApiEffectivePeriods EffectivePeriods { get; set; }
        
        [JsonProperty(PropertyName = "TPA_Extensions")]
        public HcpApiTpaExtensions TpaExtensions { get; set; }
        
        /// <summary>
        /// Language, time zone, unit and currency codes are kept as the raw text from the payload.
        /// Nothing here validates them or converts them to enums or TimeZoneInfo.
        /// </summary>
        [JsonProperty(PropertyName = "languageCode")]
        public string LanguageCode { get; set; }
        
        [JsonProperty(PropertyName = "timeZone")]
        public string TimeZone { get; set; }
        
        [JsonProperty(PropertyName = "DistanceUnitOfMeasureCode")]
        public string DistanceUnitOfMeasureCode { get; set; }
        
        [JsonProperty(PropertyName = "AreaUnitOfMeasureCode")]
        public string AreaUnitOfMeasureCode { get; set; }
        
        [JsonProperty(PropertyName = "WeightUnitOfMeasureCode")]
        public string WeightUnitOfMeasureCode { get; set; }
        
        [JsonProperty(PropertyName = "currencyCode")]
        public string CurrencyCode { get; set; }
        
        /// <summary>
        /// Nullable decimal, so a missing "decimalPlaces" key is null and can be told apart from an
        /// explicit 0.
        /// </summary>
        [JsonProperty(PropertyName = "decimalPlaces")]
        public decimal? DecimalPlaces { get; set; }
        
        /// <summary>
        /// UnitOfMeasureQuantity, UnitOfMeasure and UnitOfMeasureCode travel as a loose trio.
        /// Nothing here ties them together or checks that they agree.
        /// </summary>
        [JsonProperty(PropertyName = "UnitOfMeasureQuantity")]
        public decimal? UnitOfMeasureQuantity { get; set; }
        
        [JsonProperty(PropertyName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        
        [JsonProperty(PropertyName = "UnitOfMeasureCode")]
        public string UnitOfMeasureCode { get; set; }
        
        /// <summary>
        /// Echo token carried as text only. Nothing in these classes reads it or requests further
        /// data with it.
        /// </summary>
        [JsonProperty(PropertyName = "MoreDataEchoToken")]
        public string MoreDataEchoToken { get; set; }
        
        [JsonProperty(PropertyName = "chainCode")]
        public string ChainCode { get; set; }
        
        [JsonProperty(PropertyName = "brandCode")]
        public string BrandCode { get; set; }
        
        [JsonProperty(PropertyName = "hotelCode")]
        public string HotelCode { get; set; }
        
        [JsonProperty(PropertyName = "HotelCityCode")]
        public string HotelCityCode { get; set; }
        
        [JsonProperty(PropertyName = "hotelName")]
        public string HotelName { get; set; }
        
        [JsonProperty(PropertyName = "hotelCodeContext")]
        public string HotelCodeContext { get; set; }
        
        [JsonProperty(PropertyName = "chainName")]
        public string ChainName { get; set; }
        
        [JsonProperty(PropertyName = "brandName")]
        public string BrandName { get; set; }
        
        /// <summary>
        /// Like Viewerships, this is an untyped object. Its runtime type depends entirely on what
        /// the JSON holds under "AreaID".
        /// </summary>
        [JsonProperty(PropertyName = "AreaID")]
        public object AreaID { get; set; }
        
        /// <summary>
        /// Also untyped. A JSON true arrives as a boxed bool, while an object or array arrives as a
        /// JToken subtype.
        /// </summary>
        [JsonProperty(PropertyName = "Overwrite")]
        public object Overwrite { get; set; }
    }
    
    /// <summary>
    /// Hotel-level detail. It derives from HcpApiOperationScheduleBase, whose public members are
    /// serialized alongside these.
    /// </summary>
    public class HcpApiHotelInfo : HcpApiOperationScheduleBase
    {
        /// <summary>
        /// The hotel name is an object, HcpApiHotelName, not a string, even though the root also
        /// has a plain string hotelName.
        /// </summary>
        [JsonProperty(PropertyName = "HotelName")]
        public HcpApiHotelName HotelName { get; set; }
        
        [JsonProperty(PropertyName = "ClosedSeasons")]
        public HcpApiClosedSeasons ClosedSeasons { get; set; }
        
        [JsonProperty(PropertyName = "RelativePositions")]
        public HcpApiRelativePositions RelativePositions { get; set; }
        
        [JsonProperty(PropertyName = "CategoryCodes")]
        public HcpApiCategoryCodes CategoryCodes { get; set; }
        
        [JsonProperty(PropertyName = "Descriptions")]
        public HcpApiDescriptions Descriptions { get; set; }
        
        [JsonProperty(PropertyName = "HotelInfoCodes")]
        public HcpApiHotelInfoCodes HotelInfoCodes { get; set; }
        
        [JsonProperty(PropertyName = "Position")]
        public HcpApiPosition Position { get; set; }
        
        /// <summary>
        /// Maps the "Services" key to a single HcpApiService object. A JSON array under this key
        /// does not fit the declared type and fails to deserialize.
        /// </summary>
        [JsonProperty(PropertyName = "Services")]
        public HcpApiService Services { get; set; }
        
        [JsonProperty(PropertyName = "WeatherInfos")]
        public HcpApiWeatherInfos WeatherInfos { get; set; }

        [JsonProperty(PropertyName = "OwnershipManagementInfos")]
        public HcpApiOwnershipManagementInfos OwnershipManagementInfos { get; set; }

        [JsonProperty(PropertyName = "Languages")]
        public HcpApiLanguages Languages { get; set; }

        /// <summary>
        /// WhenBuilt and LastUpdated stay as text. Any date parsing and format handling is left to
        /// the caller.
        /// </summary>
        [JsonProperty(PropertyName = "WhenBuilt")]
        public string WhenBuilt { get; set; }

        [JsonProperty(PropertyName = "LastUpdated")]
        public string LastUpdated { get; set; }

        [JsonProperty(PropertyName = "AreaWeather")]
        public string AreaWeather { get; set; }
        
        [JsonProperty(PropertyName = "InterfaceCompliance")]
        public string InterfaceCompliance { get; set; }
        
        [JsonProperty(PropertyName = "PMSSystem")]
        public string PmsSystem { get; set; }
        
        [JsonProperty(PropertyName = "HotelStatus")]
        public string HotelStatus { get; set; }
       
        [JsonProperty(PropertyName = "HotelStatusCode")]
        public string HotelStatusCode { get; set; }
        
        [JsonProperty(PropertyName = "TaxID")]
        public string TaxID { get; set; }
        
        /// <summary>
        /// Nullable bool: absent means unknown (null), which is distinct from an explicit false.
        /// </summary>
        [JsonProperty(PropertyName = "DaylightSavingIndicator")]
        public bool? DaylightSavingIndicator { get; set; }
        
        [JsonProperty(PropertyName = "ISO9000CertifiedInd")]
        public bool? Iso9000CertifiedInd { get; set; }
    }
    
    /// <summary>
    /// One coded hotel attribute, an item of the HcpApiHotelInfoCodes.HotelInfoCode array.
    /// </summary>
    public class HcpApiHotelInfoCode
    {
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }
        
        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }
        
        /// <summary>
        /// Removal is a nullable flag. Whatever consumes this object decides what a true value
        /// means; these classes never act on it.
        /// </summary>
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
        
        /// <summary>
        /// Nullable int, so an absent quantity is null rather than 0.
        /// </summary>
        [JsonProperty(PropertyName = "Quantity")]
        public int? Quantity { get; set; }
        
        [JsonProperty(PropertyName = "OptionCode")]
        public string OptionCode { get; set; }
    }

    /// <summary>
    /// Wrapper for an extra JSON level. For {"HotelInfoCodes":{"HotelInfoCode":[{"Code":"5"}]}},
    /// HotelInfo.HotelInfoCodes.HotelInfoCode[0].Code is "5".
    /// </summary>
    public class HcpApiHotelInfoCodes
    {
        /// <summary>
        /// A missing key leaves this array null, while an empty JSON array gives a zero-length
        /// array. Code that loops over it must handle both.
        /// </summary>
        [JsonProperty(PropertyName = "HotelInfoCode")]
        public HcpApiHotelInfoCode[] HotelInfoCode { get; set; }
    }

    /// <summary>
    /// The name text sits under the lowercase key "value" next to an attribute-like key.
    /// {"value":"Grand Hotel","HotelShortName":"Grand"} fills both properties.
    /// </summary>
    public class HcpApiHotelName
    {
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
        
        [JsonProperty(PropertyName = "HotelShortName")]
        public string HotelShortName { get; set; }
    }
    
    /// <summary>
    /// Image caption pair. Value holds the text under "value" and Caption holds the "caption" key.
    /// </summary>
    public class HcpApiImageDescription
    {
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
        
        [JsonProperty(PropertyName = "caption")]
        public string Caption { get; set; }
    }
    
    public class HcpApiImageFormat
    {
        [JsonProperty(PropertyName = "URL")]
        public string URL { get; set; }
        
        [JsonProperty(PropertyName = "UnitOfMeasureCode")]
        public string UnitOfMeasureCode { get; set; }
        
        /// <summary>
        /// Width and Height are nullable decimals, so fractional sizes keep their exact value. They
        /// are read together with UnitOfMeasureCode, and nothing here converts units.
        /// </summary>
        [JsonProperty(PropertyName = "Width")]
        public decimal? Width { get; set; }
        
        [JsonProperty(PropertyName = "Height")]
        public decimal? Height { get; set; }
        
        [JsonProperty(PropertyName = "Language")]
        public string Language { get; set; }
        
        [JsonProperty(PropertyName = "Format")]
        public string Format { get; set; }
        
        [JsonProperty(PropertyName = "FileName")]
        public string FileName { get; set; }
        
        /// <summary>
        /// Nullable int file size. A missing key leaves null, which differs from a zero-byte file.
        /// </summary>
        [JsonProperty(PropertyName = "FileSize")]
        public int? FileSize { get; set; }
        
        [JsonProperty(PropertyName = "DimensionCategory")]
        public string DimensionCategory { get; set; }
        
        /// <summary>
        /// Nullable flag. Null means the payload did not say, which differs from false.
        /// </summary>
        [JsonProperty(PropertyName = "IsOriginalIndicator")]
        public bool? IsOriginalIndicator { get; set; }
        
        [JsonProperty(PropertyName = "ContentID")]
        public string ContentID { get; set; }
        
        [JsonProperty(PropertyName = "Title")]
        public string Title { get; set; }
        
        [JsonProperty(PropertyName = "Author")]
        public string Author { get; set; }
        
        [JsonProperty(PropertyName = "CopyrightNotice")]
        public string CopyrightNotice { get; set; }
        
        [JsonProperty(PropertyName = "CopyrightOwner")]
        public string CopyrightOwner { get; set; }
        
        [JsonProperty(PropertyName = "CopyrightStart")]
        public string CopyrightStart { get; set; }
        
        [JsonProperty(PropertyName = "CopyrightEnd")]
        public string CopyrightEnd { get; set; }
        
        [JsonProperty(PropertyName = "EffectiveStart")]
        public string EffectiveStart { get; set; }
        
        [JsonProperty(PropertyName = "EffectiveEnd")]
        public string EffectiveEnd { get; set; }
        
        [JsonProperty(PropertyName = "ApplicableStart")]
        public string ApplicableStart { get; set; }
        
        [JsonProperty(PropertyName = "ApplicableEnd")]
        public string ApplicableEnd { get; set; }
        
        [JsonProperty(PropertyName = "RecordID")]
        public string RecordID { get; set; }
        
        [JsonProperty(PropertyName = "SourceID")]
        public string SourceID { get; set; }
    }
    
    /// <summary>
    /// One image entry that may hold several formats and several descriptions, plus version and
    /// audit text.
    /// </summary>
    public class HcpApiImageItem
    {
        /// <summary>
        /// Array of renditions under the singular key "ImageFormat"; the key name does not imply a
        /// single element.
        /// </summary>
        [JsonProperty(PropertyName = "ImageFormat")]
        public HcpApiImageFormat[] ImageFormat { get; set; }
        
        [JsonProperty(PropertyName = "Description")]
        public HcpApiImageDescription[] Description { get; set; }
        
        [JsonProperty(PropertyName = "Category")]
        public string Category { get; set; }
        
        [JsonProperty(PropertyName = "Version")]
        public string Version { get; set; }
        
        /// <summary>
        /// Nullable removal flag on the image itself, separate from any flag on its formats.
        /// </summary>
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
        
        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }
        
        /// <summary>
        /// The create, modify and purge timestamps are kept as text, unparsed.
        /// </summary>
        [JsonProperty(PropertyName = "CreateDateTime")]
        public string CreateDateTime { get; set; }
        
        [JsonProperty(PropertyName = "CreatorID")]
        public string CreatorID { get; set; }
        
        [JsonProperty(PropertyName = "LastModifyDateTime")]
        public string LastModifyDateTime { get; set; }
        
        [JsonProperty(PropertyName = "LastModifierID")]
        public string LastModifierID { get; set; }
        
        [JsonProperty(PropertyName = "PurgeDate")]
        public string PurgeDate { get; set; }
    }
    
    /// <summary>
    /// Wrapper whose single array mirrors {"ImageItems":{"ImageItem":[...]}}.
    /// HcpApiMultimediaDescription.ImageItems points here.
    /// </summary>
    public class HcpApiImageItems
    {
        [JsonProperty(PropertyName = "ImageItem")]
        public HcpApiImageItem[] ImageItem { get; set; }
    }
    
    /// <summary>
    /// Named code entry collected by HcpApiInfoCodes.
    /// </summary>
    public class HcpApiInfoCode
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }
        
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }
        
        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }
        
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
    }
    
    /// <summary>
    /// Unlike the other wrappers in this file, this one uses a List instead of an array, so callers
    /// can add or remove codes after loading.
    /// </summary>
    public class HcpApiInfoCodes
    {
        [JsonProperty(PropertyName = "InfoCode")]
        public System.Collections.Generic.List<HcpApiInfoCode> InfoCode{get; set; }
    }

    /// <summary>
    /// Holds one language value read from the lowercase key "language".
    /// </summary>
    public class HcpApiLanguage
    {
        [JsonProperty(PropertyName = "language")]
        public string Language { get; set; }
    }

    /// <summary>
    /// Wrapper so that {"Languages":{"Language":[{"language":"en"}]}} maps to
    /// HotelInfo.Languages.Language[0].Language == "en".
    /// </summary>
    public class HcpApiLanguages
    {
        [JsonProperty(PropertyName = "Language")]
        public HcpApiLanguage[] Language { get; set; }
    }

    /// <summary>
    /// Coded location category. It adds ExistsCode beside Code, CodeDetail and Removal.
    /// </summary>
    public class HcpApiLocationCategory
    {
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }
        
        [JsonProperty(PropertyName = "ExistsCode")]
        public string ExistsCode { get; set; }
        
        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }
        
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
    }
    
    /// <summary>
    /// One loyalty program entry, collected by HcpApiLoyalPrograms.
    /// </summary>
    public class HcpApiLoyalProgram
    {
        [JsonProperty(PropertyName = "ProgramDescription")]
        public HcpApiProgramDescription[] ProgramDescription { get; set; }
        
        [JsonProperty(PropertyName = "ProgramRestriction")]
        public HcpApiProgramRestriction ProgramRestriction { get; set; }
        
        /// <summary>
        /// Maps "BlackoutDates" to a single HcpApiBlackoutDate object. A JSON array here does not
        /// fit the declared type.
        /// </summary>
        [JsonProperty(PropertyName = "BlackoutDates")]
        public HcpApiBlackoutDate BlackoutDates { get; set; }
        
        [JsonProperty(PropertyName = "ProgramName")]
        public string ProgramName { get; set; }
        
        [JsonProperty(PropertyName = "SecondaryProgramName")]
        public string SecondaryProgramName { get; set; }
        
        [JsonProperty(PropertyName = "AffiliateProgramName")]
        public string AffiliateProgramName { get; set; }
        
        [JsonProperty(PropertyName = "HotelLevel")]
        public string HotelLevel { get; set; }
        
        [JsonProperty(PropertyName = "ProgramCode")]
        public string ProgramCode { get; set; }
        
        [JsonProperty(PropertyName = "TravelSector")]
        public string TravelSector { get; set; }
        
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
    }
    
    public class HcpApiLoyalPrograms
    {
        /// <summary>
        /// Array under the singular key "LoyalProgram". A missing key leaves it null.
        /// </summary>
        [JsonProperty(PropertyName = "LoyalProgram")]
        public HcpApiLoyalProgram[] LoyalProgram { get; set; }       
    }
    
    /// <summary>
    /// Certificate detail whose keys are all camelCase, unlike most classes in this file.
    /// </summary>
    public class HcpApiLoyaltyCertificate
    {
        [JsonProperty(PropertyName = "idContext")]
        public string IdContext { get; set; }
        
        /// <summary>
        /// Nullable night count, so an absent key is null and differs from 0.
        /// </summary>
        [JsonProperty(PropertyName = "nmbrOfNights")]
        public int? NmbrOfNights { get; set; }
        
        [JsonProperty(PropertyName = "format")]
        public string Format { get; set; }
        
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }
        
        [JsonProperty(PropertyName = "effectiveDate")]
        public string EffectiveDate { get; set; }
        
        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }
        
        /// <summary>
        /// Nullable flag on whether ExpireDate itself is excluded. Null leaves that open, and no
        /// date logic here uses it.
        /// </summary>
        [JsonProperty(PropertyName = "expireDateExclusiveIndicator")]
        public bool? ExpireDateExclusiveIndicator { get; set; }
        
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        
        [JsonProperty(PropertyName = "certificateNumber")]
        public string CertificateNumber { get; set; }
        
        [JsonProperty(PropertyName = "memberNumber")]
        public string MemberNumber { get; set; }
        
        [JsonProperty(PropertyName = "programName")]
        public string ProgramName { get; set; }
    }

    /// <summary>
    /// Uses public fields instead of properties. Newtonsoft reads and writes public fields the same
    /// way, so the JSON shape does not depend on that choice.
    /// </summary>
    public class HcpApiLoyaltyRedemption
    {
        /// <summary>
        /// Array of certificates. It stays null when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "LoyaltyCertificate")]
        public HcpApiLoyaltyCertificate[] LoyaltyCertificate;
        
        [JsonProperty(PropertyName = "RedemptionQuantity")]
        public int? RedemptionQuantity;
        
        [JsonProperty(PropertyName = "certificateNumber")]
        public string CertificateNumber;

        [JsonProperty(PropertyName = "memberNumber")]
        public string MemberNumber;
        
        [JsonProperty(PropertyName = "programName")]
        public string ProgramName;
        
        [JsonProperty(PropertyName = "promotionCode")]
        public string PromotionCode;
        
        /// <summary>
        /// String array, so several vendor codes may be listed. A single JSON string here does not
        /// fit the declared type.
        /// </summary>
        [JsonProperty(PropertyName = "promotionVendorCode")]
        public string[] PromotionVendorCode;        
    }
    
    /// <summary>
    /// The three tracks are byte arrays, which Newtonsoft writes as base64 strings and reads back
    /// from base64 strings.
    /// </summary>
    public class HcpApiMagneticStripe
    {
        [JsonProperty(PropertyName = "Track1")]
        public byte[] Track1 { get; set; }
        
        [JsonProperty(PropertyName = "Track2")]
        public byte[] Track2 { get; set; }
        
        [JsonProperty(PropertyName = "Track3")]
        public byte[] Track3 { get; set; }
    }
    
    /// <summary>
    /// Meeting room summary: counts, spaces, capacities and unit data, plus coded features.
    /// </summary>
    public class HcpApiMeetingRoom
    {
        /// <summary>
        /// Public field of the same type, so rooms can nest to any depth. Serializing an instance
        /// that contains itself triggers Newtonsoft's self-referencing loop error under default
        /// settings.
        /// </summary>
        [JsonProperty(PropertyName = "MeetingRoom")]
        public HcpApiMeetingRoom[] MeetingRoom;
        
        /// <summary>
        /// Counts and capacities are nullable ints, so each missing figure stays null instead of 0.
        /// </summary>
        [JsonProperty(PropertyName = "MeetingRoomCount")]
        public int? MeetingRoomCount { get; set; }
        
        [JsonProperty(PropertyName = "SmallestRoomSpace")]
        public int? SmallestRoomSpace { get; set; }
        
        [JsonProperty(PropertyName = "LargestRoomSpace")]
        public int? LargestRoomSpace { get; set; }
        
        [JsonProperty(PropertyName = "TotalRoomSpace")]
        public int? TotalRoomSpace { get; set; }
        
        [JsonProperty(PropertyName = "LargestSeatingCapacity")]
        public int? LargestSeatingCapacity { get; set; }
        
        [JsonProperty(PropertyName = "SecondLargestSeatingCapacity")]
        public int? SecondLargestSeatingCapacity { get; set; }
        
        [JsonProperty(PropertyName = "SmallestSeatingCapacity")]
        public int? SmallestSeatingCapacity { get; set; }
        
        [JsonProperty(PropertyName = "TotalRoomSeatingCapacity")]
        public int? TotalRoomSeatingCapacity { get; set; }
        
        [JsonProperty(PropertyName = "LargestRoomHeight")]
        public int? LargestRoomHeight { get; set; }
        
        /// <summary>
        /// Room spaces and height are bare numbers. This trio carries the unit, and nothing
        /// converts between units.
        /// </summary>
        [JsonProperty(PropertyName = "UnitOfMeasureQuantity")]
        public decimal? UnitOfMeasureQuantity { get; set; }
        
        [JsonProperty(PropertyName = "UnitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        
        [JsonProperty(PropertyName = "UnitOfMeasureCode")]
        public string UnitOfMeasureCode { get; set; }
        
        /// <summary>
        /// Coded room features in an HcpApiCodes object.
        /// </summary>
        [JsonProperty(PropertyName = "Codes")]
        public HcpApiCodes Codes { get; set; }
    }
    
    /// <summary>
    /// One coded meeting room feature. Besides Charge and a quantity, it can carry its own
    /// multimedia descriptions.
    /// </summary>
    public class HcpApiMeetingRoomCode
    {
        [JsonProperty(PropertyName = "Charge")]
        public string Charge { get; set; }
        
        /// <summary>
        /// Reuses HcpApiMultimediaDescriptions, so a room code can hold the same image, text and
        /// video structure as the hotel root.
        /// </summary>
        [JsonProperty(PropertyName = "MultimediaDescriptions")]
        public HcpApiMultimediaDescriptions MultimediaDescriptions { get; set; }
        
        [JsonProperty(PropertyName = "Code")]
        public string Code { get; set; }
        
        [JsonProperty(PropertyName = "ExistsCode")]
        public string ExistsCode { get; set; }
        
        [JsonProperty(PropertyName = "DiscountsAvailableCode")]
        public string DiscountsAvailableCode { get; set; }
        
        [JsonProperty(PropertyName = "CodeDetail")]
        public string CodeDetail { get; set; }
        
        [JsonProperty(PropertyName = "Removal")]
        public bool? Removal { get; set; }
        
        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }
        
        [JsonProperty(PropertyName = "Quantity")]
        public int? Quantity { get; set; }
    }
    
    /// <summary>
    /// Ticket data with original issue details. Dates and payment form are kept as text.
    /// </summary>
    public class HcpApiMiscChargeOrder
    {
        [JsonProperty(PropertyName = "TicketNumber")]
        public string TicketNumber { get; set; }
        
        [JsonProperty(PropertyName = "PaperMcoExistInd")]
        public bool? PaperMcoExistInd { get; set; }
        
        [JsonProperty(PropertyName = "OriginalTicketNumber")]
        public string OriginalTicketNumber { get; set; }
        
        [JsonProperty(PropertyName = "OriginalIssuePlace")]
        public string OriginalIssuePlace { get; set; }
        
        [JsonProperty(PropertyName = "OriginalIssueDate")]
        public string OriginalIssueDate { get; set; }
        
        [JsonProperty(PropertyName = "OriginalIssueIata")]
        public string OriginalIssueIata { get; set; }
        
        [JsonProperty(PropertyName = "OriginalPaymentForm")]
        public string OriginalPaymentForm { get; set; }
        
        [JsonProperty(PropertyName = "CheckInhibitorType")]
        public string CheckInhibitorType { get; set; }
        
        /// <summary>
        /// String array of coupon references. It is null when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "CouponRphs")]
        public string[] CouponRphs { get; set; }
    }

    /// <summary>
    /// One multimedia block that can group video, image and text items, each through its own
    /// wrapper class.
    /// </summary>
    public class HcpApiMultimediaDescription
    {
        [JsonProperty(PropertyName = "VideoItems")]
        public HcpApiVideoItems VideoItems { get; set; }
        
        [JsonProperty(PropertyName = "ImageItems")]
        public HcpApiImageItems ImageItems { get; set; }
        
        [JsonProperty(PropertyName = "TextItems")]
        public HcpApiTextItems TextItems { get; set; }
        
        /// <summary>
        /// Here InfoCode is plain text, unlike the HcpApiInfoCode objects inside HcpApiInfoCodes.
        /// </summary>
        [JsonProperty(PropertyName = "InfoCode")]
        public string InfoCode { get; set; }
        
        [JsonProperty(PropertyName = "AdditionalDetailCode")]
        public string AdditionalDetailCode { get; set; }
        
        [JsonProperty(PropertyName = "LastUpdated")]
        public string LastUpdated { get; set; }
        
        /// <summary>
        /// Version is a nullable decimal, so a value like 1.5 keeps its fraction and a missing key
        /// stays null.
        /// </summary>
        [JsonProperty(PropertyName = "Version")]
        public decimal? Version { get; set; }
        
        [JsonProperty(PropertyName = "ID")]
        public string ID { get; set; }
    }
}
