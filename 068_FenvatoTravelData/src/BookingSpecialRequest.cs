using System;
using System.ComponentModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Row characteristic type
    /// </summary>
    [TypeConverter(typeof(EnumToStringUsingDescription))]
    public enum RowCharacteristic
    {
        /// <summary>
        /// Preferential seat
        /// </summary>
        [Description("ROW_CHARACTERISTIC_PREFERENTIAL")]
        PreferentialSeat,

        /// <summary>
        /// Restricted seat - general
        /// </summary>
        [Description("ROW_CHARACTERISTIC_RESTRICTED")]
        RestrictedSeat,

        /// <summary>
        /// Exit row
        /// </summary>
        [Description("ROW_CHARACTERISTIC_EXIT")]
        ExitRow,

        /// <summary>
        /// Bulkhead wing
        /// </summary>
        [Description("ROW_CHARACTERISTIC_BULKHEAD_WING")]
        BulkheadWing,

        /// <summary>
        /// Upper deck
        /// </summary>
        [Description("ROW_CHARACTERISTIC_UPPER_DECK")]
        UpperDeck,

        /// <summary>
        /// Exit row left
        /// </summary>
        [Description("ROW_CHARACTERISTIC_EXIT_LEFT_SIDE")]
        ExitLeftSide,

        /// <summary>
        /// Exit row right
        /// </summary>
        [Description("ROW_CHARACTERISTIC_EXIT_RIGHT_SIDE")]
        ExitRightSide,

        /// <summary>
        /// Unknown row characteristic
        /// </summary>
        [Description("ROW_CHARACTERISTIC_UNKNOWN_CHARACTERISTIC")]
        Unknown
    }

    /// <summary>
    /// Seat Map Type
    /// </summary>
    [TypeConverter(typeof(EnumToStringUsingDescription))]
    public enum SeatMapType
    {
        /// <summary>
        /// SEATMAP_TYPE_AVAILABLE_SEATS
        /// </summary>
        [Description("SEATMAP_TYPE_AVAILABLE_SEATS")]
        AvailableSeats,

        /// <summary>
        /// SEATMAP_TYPE_OCCUPIED_SEATS
        /// </summary>
        [Description("SEATMAP_TYPE_OCCUPIED_SEATS")]
        OccupiedSeats,

        /// <summary>
        /// SEATMAP_TYPE_DETAILED_SEATS
        /// </summary>
        [Description("SEATMAP_TYPE_DETAILED_SEATS")]
        Detailed,

        /// <summary>
        /// SEATMAP_TYPE_UNKNOWN
        /// </summary>
        [Description("SEATMAP_TYPE_UNKNOWN")]
        Unknown

    }

    /// <summary>
    /// Seat status
    /// </summary>
    public enum SeatStatus
    {
        /// <summary>
        /// Seat is available
        /// </summary>
        [Description("SEAT_STATUS_AVAILABLE")]
        Available,

        /// <summary>
        /// Seat is occupied
        /// </summary>
        [Description("SEAT_STATUS_OCCUPIED")]
        Occupied,

        /// <summary>
        /// Seat does not exist
        /// </summary>
        [Description("SEAT_STATUS_NOT_EXIST")]
        NotExist,

        /// <summary>
        /// Seat is blocked
        /// </summary>
        [Description("SEAT_STATUS_BLOCKED")]
        Blocked,

        /// <summary>
        /// Seat is conditional
        /// </summary>
        [Description("SEAT_STATUS_CONDITIONAL")]
        Conditional,

        /// <summary>
        /// Seat blocked due to dispatching
        /// </summary>
        [Description("SEAT_STATUS_BLOCKED_BK")]
        BlockedBK,

        /// <summary>
        /// Aisle seat
        /// </summary>
        [Description("SEAT_STATUS_AISLE")]
        Aisle,

        /// <summary>
        /// Status unknown
        /// </summary>
        [Description("SEAT_STATUS_UNKNOWN")]
        Unknown
    }

    /// <summary>
    /// Seat attribute
    /// </summary>
    [TypeConverter(typeof(EnumToStringUsingDescription))]
    public enum SeatAttribute
    {
        /// <summary>
        /// Seat is restricted
        /// </summary>
        [Description("SEAT_ATTRIBUTE_RESTRICTED")]
        Restricted,

        /// <summary>
        /// Seat is in the centre column
        /// </summary>
        [Description("SEAT_ATTRIBUTE_CENTER")]
        CenterSeat,

        /// <summary>
        /// Seat is a non-smoking seat
        /// </summary>
        [Description("SEAT_ATTRIBUTE_NON_SMOKING")]
        Nonsmoking,

        /// <summary>
        /// Seat is an aisle seat
        /// </summary>
        [Description("SEAT_ATTRIBUTE_AISLE")]
        AisleSeat,

        /// <summary>
        /// Seat is a window seat
        /// </summary>
        [Description("SEAT_ATTRIBUTE_WINDOW")]
        WindowSeat,

        /// <summary>
        /// Seat is on the left side of the aircraft (portside)
        /// </summary>
        [Description("SEAT_ATTRIBUTE_LEFT_SIDE_OF_AIRCRAFT")]
        LeftSideAircraft,

        /// <summary>
        /// Seat is on the right side of the aircraft (starboard)
        /// </summary>
        [Description("SEAT_ATTRIBUTE_RIGHT_SIDE_OF_AIRCRAFT")]
        RightSideAircraft,

        /// <summary>
        /// Adult with infant
        /// </summary>
        [Description("SEAT_ATTRIBUTE_ADULT_WITH_INFANT")]
        AdultWithInfant,

        /// <summary>
        /// Not for child
        /// </summary>
        [Description("SEAT_ATTRIBUTE_NOT_FOR_CHILD")]
        NotForChild,

        /// <summary>
        /// Unknown attribute
        /// </summary>
        [Description("SEAT_ATTRIBUTE_UNKNOWN_ATTRIBUTE")]
        Unknown
    }

    /// <summary>
    /// Type of seat characteristics
    /// </summary>
    public enum SeatCharacteristic
    {
        /// <summary>
        /// General Undesirable/restricted.
        /// <value>
        /// SeatCharacteristic-UR
        /// </value>
        /// </summary>
        UndesirableRestrictedGeneral,

        /// <summary>
        /// Seat in undesirable/restricted seat due to limited recline.
        /// <value>
        /// SeatCharacteristic-UR
        /// </value>
        /// </summary>
        UndesirableRestrictedRecline,

        /// <summary>
        /// No at all.
        /// <value>
        /// SeatCharacteristic-A
        /// </value>
        /// </summary>
        NoAtAll,

        /// <summary>
        /// Aisle seat.
        /// <value>
        /// SeatCharacteristic-AISLE-SEAT
        /// </value>
        /// </summary>
        Aisle,

        /// <summary>
        /// No airphone
        /// <value>
        /// SeatCharacteristic-AP
        /// </value>
        /// </summary>
        NoAirPhone,

        /// <summary>
        /// With bassinet
        /// <value>
        /// SeatCharacteristic-BAS
        /// </value>
        /// </summary>
        WithBassinet,

        /// <summary>
        /// Premium passenger adjacent block
        /// <value>
        /// SeatCharacteristic-BLK
        /// </value>
        /// </summary>
        PremiumPassengerAdjacentBlock,

        /// <summary>
        /// Seat in crew rest
        /// <value>
        /// SeatCharacteristic-BR
        /// </value>
        /// </summary>
        CrewRest,

        /// <summary>
        /// Center section of aircraft
        /// <value>
        /// SeatCharacteristic-C
        /// </value>
        /// </summary>
        CenterSection,

        /// <summary>
        /// No closet
        /// <value>
        /// SeatCharacteristic-CL
        /// </value>
        /// </summary>
        NoCloset,

        /// <summary>
        /// Seat with no emergency exit door
        /// <value>
        /// SeatCharacteristic-DN
        /// </value>
        /// </summary>
        NoExitDoor,

        /// <summary>
        /// Exit row
        /// <value>
        /// SeatCharacteristic-E
        /// </value>
        /// </summary>
        ExitRow,
        
        /// <summary>
        /// No Galley
        /// <value>
        /// SeatCharacteristic-GAL
        /// </value>
        /// </summary>
        NoGalley,

        /// <summary>
        /// Handicapped
        /// <value>
        /// SeatCharacteristic-HC
        /// </value>
        /// </summary>
        Handicapped,

        /// <summary>
        /// Seat in bulkhead w/fixed armrests
        /// <value>
        /// SeatCharacteristic-L
        /// </value>
        /// </summary>
        Bulkhead,

        /// <summary>
        /// No bulkhead
        /// <value>
        /// SeatCharacteristic-NB
        /// </value>
        /// </summary>
        NoBulkhead,

        /// <summary>
        /// No lavatory
        /// <value>
        /// SeatCharacteristic-NL
        /// </value>
        /// </summary>
        NoLavatory,

        /// <summary>
        /// No smoking
        /// <value>
        /// SeatCharacteristic-NS
        /// </value>
        /// </summary>
        NoSmoking,

        /// <summary>
        /// Premium passenger block
        /// <value>
        /// SeatCharacteristic-P
        /// </value>
        /// </summary>
        PremiumBlock,

        /// <summary>
        /// Over wing
        /// <value>
        /// SeatCharacteristic-R
        /// </value>
        /// </summary>
        OverWing,

        /// <summary>
        /// Right side of aircraft
        /// <value>
        /// SeatCharacteristic-RS
        /// </value>
        /// </summary>
        RightSideOfAircraft,

        /// <summary>
        /// Smoking
        /// <value>
        /// SeatCharacteristic-SM
        /// </value>
        /// </summary>
        Smoking,

        /// <summary>
        /// Seat in upper deck
        /// <value>
        /// SeatCharacteristic-U
        /// </value>
        /// </summary>
        UpperDeck,

        /// <summary>
        /// Airport block
        /// <value>
        /// SeatCharacteristic-VIP
        /// </value>
        /// </summary>
        AirportBlock,

        /// <summary>
        /// Window
        /// <value>
        /// SeatCharacteristic-W
        /// </value>
        /// </summary>
        Window,
    }

    /// <summary>
    /// 3.1.1.6 Infant Seating
    /// </summary>
    public enum InfantSeatingType
    {
        /// <summary>
        /// Unknown infant seating.
        /// </summary>
        Unknown,

        /// <summary>
        /// With seat.
        /// </summary>
        WithSeat,

        /// <summary>
        /// Without seat.
        /// </summary>
        WithoutSeat
    }
}
