/*
 * Declares the shared vocabulary of the namespace: enums that name file types, remark kinds,
 * payment forms, segment kinds and events, plus a few plain data structs and one event delegate.
 * There is no logic here; behaviour lives wherever these values are switched on, stored or turned
 * into text. Where members carry explicit numbers or characters, those values are part of the
 * contract, so reordering or renumbering changes what stored or exchanged data means. Several
 * enums attach a System.ComponentModel Description attribute, which gives readable text through
 * reflection and can differ from the member name.
 */
using System;
using System.ComponentModel;

namespace Fenvato.GDTools
{
    /// <summary>
    /// Follows the usual (object sender, EventArgs e) event shape, so any handler with that
    /// signature can be attached without a custom argument type.
    /// </summary>
    public delegate void ProcessRecycledEventHandler(object sender, EventArgs e);

    #region Classes

    public enum ClientFileType
    {
        MAR,
        BAR,
        PAR

    }

    public enum ClientFileTravelScreenPreference
    {
        BusinessPreferences,
        PersonalPreferences,
        MergedPreferences
    }

    public enum DuePaidInfoType
    {
        Due,
        Paid,
        Info
    }

    public enum EmailAddressType
    {
        To,
        From
    }

    public enum PersonalGeographyType
    {
        Country,
        StateOrProvince,
        City
    }

    public enum InvoiceRemarkAssociation
    {
        Air,
        Hotel,
        Car
    }

    /// <summary>
    /// Only the first member is numbered, so the rest count up from it: DesignYourOwn is 3001,
    /// FareSave 3002, and PhoneField ends at 3019. Inserting a member in the middle shifts every
    /// later value by one.
    /// </summary>
    public enum InvoiceRemarkTypes
    {
        DesignatedByX = 3000,
        DesignYourOwn,
        FareSave,
        CannedRemarks,
        PrepaidTicketFee,
        PrepaidFeeWaived,
        TicketNumber,
        CACustomerNumber,
        BackOfficeAccountNumber,
        AccountNumber,
        FreeText,
        ForeignCurrency,
        PrepaidTicketNumber,
        ServiceFee,
        SACustomerNumber,
        SDCustomerNumber,
        CDCustomerNumber,
        CanadianRoutingCode,
        FaringAgent,
        PhoneField
    }

    /// <summary>
    /// There is no member for 0, so default(FOPType) holds a value with no name, and Freeform jumps
    /// to 99 rather than following on from 15.
    /// </summary>
    public enum FOPType
    {
        Cash = 1,
        Check = 2,
        Nonref = 3,
        Miscellaneous = 4,
        Invoice = 5,
        CreditCard = 6,
        GovernmentRequest = 7,
        PseudoCash = 8,
        NonCreditCardCredit = 9,
        DebitCard = 10,
        AKBons = 11,
        PayLate = 12,
        Exchange = 13,
        MoneyOrder = 14,
        TravellersCheck = 15,
        Freeform = 99,
    }

    public enum TicketType
    {
        ETicket,
        MCO,
        Paper
    }

    public enum McoCommissionType
    {
        Amount,
        Percentage,
    }

    public enum McoReason
    {
        AirTransportation,
    }

    public enum ItineraryRemarkType
    {
        FreeText,
        CheckIn,
        DepartureTerminal,
        ArrivalTerminal
    }

    /// <summary>
    /// NoDiscountOrIncrease is 0, so an uninitialised field of this type reads as no adjustment.
    /// </summary>
    public enum DiscountOrIncreaseType
    {
        NoDiscountOrIncrease = 0,
        DiscountByAmountAfterTax = 1,
        DiscountByAmountBeforeTax = 2,
        DiscountByPercent = 3,
        IncreaseByAmount = 4,
        IncreaseByPercent = 5,
        AgentWithDiscountByPercent = 6
    }

    /// <summary>
    /// TAU, TAW and TL keep their names as written; the numbers 0 to 3 are explicit, so member
    /// order can change without changing stored values.
    /// </summary>
    public enum TicketingArrangmentType
    {
        FreeText = 0,
        TAU = 1,
        TAW = 2,
        TL = 3,
    }

    public enum FareQuoteType
    {
        QuoteAsBooked,
        BestBuy,
        BestBuyRegardless,
        BestBuyCompare
    }

    public enum FareCategories
    {
        PublicFares,
        PublicAndPrivateFares,
        AirlineAndAgencyPrivateFares,
        AirlinePrivateFare,
        AgencyPrivateFare,
        NetFares
    }

    public enum EndTransactType
    {
        NoEndTransact,
        End,
        EndAndRetrieve
    }

    /// <summary>
    /// Numbering has gaps (15, 20, 26 and 30 are unused), so a cast from an integer can produce a
    /// value that matches no member. Description text is the display form and does not always
    /// follow the name.
    /// </summary>
    public enum ClientFileLineDataType
    {
        [Description("Name")]
        Name = 1,
        [Description("Phone")]
        Phone = 2,
        [Description("Written Address")]
        WrittenAddress = 3,
        [Description("Delivery Address")]
        DeliveryAddress = 4,
        [Description("Mileage Number")]
        MileageNumber = 5,
        [Description("OSI")]
        OSI = 6,
        [Description("Manual SSR")]
        ManualSSR = 7,
        [Description("Programmatic SSR")]
        ProgrammaticSSR = 8,
        [Description("Seat Data")]
        SeatData = 9,
        [Description("Notepad")]
        Notepad = 10,
        [Description("Vendor Remark")]
        VendorRemark = 11,
        [Description("Associated Remark")]
        AssociatedRemark = 12,
        [Description("Passenger Info")]
        PassengerInfo = 13,
        [Description("Review Booking")]
        ReviewBooking = 14,
        [Description("Air Itinerary")]
        AirItinerary = 16,
        [Description("Non-air Itinerary")]
        NonAirItinerary = 17,
        [Description("Passenger Reporting")]
        PassengerReporting = 18,
        [Description("Ticketing")]
        Ticketing = 19,
        [Description("Form of Payment")]
        FormOfPayment = 21,
        [Description("Received From")]
        ReceivedFrom = 22,
        [Description("Unassociated Itinerary Remarks")]
        UnassociatedItineraryRemarks = 23,
        [Description("Customizer ID")]
        CustomizerID = 24,
        [Description("Custom Check Rule")]
        CustomCheckRule = 25,
        [Description("Document Itinerary Remark")]
        DocumentItineraryRemark = 27,
        [Description("Travel Manager")]
        TravelManager = 28,
        [Description("Reporting Address")]
        ReportingAddress = 29,
        /// <summary>
        /// The member is TextOnly but its Description reads "Free Text", so text taken from the
        /// attribute and text from ToString() differ for this value.
        /// </summary>
        [Description("Free Text")]
        TextOnly = 31,
        [Description("Business Name")]
        BusinessName = 32,
        [Description("Business Address")]
        BusinessAddress = 33,
        [Description("Business Phone")]
        BusinessPhone = 34,
        [Description("Client Account Number")]
        ClientAccountNumber = 35,
        [Description("User Reference")]
        UserReference = 36,
        [Description("Name of Contact")]
        NameOfContact = 37,
        [Description("Business Fax")]
        BusinessFax = 38,
        [Description("Position of Contact")]
        PositionOfContact = 39,
        [Description("Analysis Code")]
        AnalysisCode = 40,
        [Description("Form of Payment - Air")]
        FormOfPaymentAir = 41,
        [Description("Form of Payment - Car")]
        FormOfPaymentCar = 42,
        [Description("Form of Payment - Hotel")]
        FormOfPaymentHotel = 43,
        [Description("Form of Payment - Misc")]
        FormOfPaymentMisc = 44,
        [Description("Blank Line")]
        BlankLineUsingBTransferCode = 45,
        [Description("ARNK - Arrival Unknown")]
        ArrivalUnknown = 46,
        [Description("AIRIMP Car")]
        AIRIMPCar = 47,
        [Description("Carmaster (CCR)")]
        CarmasterCCR = 48,
        [Description("AIRIMP Hotel")]
        AIRIMPHotel = 49,
        [Description("Roommaster (HHT)")]
        RoommasterHHT = 50,
        [Description("Surface")]
        SURFACE = 51,
        [Description("Tour")]
        TOUR = 52,
        [Description("Air Taxi")]
        AIRTAXI = 53,
        [Description("Due Text Remark")]
        DUETextRemark = 54,
        [Description("Paid Text Remark")]
        PAIDTextRemark = 55,
        [Description("TEXT Remark")]
        TEXTRemark = 56,
        [Description("Vendor Remark (VI)")]
        VIVendorRemark = 57,

        [Description("Card Details")]
        CardDetails = 58,
        [Description("To Email")]
        ToEmail = 59,
        [Description("From Email")]
        FromEmail = 60,
        [Description("Corporate ID")]
        CorporateID = 61,

    }

    /// <summary>
    /// Each value is a character literal stored as its int code, so AlwaysMove equals 89 and
    /// casting it back to char gives 'Y'. This lets a single-letter flag be cast straight to a
    /// member and back.
    /// </summary>
    public enum ClientFileLineMoveType
    {
        /// <summary>
        /// Descriptions give a short adverb or phrase for display; the letter itself lives only in
        /// the numeric value.
        /// </summary>
        [Description("Always")] AlwaysMove = 'Y',
        [Description("Optionally")] OptionallyMove = 'O',
        [Description("Never")] NeverMove = 'N',
        [Description("Blank line")] BlankLine = 'B',
        [Description("Passenger or Segment Related")] PaxOrSegmentRelatedData = 'R',
        [Description("Debtor BAR Line")] DebtorBarLine = 'H'
    }

    /// <summary>
    /// None is first and therefore 0, the default for an unset status.
    /// </summary>
    public enum FiledFareStatus
    {
        None,
        GdsGuarantee,
        AirlineGuarantee,
        ManualNoGuarantee
    }

    public enum ClientFileUpdateAction
    {
        AddLine,
        UpdateLine,
        DeleteLine

    }

    /// <summary>
    /// Pairs a line with what to do to it, so a sequence of these can describe an edit to a client
    /// file. A default instance has Action equal to AddLine, because that member is 0.
    /// </summary>
    public struct ClientFileUpdate
    {
        public ClientFileUpdateAction Action;
        public ClientFileLine Line;
    }

    public enum UpdateAction
    {
        Add,
        Change,
        Delete
    }

    /// <summary>
    /// The trailing semicolon after the closing brace is allowed by C# and has no effect.
    /// </summary>
    public enum SegmentType
    {
        Air,
        OpenAir,
        Hotel,
        Car,
        ARNK,
        Auxiliary,
        CarLI,
        HotelLI
    };
    /// <summary>
    /// Fields are internal, so only code in this assembly can read or set them. Struct fields are
    /// laid out in declaration order by default, so their order matters if the struct is ever
    /// passed to native code.
    /// </summary>
    public struct WINDOWPLACEMENT
    {
        internal int length;
        internal int flags;
        internal int showCmd;
        internal System.Drawing.Point ptMinPosition;
        internal System.Drawing.Point ptMaxPosition;
        internal System.Drawing.Rectangle rcNormalPosition;
    }
    /// <summary>
    /// Stores position and size as X, Y, Width and Height, not as two opposite corners.
    /// </summary>
    public struct RECT
    {
        internal int X;
        internal int Y;
        internal int Width;
        internal int Height;
    }
    /// <summary>
    /// NotSpecified is 0, so an unset seat attribute reads as not specified, and each value has
    /// display text through its Description.
    /// </summary>
    public enum SeatAttribute
    {
        [Description("Not specified")]
        NotSpecified = 0,
        [Description("Aisle")]
        Aisle = 1,
        [Description("Baby bassinet")]
        BabyBassinet = 2,
        [Description("Exit row")]
        ExitRow = 3,
        [Description("Bulkhead")]
        Bulkhead = 4,
        [Description("Non-smoking")]
        NonSmoking = 5,
        [Description("Smoking")]
        Smoking = 6,
        [Description("Upper deck")]
        UpperDeck = 7,
        [Description("Window")]
        Window = 8,
        [Description("Not suitable for child")]
        NotChildSuitable = 9
    }
    /// <summary>
    /// Unrecognized comes last and is the only member that names no specific event.
    /// </summary>
    public enum ViewpointEventName
    {
        MenuClicked,
        VPShutdown,
        StoredFareCreated,
        SwitchedToViewpoint,
        SwitchedToFocalpoint,
        Unrecognized
    }

    #endregion
}
