using System;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using Fenvato.CommonLibrary;
using Fenvato.Logging;
using Fenvato.TravelData.Helpers;
using System.ServiceModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines the email action that can be selected when Locatorless ETR is invoked
    /// 
    ///  
    /// </summary>
    public enum EndTransactEmailAction
    {
        /// <summary>
        /// No action selected.
        /// 
        ///  
        /// </summary>
        [Description("None Action")]
        None,

        /// <summary>
        /// Send Email to All addresses.
        /// 
        ///  
        /// </summary>
        [Description("Send Email to All addresses")]
        SendToAllAddresses,

        /// <summary>
        /// Send Email to default address
        /// 
        ///  
        /// </summary>
        [Description("Send Email to default address")]
        SendToDefaultAddresses,

        /// <summary>
        /// Send Email To specific address(es)
        /// 
        ///  
        /// </summary>
        [Description("Send Email to specific address(es)")]
        SendToSpecificAddresses
    }

    /// <summary>
    /// The severity of an error.
    /// 
    ///  
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// Informational.
        /// 
        ///  
        /// </summary>
        Information,

        /// <summary>
        /// Warning.
        /// 
        ///  
        /// </summary>
        Warning,

        /// <summary>
        /// Error.
        /// 
        ///  
        /// </summary>
        Error
    }

    /// <summary>
    /// The types of transportation to exclude in a rail search.
    /// 
    ///  
    /// </summary>
    public enum ExcludeTransportationType
    {
        /// <summary>
        /// (Default) No exclusion.
        /// 
        ///  
        /// </summary>
        None,

        /// <summary>
        /// Train transportation.
        /// 
        ///  
        /// </summary>
        TrainTransportation,

        /// <summary>
        /// Ground transportation.
        /// 
        ///  
        /// </summary>
        GroundTransportation,

        /// <summary>
        /// The values the content broker's OTM adapters (part 091) read and write: the default
        /// (nothing asked), only ground included, and ground or air.
        /// </summary>
        Default,
        OnlyIncludeGround,
        Ground,
        Air
    }

    /// <summary>
    /// Represents the type of edit code appended to a FareDisplay response.
    /// 
    ///  
    /// </summary>
    public enum FareDisplayEditType
    {
        /// <summary>
        /// U
        /// 
        ///  
        /// </summary>
        [Description("U")]
        Unknown,

        /// <summary>
        /// L. A leave restriction (See[ |columns|95|86|25 ]).
        /// 
        ///  
        /// </summary>
        [Description("L")]
        Leave,

        /// <summary>
        /// R. A return restriction (See[ |columns|95|86|25 ]).
        /// 
        ///  
        /// </summary>
        [Description("R")]
        Return,

        /// <summary>
        /// S. A  season restriction (See[ |columns|95|86|24 ]).
        /// 
        ///  
        /// </summary>
        [Description("S")]
        Season,

        /// <summary>
        /// A. A advanced booking or purchase restriction (See[ |columns|95|86|25 ]).
        /// 
        ///  
        /// </summary>
        [Description("A")]
        AdvancePurchase,

        /// <summary>
        /// B. A blackout restriction (See[ |columns|95|86|26 ]).
        /// 
        ///  
        /// </summary>
        [Description("B")]
        Blackout,

        /// <summary>
        /// DayOfWeek
        /// 
        ///  
        /// </summary>
        [Description("W")]
        DayOfWeek,

        /// <summary>
        /// EffectiveDate
        /// 
        ///  
        /// </summary>
        [Description("E")]
        EffectiveDate,

        /// <summary>
        /// H - Historical.
        /// 
        ///  
        /// </summary>
        [Description("H")]
        Historical
    }

    /// <summary>
    /// Describes why a flight could not be filed using the FQDF command.
    /// 
    ///  
    /// </summary>
    public enum FareFilingCauseOfError
    {
        /// <summary>
        /// Indicates that there is a mismatch between the passengers attached to fares in a FareDisplay response and the passengers in the booking file.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("PASSENGER MISMATCH")]
        PassengersDoesNotMatchPassengerInBookingFile,

        /// <summary>
        /// Indicates that the entry must specifiy a plating carrier.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("NEED PLATING CARRIER")]
        NeedPlatingCarrier,

        /// <summary>
        /// Indicates that the PNR is not ticket ready.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("NEED NAMES")]
        NoNamesInBookingFile,

        /// <summary>
        /// Indicates that there is an open segment in the booking file.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("OPEN SEGMENT")]
        OpenSegment,

        /// <summary>
        /// Indicates that the period of ticketability is not valid for at least one fare in the itinerary.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("TICKET DATE")]
        TicketingDate,

        /// <summary>
        /// Indicates that the requesting agent does not have the authority to override a restriction(s) of one or more fare in the itinerary.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("CLASS OVERRIDE")]
        ClassOverride,

        /// <summary>
        /// Indicates that there is a return trip in a round-trip fare and was specified in the FQDF entry.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("RETURN TRIP")]
        ReturnTripSpecified,

        /// <summary>
        /// Indicates that the fare used in the indicated field needs to be rebooked.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("NEED REBOOK")]
        FareNeedsRebooking,

        /// <summary>
        /// Indicates that the computed fare amount (specified by the FQDF) contains a different number of decimal places than are allowed for that amount's currency type by the ATPCO tables, and the agent specified not to allow an approximate match when the flight is filed.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("NUMBER OF DECIMALS MISMATCH")]
        NumberOfDecimalsDoNotMatch,

        /// <summary>
        /// Indicates that the currency type of the computed fare specified in the FQDF entry does not match the currency type of the published fare(s) used in the itinerary.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("CURRENCY MISMATCH")]
        CurrenciesDoesNotMatch,

        /// <summary>
        /// ItineraryIsAmendedAndNotFiled
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("AMENDED ITINERARY")]
        ItineraryIsAmendedAndNotFiled,

        /// <summary>
        /// PseudoCodeItinerary
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("PSEUDO ITINERARY")]
        PseudoCodeItinerary,

        /// <summary>
        /// TooManyTaxes
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("TOO MANY TAXES")]
        TooManyTaxes,

        /// <summary>
        /// BaseFareExceedsSpaceOnTicket
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("BASE FARE EXCEEDS SPACE ON TICKET")]
        BaseFareExceedsSpaceOnTicket,

        /// <summary>
        /// BookingDateOverride
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("BOOKING DATE OVERRIDE")]
        BookingDateOverride,

        /// <summary>
        /// PrivateFareTourCodeMismatch
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("PRIVATE FARE TOUR CODE MISMATCH")]
        PrivateFareTourCodeMismatch,

        /// <summary>
        /// AgentNotAllowedFullGuarantee
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("AGENT NOT ALLOWED FULL GUARANTEE")]
        AgentNotAllowedFullGuarantee,

        /// <summary>
        /// DocumentProductionError
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("DOCUMENT PRODUCTION ERROR")]
        DocumentProductionError,

        /// <summary>
        /// MarriageLogic
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("MARRIAGE LOGIC")]
        MarriageLogic,

        /// <summary>
        /// TicketingModifier
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("TICKET MODIFIER")]
        TicketingModifier,

        /// <summary>
        /// MultiplePassengerTypeCodesOnNetFare
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("MULTIPLE PASSENGER TYPE CODES ON NET FARE")]
        MultiplePassengerTypeCodesOnNetFare,
    }

    /// <summary>
    /// Describes the status of a flight segment
    /// 
    ///  
    /// </summary>
    public enum FlightStatus
    {
        /// <summary>
        /// Indicates the defined value of a flight as operational, or the value is unknown.
        /// The flight might have been scheduled to operate on the given travel date or flown within the past five days but not scheduled to operate on the given travel date.
        /// 
        ///  
        /// </summary>
        OperationalOrUnknown,

        /// <summary>
        /// Indicates a canceled flight.
        /// 
        ///  
        /// </summary>
        Canceled,

        /// <summary>
        /// Indicates that the flight has departed.
        /// 
        ///  
        /// </summary>
        Departed,

        /// <summary>
        /// Indicates that the airline has indicated that the status of the flight is past scheduled departure (PSDS).
        /// 
        ///  
        /// </summary>
        PastScheduledDeparture,

        /// <summary>
        /// Indicates that the airline has indicated that the status of the flight is No Classes Returned (NCR).
        /// 
        ///  
        /// </summary>
        NoClassesReturned,

        /// <summary>
        /// Indicates that the airline has indicated that the status of the flight is boarding.
        /// 
        ///  
        /// </summary>
        Boarding
    }

    /// <summary>
    /// Foid Type
    /// </summary>
    [TypeConverter(typeof(EnumToStringUsingDescription))]
    public enum FoidType
    {
        /// <summary>
        /// CreditCard Type.
        /// </summary>
        [Description("CC - Credit Card")]
        CreditCard,

        /// <summary>
        /// Confirmation Number.
        /// </summary>
        [Description("CN - Confirmation Number")]
        ConfirmationNumber,

        /// <summary>
        /// Driver Lincense Type.
        /// </summary>
        [Description("DL - Drivers License")]
        DriversLicense,

        /// <summary>
        /// Frequent Flyer.
        /// </summary>
        [Description("FF - Frequent Flyer")]
        FrequentFlyer,

        /// <summary>
        /// Locally Defined Id Number.
        /// </summary>
        [Description("ID - Locally Defined ID Number")]
        LocallyDefinedIdNumber,

        /// <summary>
        /// National Identity Card.
        /// </summary>
        [Description("NI - National Identity Card")]
        NationalIdentityCard,

        /// <summary>
        /// Passport Type.
        /// </summary>
        [Description("PP - Passport")]
        Passport,

        /// <summary>
        /// Ticket Number.
        /// </summary>
        [Description("TN - Ticket Number")]
        TicketNumber
    }

    /// <summary>
    /// GDS
    /// </summary>
    public enum Gds
    {
        /// <summary>
        /// Unknown/Multiple GDS
        /// </summary>
        UnknownOrMultiple,

        /// <summary>
        /// Elsavan GDS
        /// </summary>
        Elsavan,

        /// <summary>
        /// Worldspan GDS
        /// </summary>
        Worldspan,

        /// <summary>
        /// Apollo GDS
        /// </summary>
        Apollo,

        /// <summary>
        /// Amadeus GDS
        /// </summary>
        Amadeus,

        /// <summary>
        /// Sabre GDS
        /// </summary>
        Sabre,

        /// <summary>
        /// Abacus GDS
        /// </summary>
        Abacus,

        /// <summary>
        /// Garrino GDS
        /// </summary>
        Garrino,

        /// <summary>
        /// No host given (a search that names no host).
        /// </summary>
        None,

        /// <summary>
        /// A host code that is not recognised.
        /// </summary>
        Unknown,

        /// <summary>
        /// DriveshareNet (host code 1B).
        /// </summary>
        DriveshareNet,
        /// <summary>
        /// Worldspan Go.
        /// </summary>
        WorldspanGo,

        /// <summary>
        /// Sapphire.
        /// </summary>
        Sapphire,

        /// <summary>
        /// Pegasse.
        /// </summary>
        Pegasse,

        /// <summary>
        /// The Elsavan Universal connection and the GLG host, as the content broker (parts 057 and
        /// 084) names them when it maps a booking's host.
        /// </summary>
        ELSAVAN_UNIVERSAL,
        GLG,

        /// <summary>
        /// An Elsavan Pro connection (the GallaDor framework rewrites some characters of its entries).
        /// </summary>
        ElsavanPro
    }

    /// <summary>
    /// GlobalIndicator
    /// </summary>
    public enum GlobalIndicator
    {
        /// <summary>
        /// A Global Indicator was not specified.
        /// </summary>
        [Description("")]
        Unknown,

        /// <summary>
        /// Via Africa.
        /// </summary>
        [Description("VIA AFRICA")]
        ViaAfrica,

        /// <summary>
        /// ViaAtlanticPacific
        /// </summary>
        [Description("VIA ATLANTIC PACIFIC")]
        ViaAtlanticPacific,

        /// <summary>
        /// ViaAtlantic
        /// </summary>
        [Description("VIA ATLANTIC")]
        ViaAtlantic,

        /// <summary>
        /// BetweenUssrAndAndAsiaOrSouthwestPacific.
        /// </summary>
        [Description("A) BETWEEN USSR AND SOUTH EAST ASIA/JAPAN/KOREA\n\n   NOTE - I) NOT VIA NON STOP FLIGHTS BETWEEN\n             MOSCOW AND JAPAN/KOREA\n\n         II) NOT VIA EUROPE (EXCLUDING USSR)\n             AND/OR MIDDLE EAST\n\nB) BETWEEN MOSCOW AND SOUTH WEST PACIFIC\n\n   NOTE - NOT VIA EUROPE/MIDDLE EAST")]
        BetweenUssrAndAndAsiaOrSouthwestPacific,

        /// <summary>
        /// ViaNonstopBetweenMoscowAndJapanKorea.
        /// </summary>
        [Description("VIA NON-STOP FLIGHTS BETWEEN MOSCOW AND POINTS IN\nJAPAN/KOREA")]
        ViaNonstopBetweenMoscowAndJapanKorea,

        /// <summary>
        /// Within the Eastern Hemisphere.
        /// </summary>
        [Description("WITHIN THE EASTERN HEMISPHERE")]
        WithinEasternHemisphere,

        /// <summary>
        /// ViaEuropeMiddleEast.
        /// </summary>
        [Description("VIA EUROPE-MIDDLE EAST")]
        ViaEuropeMiddleEast,

        /// <summary>
        /// Via Europe.
        /// </summary>
        [Description("VIA EUROPE")]
        ViaEurope,

        /// <summary>
        /// BetweenMowAndArea3.
        /// </summary>
        [Description("BETWEEN MOW AND POINTS IN AREA 3 (NOT VIA SIBERIA)")]
        BetweenMoscowAndArea3,

        /// <summary>
        /// MiddleEast.
        /// </summary>
        [Description("MIDDLE EAST (OTHER THAN ADEN)")]
        MiddleEast,

        /// <summary>
        /// ViaNorthOrCentralPacific.
        /// </summary>
        [Description("VIA NORTH OR CENTRAL PACIFIC")]
        ViaNorthOrCentralPacific,

        /// <summary>
        /// ViaSouthCentralOrNorthPacific.
        /// </summary>
        [Description("VIA SOUTH / CENTRAL OR NORTH PACIFIC")]
        ViaSouthCentralOrNorthPacific,

        /// <summary>
        /// Via Pacific and via North America.
        /// </summary>
        [Description("VIA PACIFIC AND VIA NORTH AMERICA")]
        ViaPacificAndViaNorthAmerica,

        /// <summary>
        /// Via North Polar Route.
        /// </summary>
        [Description("VIA NORTH POLAR ROUTE")]
        ViaNorthPolarRoute,

        /// <summary>
        /// ViaSouthAtlantic.
        /// </summary>
        [Description("VIA SOUTH ATLANTIC IN BOTH DIRECTIONS")]
        ViaSouthAtlantic,

        /// <summary>
        /// Via South Atlantic one direction.
        /// </summary>
        [Description("VIA SOUTH ATLANTIC IN AT LEAST ONE DIRECTION\nI.E. OTHER DIRECTION MAY BE VIA NORTH/MID ATLANTIC")]
        ViaSouthAtlanticOneDirection,

        /// <summary>
        /// Via South Polar.
        /// </summary>
        [Description("VIA SOUTH POLAR")]
        ViaSouthPolar,

        /// <summary>
        /// ViaNonstopBetweenUssrOrEuropeAndJapanKorea.
        /// </summary>
        [Description("A) VIA NON-STOP FLIGHTS BETWEEN USSR AND JAPAN/KOREA\nB) VIA NON-STOP FLIGHTS BETWEEN EUROPE AND JAPAN/KOREA")]
        ViaNonstopBetweenUssrOrEuropeAndJapanKorea,

        /// <summary>
        /// Within Western Hemisphere.
        /// </summary>
        [Description("WITHIN THE WESTERN HEMISPHERE")]
        WithinWesternHemisphere,

        /// <summary>
        /// BetweenRussiaAndArea3.
        /// </summary>
        [Description("BETWEEN RUSSIA AND AREA 3 EXCEPT CHINA WITH NON-STOP FLIGHTS BETWEEN RUSSIA AND JAPAN/KOREA")]
        BetweenRussiaAndArea3,
        
        /// <summary>
        /// Within area two.
        /// </summary>
        [Description("WITHIN AREA TWO")]
        Area2,

        /// <summary>
        /// Circle Trip.
        /// </summary>
        [Description("CIRCLE TRIP")]
        CircleTrip,
        
        /// <summary>
        /// Domestic Service.
        /// </summary>
        [Description("DOMESTIC SERVICE")]
        DomesticService,

        /// <summary>
        /// Via Mid-Atlantic.
        /// </summary>
        [Description("VIA MID ATLANTIC")]
        MidAtlantic,

        /// <summary>
        /// Via North Central Atlantic.
        /// </summary>
        [Description("VIA NORTH CENTRAL ATLANTIC")]
        NorthCentralAtlantic,

        /// <summary>
        /// Round the world.
        /// </summary>
        [Description("ROUND THE WORLD")]
        RoundTheWorld,

        /// <summary>
        /// Via South pacific.
        /// </summary>
        [Description("VIA SOUTH PACIFIC")]
        SouthPacific,
        
        /// <summary>
        /// UsCanada
        /// </summary>
        [Description("VIA TRANSBORDER US/CANADA")]
        UsCanada,

        /// <summary>
        /// US to Mexico.
        /// </summary>
        [Description("VIA TRANSBORDER US/MEXICO")]
        UsMexico,

        /// <summary>
        /// Canada.
        /// </summary>
        [Description("WITHIN CANADA")]
        Canada,

        /// <summary>
        /// US.
        /// </summary>
        [Description("WITHIN UNITED STATES")]
        UnitedStates
    }

    /// <summary>
    /// Hotel Advertiser Type.
    /// </summary>
    public enum HotelAdvertiserCategory
    {
        /// <summary>
        /// Special Features.
        /// </summary>
        [Description("HOTEL_ADVERTISER_CATEGORY_SPECIAL_FEATURES")]
        SpecialFeatures,

        /// <summary>
        /// Promotional Information.
        /// </summary>
        [Description("HOTEL_ADVERTISER_CATEGORY_PROMOTIONAL_INFORMATION")]
        PromotionalInformation,

        /// <summary>
        /// Local Attractions.
        /// </summary>
        [Description("HOTEL_ADVERTISER_CATEGORY_LOCAL_ATTRACTIONS")]
        LocalAttractions
    }

    /// <summary>
    /// Representation of hotel amentities.
    /// </summary>
    public enum HotelAmenity
    {
        /// <summary>
        /// The air condition.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "AIR", IsSyncWithHost = true, Name = "AirCondition")]
        AirCondition, 

        /// <summary>
        /// The airline desk.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        AirlineDesk, 

        /// <summary>
        /// The childcare.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "BAB", IsSyncWithHost = true, Name = "Childcare")]
        Childcare, 

        /// <summary>
        /// The balcony.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Balcony, 

        /// <summary>
        /// The children programs.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "PRO", IsSyncWithHost = true, Name = "ChildrenPrograms")]
        ChildrenPrograms, 

        /// <summary>
        /// The hair salon.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "HAIR", IsSyncWithHost = true, Name = "HairSalon")]
        HairSalon, 

        /// <summary>
        /// The internet.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "HSI", IsSyncWithHost = true, Name = "Internet")]
        Internet, 

        /// <summary>
        /// The breakfast.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Breakfast, 

        /// <summary>
        /// The car rental desk.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        CarRentalDesk, 

        /// <summary>
        /// The casino.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Casino, 

        /// <summary>
        /// The coffee shop.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        CoffeeShop, 

        /// <summary>
        /// The children stayfree.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        ChildrenStayfree, 

        /// <summary>
        /// The computer bus.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        ComputerBus, 

        /// <summary>
        /// The concierge desk.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "CON", IsSyncWithHost = true, Name = "ConciergeDesk")]
        ConciergeDesk, 

        /// <summary>
        /// The concierge level.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        ConciergeLevel, 

        /// <summary>
        /// The connecting rooms.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        ConnectingRooms, 

        /// <summary>
        /// The continental breakfast.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        ContinentalBreakfast, 

        /// <summary>
        /// The dinner.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Dinner, 

        /// <summary>
        /// The efficiency.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Efficiency, 

        /// <summary>
        /// The elevators.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Elevators, 

        /// <summary>
        /// The entertainment.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "ENT", IsSyncWithHost = true, Name = "Entertainment")]
        Entertainment, 

        /// <summary>
        /// The family plan.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "FAM", IsSyncWithHost = true, Name = "FamilyPlan")]
        FamilyPlan, 

        /// <summary>
        /// The fireplace.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Fireplace, 

        /// <summary>
        /// The free transportation.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        FreeTransportation, 

        /// <summary>
        /// The game room.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        GameRoom, 

        /// <summary>
        /// The gift shop.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        GiftShop, 

        /// <summary>
        /// The golf.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "GOL", IsSyncWithHost = true, Name = "Golf")]
        Golf, 

        /// <summary>
        /// The handicap facility.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "HAN", IsSyncWithHost = true, Name = "HandicapFacility")]
        HandicapFacility, 

        /// <summary>
        /// The health club.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "HEA", IsSyncWithHost = true, Name = "HealthClub")]
        HealthClub, 

        /// <summary>
        /// The microwave.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Microwave, 

        /// <summary>
        /// The kitchen.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "KIT", IsSyncWithHost = true, Name = "Kitchen")]
        Kitchen, 

        /// <summary>
        /// The laundry and/or valet.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "LAU", IsSyncWithHost = true, Name = "LaundryAndOrValet")]
        LaundryAndOrValet, 

        /// <summary>
        /// The lounge.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Lounge, 

        /// <summary>
        /// The lunch.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Lunch, 

        /// <summary>
        /// The meal plan.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        MealPlan, 

        /// <summary>
        /// The meeting room.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "MEE", IsSyncWithHost = true, Name = "MeetingRoom")]
        MeetingRoom, 

        /// <summary>
        /// The mini bar.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "MIN", IsSyncWithHost = true, Name = "MiniBar")]
        MiniBar, 

        /// <summary>
        /// The movies.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "MOV", IsSyncWithHost = true, Name = "Movies")]
        Movies, 

        /// <summary>
        /// The multilingual.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Multilingual, 

        /// <summary>
        /// The nonsmoking room.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "NOS", IsSyncWithHost = true, Name = "NonsmokingRoom")]
        NonsmokingRoom, 

        /// <summary>
        /// The parking.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "PAR", IsSyncWithHost = true, Name = "Parking")]
        Parking, 

        /// <summary>
        /// The free parking.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "FPA", IsSyncWithHost = true, Name = "FreeParking")]
        FreeParking, 

        /// <summary>
        /// The small pets allowed.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "PET", IsSyncWithHost = true, Name = "SmallPetsAllowed")]
        SmallPetsAllowed, 

        /// <summary>
        /// The phone service.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        PhoneService, 

        /// <summary>
        /// The indoor or outdoor pool.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "POO", IsSyncWithHost = true, Name = "IndoorOrOutdoorPool")]
        IndoorOrOutdoorPool, 

        /// <summary>
        /// The indoor pool.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "IND", IsSyncWithHost = true, Name = "IndoorPool")]
        IndoorPool, 

        /// <summary>
        /// The outdoor pool.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "OUT", IsSyncWithHost = true, Name = "OutdoorPool")]
        OutdoorPool, 

        /// <summary>
        /// The porters.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Porters, 

        /// <summary>
        /// The refrigerator.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Refrigerator, 

        /// <summary>
        /// The restaurant.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "RES", IsSyncWithHost = true, Name = "Restaurant")]
        Restaurant, 

        /// <summary>
        /// The room service.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "ROO", IsSyncWithHost = true, Name = "RoomService")]
        RoomService, 

        /// <summary>
        /// The oriental room.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        OrientalRoom, 

        /// <summary>
        /// The western room.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        WesternRoom, 

        /// <summary>
        /// The safe in room.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        SafeInRoom, 

        /// <summary>
        /// The safe deposit.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        SafeDeposit, 

        /// <summary>
        /// The sauna.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "SAU", IsSyncWithHost = true, Name = "Sauna")]
        Sauna, 

        /// <summary>
        /// The secretary service.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "SEC", IsSyncWithHost = true, Name = "SecretaryService")]
        SecretaryService, 

        /// <summary>
        /// The shower.
        /// </summary>
        Shower, 

        /// <summary>
        /// The snow and or waterskiing.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        SnowAndOrWaterskiing, 

        /// <summary>
        /// The snow skiing.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        SnowSkiing, 

        /// <summary>
        /// The waterskiing.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Waterskiing, 

        /// <summary>
        /// The spa.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Spa, 

        /// <summary>
        /// The tennis court.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "TEN", IsSyncWithHost = true, Name = "TennisCourt")]
        TennisCourt, 

        /// <summary>
        /// The tour desk.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        TourDesk, 

        /// <summary>
        /// The tv.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        TV, 

        /// <summary>
        /// The cable tv.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "CAB", IsSyncWithHost = true, Name = "CableTV")]
        CableTV, 

        /// <summary>
        /// The vcr.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Vcr, 

        /// <summary>
        /// The waterbed.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Waterbed, 

        /// <summary>
        /// The private bath.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        PrivateBath, 

        /// <summary>
        /// The wet bar.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "WET", IsSyncWithHost = true, Name = "WetBar")]
        WetBar, 

        /// <summary>
        /// The ac 120.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        AC120, 

        /// <summary>
        /// The dc 120.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        DC120, 

        /// <summary>
        /// The ac 220.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        AC220, 

        /// <summary>
        /// The dc 220.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        DC220, 

        /// <summary>
        /// The fax service.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        FaxService, 

        /// <summary>
        /// The jogging track.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        JoggingTrack, 

        /// <summary>
        /// The sofa bed.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        SofaBed, 

        /// <summary>
        /// The photocopy service.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        PhotocopyService, 

        /// <summary>
        /// The bathtub.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Bathtub, 

        /// <summary>
        /// The fire safety device.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "FIRE", IsSyncWithHost = true, Name = "FireSafety")]
        FireSafety,

        /// <summary>
        /// The beauty parlour.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        BeautyParlour,

        /// <summary>
        /// The Barber.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        Barber,

        /// <summary>
        /// The HairDresser.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "")]
        HairDresser
    }
    
    /// <summary>
    /// helpful for modify Hotel, Car and Hotel & Car (HCH)
    /// </summary>
    public enum HotelAndCarModifyType
    {
        /// <summary>
        /// to ambiguous matching type in dates modify after delete-1
        /// </summary>
        Date,

        /// <summary>
        /// to ambiguous matching type in type modify after delete-2
        /// </summary>
        Type,

        /// <summary>
        /// to ambiguous matching type in type modify after delete-3
        /// </summary>
        ModifyOptionalInfo,

        /// <summary>
        /// to ambiguous matching type in type modify after delete-3
        /// </summary>
        DeleteOptionalInfo,

        /// <summary>
        /// to ambiguous matching type in type modify no type match
        /// </summary>
        Unknown
    }

    /// <summary>
    /// The availability status of a hotel property.
    /// 
    ///  
    /// </summary>
    public enum HotelAvailability
    {
        /// <summary>
        /// The status of the property's availability is not known.
        /// 
        ///  
        /// </summary>
        AvailabilityStatusIsNotKnown,

        /// <summary>
        /// The property is available.
        /// 
        ///  
        /// </summary>
        PropertyIsAvailable,

        /// <summary>
        /// The property is not available.
        /// 
        ///  
        /// </summary>
        PropertyIsNotAvailable,

        /// <summary>
        /// The property is available for dates, but not for rates.
        /// 
        ///  
        /// </summary>
        PropertyIsAvailableForDatesButNotForRates,

        /// <summary>
        /// At least one room is available on request. NOTE: Use the CommuniqueIndicator property to obtain specific rooms that are available On Request.
        /// 
        ///  
        /// </summary>
        PropertyIsAvailableOnRequest
    }

    /// <summary>
    /// Describes a hotel's bed type.
    /// 
    ///  
    /// </summary>
    public enum HotelBedType
    {
        /// <summary>
        /// Unknown.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("")]
        Unknown,

        /// <summary>
        /// Any.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("Any")]
        Any,

        /// <summary>
        /// King-size.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("King size")]
        KingSize,

        /// <summary>
        /// Queen-size.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("Queen size")]
        QueenSize,

        /// <summary>
        /// Double bed.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("Double")]
        DoubleBed,

        /// <summary>
        /// Twin beds.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("Twin")]
        TwinBeds,

        /// <summary>
        /// Single bed.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("Single")]
        SingleBed
    }

    /// <summary>
    /// Describes a hotel's location.
    /// 
    ///  
    /// </summary>
    public enum HotelLocation
    {
        /// <summary>
        /// Unknown Location.
        /// 
        ///  
        /// </summary>
        Unknown,

        /// <summary>
        /// Any.
        /// 
        ///  
        /// </summary>
        Any,

        /// <summary>
        /// City.
        /// 
        ///  
        /// </summary>
        City,

        /// <summary>
        /// Airport.
        /// 
        ///  
        /// </summary>
        Airport,

        /// <summary>
        /// Resort.
        /// 
        ///  
        /// </summary>
        Resort,

        /// <summary>
        /// Suburb.
        /// 
        ///  
        /// </summary>
        Suburb,

        /// <summary>
        /// North Suburb.
        /// 
        ///  
        /// </summary>
        NorthSuburb,

        /// <summary>
        /// East Suburb.
        /// 
        ///  
        /// </summary>
        EastSuburb,

        /// <summary>
        /// South Suburb.
        /// 
        ///  
        /// </summary>
        SouthSuburb,

        /// <summary>
        /// West Suburb.
        /// 
        ///  
        /// </summary>
        WestSuburb,

        /// <summary>
        /// Down Town.
        /// 
        ///  
        /// </summary>
        Downtown,

        /// <summary>
        /// Beach.
        /// 
        ///  
        /// </summary>
        Beach,

        /// <summary>
        /// Business.
        /// 
        ///  
        /// </summary>
        Business,

        /// <summary>
        /// Country.
        /// 
        ///  
        /// </summary>
        Country,

        /// <summary>
        /// Entertainment.
        /// 
        ///  
        /// </summary>
        Entertainment,

        /// <summary>
        /// Financial.
        /// 
        ///  
        /// </summary>
        Financial,

        /// <summary>
        /// Highway.
        /// 
        ///  
        /// </summary>
        Highway,

        /// <summary>
        /// Lake.
        /// 
        ///  
        /// </summary>
        Lake,

        /// <summary>
        /// Mountains.
        /// 
        ///  
        /// </summary>
        Mountains,

        /// <summary>
        /// Shopping.
        /// 
        ///  
        /// </summary>
        Shopping,

        /// <summary>
        /// Theatre.
        /// 
        ///  
        /// </summary>
        Theatre,

        /// <summary>
        /// US Government facility.
        /// 
        ///  
        /// </summary>
        USGovernmentFacility,

        /// <summary>
        /// Information Location.
        /// 
        ///  
        /// </summary>
        InformationLocation,

        /// <summary>
        /// US Military location.
        /// 
        ///  
        /// </summary>
        USMilitaryLocation,

        /// <summary>
        /// National Park.
        /// 
        ///  
        /// </summary>
        NationalPark,

        /// <summary>
        /// State park.
        /// 
        ///  
        /// </summary>
        StatePark,

        /// <summary>
        /// Attraction.
        /// 
        ///  
        /// </summary>
        Attraction,

        /// <summary>
        /// University.
        /// 
        ///  
        /// </summary>
        University,

        /// <summary>
        /// Convention Center.
        /// 
        ///  
        /// </summary>
        ConventionCenter,
        WithinMiles
    }

    /// <summary>
    /// Describes a hotel's meal plan.
    /// 
    ///  
    /// </summary>
    public enum HotelMealPlan
    {
        /// <summary>
        /// Unknown.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "")]
        [DescriptionAttribute("")]
        Unknown,

        /// <summary>
        /// All Inclusive
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "INCLSV")]
        [DescriptionAttribute("ALL INCLUSIVE")]
        AllInclusive,

        /// <summary>
        /// American Plan
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "ALL")]
        [DescriptionAttribute("AMERICAN")]
        American,

        /// <summary>
        /// Bed and Breakfast.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "BDBRK")]
        [DescriptionAttribute("BED AND BREACKFAST")]
        BedAndBreakfast,

        /// <summary>
        /// Buffet Breakfast.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "BUFFET")]
        [DescriptionAttribute("BUFFET BREAKFAST")]
        BuffetBreakfast,

        /// <summary>
        /// Caribbean Breakfast.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "CARIBN")]
        [DescriptionAttribute("CARIBBEAN BREAKFAST")]
        CaribbeanBreakfast,

        /// <summary>
        /// Continental Breakfast.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "CONTL")]
        [DescriptionAttribute("CONTINNENTAL PLAN")]
        ContinentalPlan,

        /// <summary>
        /// English Breakfast.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "FULL")]
        [DescriptionAttribute("ENGLISH BREAKFAST")]
        EnglishBreakfast,

        /// <summary>
        /// European Plan.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "EURPN")]
        [DescriptionAttribute("EUROPEAN PLAN")]
        EuropeanPlan,

        /// <summary>
        /// Family Plan.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "FAMLYP")]
        [DescriptionAttribute("FAMILY PLAN")]
        FamilyPlan,

        /// <summary>
        /// Full Board.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "ALL")]
        [DescriptionAttribute("FULL BOARD")]
        FullBoard,

        /// <summary>
        /// Full Breakfast.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "FULL")]
        [DescriptionAttribute("FULL BREAKFAST")]
        FullBreakfast,

        /// <summary>
        /// Half Board.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "2MEALS")]
        [DescriptionAttribute("HALF BOARD")]
        HalfBoard,

        /// <summary>
        /// As Brochured.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "BRCHRD")]
        [DescriptionAttribute("AS BROCHURED")]
        AsBrochured,

        /// <summary>
        /// Room Only.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "ROOM")]
        [DescriptionAttribute("ROOM ONLY")]
        RoomOnly,

        /// <summary>
        /// Self Catering.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "SELF")]
        [DescriptionAttribute("SELF CATERING")]
        SelfCatering,

        /// <summary>
        /// Bermuda.
        /// 
        ///  
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "BRMDA")]
        [DescriptionAttribute("BERMUDA")]
        Bermuda,

        /// <summary>
        /// Dinner Bed and Breakfast.
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "DINBRK")]
        [DescriptionAttribute("DINNER BED AND BREAKFAST")]
        DinnerBedAndBreakfast,

        /// <summary>
        /// Family American.
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "FAMLYA")]
        [DescriptionAttribute("FAMILY AMERICAN")]
        FamilyAmerican,

        /// <summary>
        /// Breakfast.
        /// </summary>
        [HotelMealPlanCustomDescription(CustomDescription = "BRKFST")]
        [DescriptionAttribute("BREAKFAST")]
        BreakFast,
    }

    /// <summary>
    /// Defines which measurement unit will be used in Distance.
    /// 
    /// </summary>
    public enum HotelMeasurementUnit
    {
        /// <summary>
        /// Distance will have Miles as a measurment unit
        /// </summary>
        [Description("HotelMiles")]
        Miles,

        /// <summary>
        /// Distance will have Kilometers as a measurment unit
        /// </summary>
        [Description("HotelKilometers")]
        Kilometers
    }

    /// <summary>
    /// Describes what type of property is at a hotel.
    /// 
    ///  
    /// </summary>
    public enum HotelPropertyType
    {
        /// <summary>
        /// Hotel.
        /// 
        ///  
        /// </summary>
        Hotel,

        /// <summary>
        /// Motel.
        /// 
        ///  
        /// </summary>
        Motel,

        /// <summary>
        /// Suites.
        /// 
        ///  
        /// </summary>
        Suites,

        /// <summary>
        /// Condominium.
        /// 
        ///  
        /// </summary>
        Condo,

        /// <summary>
        /// Resort Hotel.
        /// 
        ///  
        /// </summary>
        Resort,

        /// <summary>
        /// Unknown.
        /// 
        ///  
        /// </summary>
        Unknown,
        ResortHotel,
        Inn,
        AllPropertyTypes
    }

    /// <summary>
    /// Lists Sabre hotel rate categories.
    /// 
    ///  
    /// </summary>
    public enum HotelRateCategory
    {
        /// <summary>
        /// Standard.
        /// 
        ///  
        /// </summary>
        Standard,

        /// <summary>
        /// Corporate.
        /// 
        ///  
        /// </summary>
        Corporate,

        /// <summary>
        /// Government.
        /// 
        ///  
        /// </summary>
        Government,

        /// <summary>
        /// Military.
        /// 
        ///  
        /// </summary>
        Military,

        /// <summary>
        /// Senior_Citizen.
        /// 
        ///  
        /// </summary>
        SeniorCitizen,

        /// <summary>
        /// Special.
        /// 
        ///  
        /// </summary>
        Special,

        /// <summary>
        /// Weekend.
        /// 
        ///  
        /// </summary>
        Weekend,

        /// <summary>
        /// Package.
        /// 
        ///  
        /// </summary>
        Package,

        /// <summary>
        /// Family_Plan.
        /// 
        ///  
        /// </summary>
        FamilyPlan,

        /// <summary>
        /// Association.
        /// 
        ///  
        /// </summary>
        Association,

        /// <summary>
        /// Tour.
        /// 
        ///  
        /// </summary>
        Tour,

        /// <summary>
        /// Convention.
        /// 
        ///  
        /// </summary>
        Convention,

        /// <summary>
        /// Travel_Industry.
        /// 
        ///  
        /// </summary>
        TravelIndustry,

        /// <summary>
        /// Hotel_Club_Members.
        /// 
        ///  
        /// </summary>
        HotelClubMembers,

        /// <summary>
        /// All.
        /// 
        ///  
        /// </summary>
        All
    }

    /// <summary>
    /// The rate type that defines what type of rate will be used when booking the property.
    /// Based on Fenvato GBS Hotel Description and WEB 3.0 
    /// rate type hotel sell option as sabre no this option available
    ///  
    /// </summary>
    public enum HotelRateType
    {
        /// <summary>
        /// Unknown.
        /// 
        ///  
        /// </summary>
        Unknown,

        /// <summary>
        /// Per Night.
        /// 
        ///  
        /// </summary>
        PerNight,

        /// <summary>
        /// Approximate Total Excluding Taxes.
        /// 
        ///  
        /// </summary>
        ApproximateTotalExcludingTaxes,

        /// <summary>
        /// Approximate Total Including Taxes.
        /// 
        ///  
        /// </summary>
        ApproximateTotalIncludingTaxes,

        /// <summary>
        /// Approximate Total Including Taxes and Surcharges.
        /// 
        ///  
        /// </summary>
        ApproximateTotalIncludingTaxesAndSurcharges
    }

    /// <summary>
    /// The hotel reference point type that defines what type of distance is referenced in the  EndingReferencePointType Property.
    /// 
    ///  
    /// </summary>
    public enum HotelReferencePointType
    {
        /// <summary>
        /// Unknown
        /// 
        ///  
        /// </summary>
        Unknown,

        /// <summary>
        /// attraction
        /// 
        ///  
        /// </summary>
        Attraction,

        /// <summary>
        /// City
        /// 
        ///  
        /// </summary>
        SuburbanCity,

        /// <summary>
        /// Port
        /// 
        ///  
        /// </summary>
        Port,

        /// <summary>
        /// Train Station
        /// 
        ///  
        /// </summary>
        TrainStation
    }

    /// <summary>
    /// The type of guarantee associated with a hotel room.
    /// 
    ///  
    /// </summary>
    public enum HotelRoomGuarantee
    {
        /// <summary>
        /// Unspecified.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("")]
        Unspecified,

        /// <summary>
        /// Guarantee.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("G")]
        Guarantee,

        /// <summary>
        /// Deposit.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("D")]
        Deposit,

        /// <summary>
        /// Prepayment.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("P")]
        Prepayment,
        DepositRequiredHonored,
        GuaranteedHonored
    }

    /// <summary>
    /// Describes the types of rooms that can be requested when making a room reservation.
    /// 
    ///  
    /// </summary>
    public enum HotelRoomType
    {
        /// <summary>
        /// Any.
        /// 
        ///  
        /// </summary>
        Any,

        /// <summary>
        /// Standard.
        /// 
        ///  
        /// </summary>
        Standard,

        /// <summary>
        /// Deluxe.
        /// 
        ///  
        /// </summary>
        Deluxe,

        /// <summary>
        /// Superior.
        /// 
        ///  
        /// </summary>
        Superior,

        /// <summary>
        /// Moderate.
        /// 
        ///  
        /// </summary>
        Moderate,

        /// <summary>
        /// Non-Smoking.
        /// 
        ///  
        /// </summary>
        NonsmokingRoom,

        /// <summary>
        /// Suite.
        /// 
        ///  
        /// </summary>
        Suite,
        All,
        Handicapped,
        Suites,
        Studio,
        View,
        NonSmoking
    }

    /// <summary>
    /// Describes the different types of room views that can be requested.
    /// 
    ///  
    /// </summary>
    public enum HotelRoomView
    {
        /// <summary>
        /// Unknown.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("Unknown")]
        Unknown,

        /// <summary>
        /// AirportView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("AirportView")]
        AirportView,

        /// <summary>
        /// BayView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("BayView")]
        BayView,

        /// <summary>
        /// CityView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("CityView")]
        CityView,

        /// <summary>
        /// CourtyardView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("CourtyardView")]
        CourtyardView,

        /// <summary>
        /// GolfView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("GolfView")]
        GolfView,

        /// <summary>
        /// HarborView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("HarborView")]
        HarborView,

        /// <summary>
        /// IntercostalView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("IntercostalView")]
        IntercostalView,

        /// <summary>
        /// LakeView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("LakeView")]
        LakeView,

        /// <summary>
        /// MarinaView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("MarinaView")]
        MarinaView,

        /// <summary>
        /// MountainView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("MountainView")]
        MountainView,

        /// <summary>
        /// OceanView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("OceanView")]
        OceanView,

        /// <summary>
        /// PoolView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("PoolView")]
        PoolView,

        /// <summary>
        /// RiverView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("RiverView")]
        RiverView,

        /// <summary>
        /// WaterView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("WaterView")]
        WaterView,

        /// <summary>
        /// BeachView
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("BeachView")]
        BeachView,

        /// <summary>
        /// GardenView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("GardenView")]
        GardenView,

        /// <summary>
        /// ParkView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("ParkView")]
        ParkView,

        /// <summary>
        /// ForestView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("ForestView")]
        ForestView,

        /// <summary>
        /// RainforestView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("RainforestView")]
        RainforestView,

        /// <summary>
        /// VariousView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("VariousView")]
        VariousView,

        /// <summary>
        /// LimitedView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("LimitedView")]
        LimitedView,

        /// <summary>
        /// SlopeView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("SlopeView")]
        SlopeView,

        /// <summary>
        /// StripView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("StripView")]
        StripView,

        /// <summary>
        /// CountrysideView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("CountrysideView")]
        CountrysideView,

        /// <summary>
        /// SeaView.
        /// 
        ///  
        /// </summary>
        [DescriptionAttribute("SeaView")]
        SeaView
    }

    /// <summary>
    /// Description of TextRules. 
    /// 
    ///  
    /// </summary>
    public enum HotelTextRulesCategory
    {
        /// <summary>
        /// Unknown.
        /// 
        ///  
        /// </summary>
        Unknown,

        /// <summary>
        /// PromotionalData.
        /// 
        ///  
        /// </summary>
        PromotionalData,

        /// <summary>
        /// Rate Description.
        /// 
        ///  
        /// </summary>
        RateDescription,

        /// <summary>
        /// RoomRateData.
        /// 
        ///  
        /// </summary>
        RoomRateData,

        /// <summary>
        /// Rate Text.
        /// 
        ///  
        /// </summary>
        RateText,

        /// <summary>
        /// Guarantee.
        /// 
        ///  
        /// </summary>
        Guarantee,

        /// <summary>
        /// Cancellation.
        /// 
        ///  
        /// </summary>
        Cancellation,

        /// <summary>
        /// Deposit.
        /// 
        ///  
        /// </summary>
        Deposit,

        /// <summary>
        /// CheckInAndOut.
        /// 
        ///  
        /// </summary>
        CheckInAndOut,

        /// <summary>
        /// Room Details.
        /// 
        ///  
        /// </summary>
        RoomDetails,

        /// <summary>
        /// ExtraCharges.
        /// 
        ///  
        /// </summary>
        ExtraCharges,

        /// <summary>
        /// Packages.
        /// 
        ///  
        /// </summary>
        Packages,

        /// <summary>
        /// Property.
        /// 
        ///  
        /// </summary>
        Property,

        /// <summary>
        /// Location.
        /// 
        ///  
        /// </summary>
        Location,

        /// <summary>
        /// Miscellaneous.
        /// 
        ///  
        /// </summary>
        Miscellaneous,

        /// <summary>
        /// RateAmount.
        /// 
        ///  
        /// </summary>
        RateAmount,

        /// <summary>
        /// Alternate Rate Amount.
        /// 
        ///  
        /// </summary>
        AlternateRateAmount,

        /// <summary>
        /// Rate Comment.
        /// 
        ///  
        /// </summary>
        RateComment,

        /// <summary>
        /// Number Of Nights.
        /// 
        ///  
        /// </summary>
        NumberOfNights,

        /// <summary>
        /// Address.
        /// 
        ///  
        /// </summary>
        Address,

        /// <summary>
        /// Fax.
        /// 
        ///  
        /// </summary>
        Fax,

        /// <summary>
        /// Phone.
        /// 
        ///  
        /// </summary>
        Phone,

        /// <summary>
        /// Approximate Total.
        /// 
        ///  
        /// </summary>
        ApproximateTotal,

        /// <summary>
        /// Total Amount.
        /// 
        ///  
        /// </summary>
        TotalAmount,
        /// <summary>
        /// The categories the hotel rate rules screen also sorts rules into (currency, penalty,
        /// no-show and base amount regulations, average, minimum and maximum rates).
        /// </summary>
        Currency,
        PenaltyRegulations,
        NoShowRegulations,
        BaseAmount,
        AverageRate,
        MinimumRate,
        MaximumRate
    }

    /// <summary>
    /// Describes a hotel's transportation system.
    /// 
    ///  
    /// </summary>
    public enum HotelTransportation
    {
        /// <summary>
        /// Any.
        /// 
        ///  
        /// </summary>
        Any,

        /// <summary>
        /// Other.
        /// 
        ///  
        /// </summary>
        Other,

        /// <summary>
        /// Walk.
        /// 
        ///  
        /// </summary>
        Walk,

        /// <summary>
        /// Courtesy Bus.
        /// 
        ///  
        /// </summary>
        CourtesyBus,

        /// <summary>
        /// Limo.
        /// 
        ///  
        /// </summary>
        Limo,

        /// <summary>
        /// Public.
        /// 
        ///  
        /// </summary>
        Public,

        /// <summary>
        /// Subway/Underground.
        /// 
        ///  
        /// </summary>
        SubwayUnderground,

        /// <summary>
        /// Bus.
        /// 
        ///  
        /// </summary>
        Bus,

        /// <summary>
        /// Taxi.
        /// 
        ///  
        /// </summary>
        Taxi,

        /// <summary>
        /// Rental Car.
        /// 
        ///  
        /// </summary>
        RentalCar,
        All,
        FreePkgAirportShuttle,
        FreePkgLimoAside,
        OrganizedSportServices,
        RentalCarsOnSite,
        ShuttleToConcert,
        ShuttleToMall,
        ArrangeTransportation,
        NoTransportation,
        AirportShuttle
    }
}
