using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    using Fenvato.Core.Attributes;

    /// <summary>
    /// Members are four-letter codes with explicit values, so the stored or exchanged number stays
    /// fixed when members are reordered or inserted; never renumber an existing member.
    /// </summary>
    public enum AmenityType
    {
        /// <summary>
        /// Zero is the default for an unset field, so any amenity that was never assigned reads as
        /// UNKN rather than as a real amenity.
        /// </summary>
        UNKN = 0 /* Unknown or not specified */,
        /// <summary>
        /// Only members carrying ImageUrl take part in whatever image lookup reads that attribute;
        /// members without it, such as BRFT or POOL, must not be assumed to have an image.
        /// </summary>
        [ImageUrl]
        [Description("Air Conditioning")]
        AICO /* Air Conditioning */ = 1,
        [ImageUrl]
        [Description("Airline Desk")]
        AIDE /* Airline Desk */ = 2,
        [ImageUrl]
        [Description("Child Care")]
        CHCA /* Child Care */ = 3,
        [ImageUrl]
        [Description("Balcony")]
        BALC /* Balcony */ = 4,
        [ImageUrl]
        [Description("Children's Programs")]
        CHPR /* Children's Programs */ = 5,
        [ImageUrl]
        [Description("Hair Salon")]
        HASA /* Hair Salon */ = 6,
        [ImageUrl]
        [Description("High Speed Internet")]
        HSPI /* High Speed Internet */ = 7,
        /// <summary>
        /// No ImageUrl here, unlike most neighbours, so breakfast is label-only.
        /// </summary>
        [Description("Breakfast")]
        BRFT /* Breakfast */ = 8,
        [ImageUrl]
        [Description("Car Rental Desk")]
        CARE /* Car Rental Desk */ = 9,
        [ImageUrl]
        [Description("Casino")]
        CASI /* Casino */ = 10,
        [ImageUrl]
        [Description("Coffee Shop")]
        COSH /* Coffee Shop */ = 11,
        [ImageUrl]
        [Description("Children Stay Free")]
        CSFR /* Children Stay Free */ = 12,
        [ImageUrl]
        [Description("Computer Bus Center")]
        COBU /* Computer Bus Center */ = 13,
        [ImageUrl]
        [Description("Concierge Desk")]
        CODE /* Concierge Desk */ = 14,
        [ImageUrl]
        [Description("Concierge Level")]
        COLE /* Concierge Level */ = 15,
        [ImageUrl]
        [Description("Connect Rooms")]
        CORO /* Connect Rooms */ = 16,
        [ImageUrl]
        [Description("Continental Breakfast")]
        COBR /* Continental Breakfast */ = 17,
        [Description("Dinner")]
        DINR /* Dinner */ = 18,
        [ImageUrl]
        [Description("Efficiencies")]
        EFFI /* Efficiencies */ = 19,
        [ImageUrl]
        [Description("Elevators")]
        ELEV /* Elevators */ = 20,
        [ImageUrl]
        [Description("Entertainment")]
        ENTR /* Entertainment */ = 21,
        [ImageUrl]
        [Description("Family Plan")]
        FAPL /* Family Plan */ = 22,
        [ImageUrl]
        [Description("Fireplace")]
        FPLC /* Fireplace */ = 23,
        [Description("Free Transportation")]
        FRTR /* Free Transportation */ = 24,
        [ImageUrl]
        [Description("Game Room")]
        GARO /* Game Room */ = 25,
        [ImageUrl]
        [Description("Gift Shop")]
        GISH /* Gift Shop */ = 26,
        [ImageUrl]
        [Description("Golf")]
        GOLF /* Golf */ = 27,
        [ImageUrl]
        [Description("Handicap Facilities")]
        HAFA /* Handicap Facilities */ = 28,
        [Description("Health Club")]
        HECL /* Health Club */ = 29,
        [ImageUrl]
        [Description("Microwave Oven")]
        MIOV /* Microwave Oven */ = 30,
        [ImageUrl]
        [Description("Kitchen")]
        KTCN /* Kitchen */ = 31,
        [ImageUrl]
        [Description("Laundry/Valet")]
        LAVA /* Laundry/Valet */ = 32,
        [ImageUrl]
        [Description("Lounge")]
        LUGE /* Lounge */ = 33,
        [Description("Lunch")]
        LNCH /* Lunch */ = 34,
        [ImageUrl]
        [Description("Meal Plan")]
        MEPL /* Meal Plan */ = 35,
        [ImageUrl]
        [Description("Meeting Facilities")]
        MEFA /* Meeting Facilities */ = 36,
        [ImageUrl]
        [Description("Mini Bar")]
        MIBA /* Mini Bar */ = 37,
        [ImageUrl]
        [Description("Movies In Room")]
        MOIR /* Movies In Room */ = 38,
        [ImageUrl]
        [Description("Multilingual")]
        MTGL /* Multilingual */ = 39,
        /// <summary>
        /// Parking, pools, restaurant, room service and non-smoking entries carry only a
        /// Description, so image-driven displays will skip them.
        /// </summary>
        [Description("Non-Smoking Room")]
        NSMR /* Non-Smoking Room */ = 40,
        [Description("Parking")]
        PARK /* Parking */ = 41,
        [Description("Free Parking")]
        FPRK /* Free Parking */ = 42,
        [ImageUrl]
        [Description("Small Pets Allowed")]
        SPAL /* Small Pets Allowed */ = 43,
        [ImageUrl]
        [Description("Phone Service")]
        PHSV /* Phone Service */ = 44,
        [Description("Pool")]
        POOL /* Pool */ = 45,
        [Description("Indoor Pool")]
        INPL /* Indoor Pool */ = 46,
        [Description("Outdoor Pool")]
        OUPL /* Outdoor Pool */ = 47,
        [ImageUrl]
        [Description("Porters")]
        PTRS /* Porters */ = 48,
        [ImageUrl]
        [Description("Refrigerator")]
        RFGR /* Refrigerator */ = 49,
        [Description("Restaurant")]
        RTNT /* Restaurant */ = 50,
        [Description("Room Service")]
        ROSE /* Room Service */ = 51,
        [ImageUrl]
        [Description("Oriental Room Style")]
        ORRO /* Oriental Room Style */ = 52,
        [ImageUrl]
        [Description("Western Room Style")]
        WERO /* Western Room Style */ = 53,
        [ImageUrl]
        [Description("Safe in Room")]
        SAIR /* Safe in Room */ = 54,
        [ImageUrl]
        [Description("Safe Deposit")]
        SADE /* Safe Deposit */ = 55,
        /// <summary>
        /// The Description text is what users see, so changing this label changes the displayed
        /// wording while the code SAUN and value 56 stay the same.
        /// </summary>
        [ImageUrl]
        [Description("Saunat")]
        SAUN /* Saunat */ = 56,
        [ImageUrl]
        [Description("Secretarial Service")]
        SCCV /* Secretarial Service */ = 57,
        [Description("Shower")]
        SHWR /* Shower */ = 58,
        [ImageUrl]
        [Description("Skiing")]
        SKII /* Skiing */ = 59,
        [ImageUrl]
        [Description("Snow Skiing")]
        SSKI /* Snow Skiing */ = 60,
        [ImageUrl]
        [Description("Water Skiing")]
        WTKI /* Water Skiing */ = 61,
        [ImageUrl]
        [Description("Spa")]
        SPAA /* Spa */ = 62,
        /// <summary>
        /// The label reads "Tennis Court" while the inline comment says "Tennis"; the Description
        /// is the one used for display.
        /// </summary>
        [ImageUrl]
        [Description("Tennis Court")]
        TNCT /* Tennis */ = 63,
        [ImageUrl]
        [Description("Tour Desk")]
        TRDK /* Tour Desk */ = 64,
        [Description("Television")]
        TELV /* Television */ = 65,
        [ImageUrl]
        [Description("Cable TV")]
        CBTV /* Cable TV */ = 66,
        [ImageUrl]
        [Description("VCR")]
        VDCR /* VCR */ = 67,
        [ImageUrl]
        [Description("Waterbed")]
        WTBD /* Waterbed */ = 68,
        [ImageUrl]
        [Description("Private Bath")]
        PRBT /* Private Bath */ = 69,
        [ImageUrl]
        [Description("Wet Bar")]
        WTBR /* Wet Bar */ = 70,
        /// <summary>
        /// Identifiers cannot start with a digit, so the voltage amenities put the letters first
        /// while the labels keep the digits first.
        /// </summary>
        [ImageUrl]
        [Description("120AC")]
        AC120 /* 120AC */ = 71,
        [ImageUrl]
        [Description("120DC")]
        DC120 /* 120DC */ = 72,
        [ImageUrl]
        [Description("220AC")]
        AC220 /* 220AC */ = 73,
        [ImageUrl]
        [Description("220DC")]
        DC220 /* 220DC */ = 74,
        [ImageUrl]
        [Description("Fax Service")]
        FXSV /* Fax Service */ = 75,
        [ImageUrl]
        [Description("Jogging Track")]
        JGTK /* Jogging Track */ = 76,
        [ImageUrl]
        [Description("Sofa Bed")]
        SFBD /* Sofa Bed */ = 77,
        [ImageUrl]
        [Description("Photo Copy Service")]
        PHCO /* Photo Copy Service */ = 78,
        [ImageUrl]
        [Description("Bath Tub")]
        BATB /* Bath Tub */ = 79,
        [ImageUrl]
        [Description("Fire Safety")]
        FSTY /* Fire Safety */ = 80,
        /// <summary>
        /// The last two members are both wireless access with different labels; they are distinct
        /// values and must not be merged.
        /// </summary>
        [Description("Free High Speed Wireless")]
        HWFR /* Free High Speed Wireless */ = 81,
        [Description("Wi/Fi Wireless LAN")]
        INWI /* Wi/Fi Wireless LAN */ = 82
    }
}
