// Enumerations of the OTM catalog model that the model classes use and no other model file
// defines: the values that the code names. An enum whose values the code never names holds only
// Unspecified, so that the XML serializer can map it.
namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    /// <summary>
    /// Unspecified, as the first member, has the value 0, which is also the default of the type, so
    /// a field of this type that is never assigned already holds Unspecified; the same is true of
    /// every one-member enum below.
    /// </summary>
    [System.SerializableAttribute()]
    public enum CabinClass_Enum
    {
        /// <summary>
        /// There is no XmlEnumAttribute, so the XML serializer writes and reads the member name
        /// itself, and "Unspecified" is the only text this type can take in XML; any other text in
        /// incoming XML makes deserialization fail rather than map to a new value.
        /// </summary>
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum CabinPreferenceType
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum CarrierPreferenceType
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum CityAirportTreatment_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum ConnectionType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum DateTimeSort_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum DayOfWeek_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum ETicketing_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum EncryptionTokenTypeAuthenticationMethod
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum EquipmentTypeCode_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum Eticketability_Enum
    {
        /// <summary>
        /// Yes is 0, so a property of this type that is never set reads as Yes, not as an unknown
        /// state. The four names are written to XML exactly as spelled, so renaming one changes the
        /// XML text.
        /// </summary>
        Yes,
        No,
        /// <summary>
        /// The numeric values follow declaration order: Yes 0, No 1, Ticketless 2, Required 3.
        /// Inserting a member in the middle shifts them for any code that stores or compares the
        /// numbers.
        /// </summary>
        Ticketless,
        Required,
    }

    [System.SerializableAttribute()]
    public enum ExcludeGroundType_Enum
    {
        /// <summary>
        /// Include is 0 and therefore the default, so an unset value of this type means Include.
        /// </summary>
        Include,
        Exclude,
    }

    /// <summary>
    /// ExcludeGround_Enum is a different type from ExcludeGroundType_Enum above. It has no Include
    /// or Exclude member, and a value of one cannot be assigned to the other without a cast.
    /// </summary>
    [System.SerializableAttribute()]
    public enum ExcludeGround_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum FaresFilter
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum FlightTypeSearch_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum FormOfPaymentType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum Gender_Enum
    {
        Unspecified,
    }

    /// <summary>
    /// Gender_Enum1 is its own type beside Gender_Enum, with the same single member, and the two
    /// are not interchangeable without a cast. The same goes for OptInStatus_Enum1 and
    /// YesNoInherit_Enum1.
    /// </summary>
    [System.SerializableAttribute()]
    public enum Gender_Enum1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum GeoPoliticalAreaLevel_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum GuaranteeType_Enum2
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum IncludeExclude_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum InventoryRequest_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum List_BankAccountType_Enum_Base1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum List_PaymentCardIssuer_Enum_Base
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum LocationType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum LoyaltyCertificateGroup_ormat1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum MaxLayoverType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum Name1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum OptInStatus_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum OptInStatus_Enum1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum OriginalIssueAttributesCheckInhibitor1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum PaymentPurpose_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum PaymentTransactionTypeCode2
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum PreferencePurpose_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum RailCoachCompartmentType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum RailSeatFeature_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum RailSeatType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum RateAvailability
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum RateCategoryCode_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum RatePeriod_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum SeatAvailability_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum SellAgreement_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum SellType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum SingleVendorInd1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum StopoverIgnoreIndicator_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum TextFormat_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum TransmissionType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum TravelPreference_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum UnitOfDistance
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum UnitOfTime
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum UnitOfWeight
    {
        /// <summary>
        /// Kg is 0, so a weight unit that is never set reads as Kg. The names are case-sensitive in
        /// XML, so the text must be exactly "Kg" or "lb"; "kg" or "LB" would not map.
        /// </summary>
        Kg,
        lb,
    }

    [System.SerializableAttribute()]
    public enum VehicleCategoryCode_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum VehicleChargePurpose_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum VehicleClass_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum VehicleFuelType_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum VehicleSizeCode_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum VoucherType1
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum YesNoInherit_Enum
    {
        Unspecified,
    }

    [System.SerializableAttribute()]
    public enum YesNoInherit_Enum1
    {
        Unspecified,
    }

    /// <summary>
    /// Like the others, ResultStatus_Enum can only name Unspecified (0). Casting any other integer
    /// to it still compiles and runs but gives a value with no name, which the XML serializer
    /// cannot write.
    /// </summary>
    [System.SerializableAttribute()]
    public enum ResultStatus_Enum
    {
        Unspecified,
    }
}
