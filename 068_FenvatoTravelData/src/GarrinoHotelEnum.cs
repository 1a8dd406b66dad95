using System;

namespace Fenvato.TravelData
{
    // Amenities are related to the hotel

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class HotelAmenitiesCustomDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Host code for the amenity. Most codes are two letters, but Spa uses the three-letter
        /// "SPA", so code length must not be fixed at two. DataPort and LoungeBar have an empty
        /// code.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// False only for members with an empty Code (DataPort, LoungeBar). Code that sends
        /// amenities to the host should skip entries where this is false rather than send an empty
        /// code.
        /// </summary>
        public bool IsSyncWithHost { get; set; }
        /// <summary>
        /// Usually equals the member name, but not always: ConciergeDesk, FreeParking, IndoorPool,
        /// MountainView, OutdoorPool and OceanView carry an "Garrino" suffix, and Kitchenette uses
        /// "Kitchen". Lookups by Name must use this value, not the enum member name.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Only the first member has an explicit value (0); the rest number upward in declaration
    /// order. The members are ordered alphabetically by host code. Inserting a member in the middle
    /// shifts the numeric value of every member after it, which breaks any stored or serialized
    /// numbers. Appending at the end keeps existing values.
    /// </summary>
    public enum GarrinoHotelAmenity
    {
        /// <summary>
        /// Each field carries one description attribute, since AllowMultiple is false. Its Code is
        /// what matches host data, and the member order follows these codes alphabetically.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "AC", IsSyncWithHost = true, Name = "AirConditioning")]
        AirConditioning = 0,
        [HotelAmenitiesCustomDescription(Code = "AD", IsSyncWithHost = true, Name = "AirlineDesk")]
        AirlineDesk,
        [HotelAmenitiesCustomDescription(Code = "BB", IsSyncWithHost = true, Name = "Babysitting")]
        Babysitting,
        [HotelAmenitiesCustomDescription(Code = "BC", IsSyncWithHost = true, Name = "BusinessCenter")]
        BusinessCenter,
        [HotelAmenitiesCustomDescription(Code = "BF", IsSyncWithHost = true, Name = "BeachFront")]
        BeachFront,
        [HotelAmenitiesCustomDescription(Code = "BI", IsSyncWithHost = true, Name = "BreakfastIncluded")]
        BreakfastIncluded,
        [HotelAmenitiesCustomDescription(Code = "BQ", IsSyncWithHost = true, Name = "BanquetFacility")]
        BanquetFacility,
        [HotelAmenitiesCustomDescription(Code = "BR", IsSyncWithHost = true, Name = "BarberShopHairdresser")]
        BarberShopHairdresser,
        [HotelAmenitiesCustomDescription(Code = "BS", IsSyncWithHost = true, Name = "BusinessServices")]
        BusinessServices,
        [HotelAmenitiesCustomDescription(Code = "BT", IsSyncWithHost = true, Name = "BeautyShopSalon")]
        BeautyShopSalon,
        [HotelAmenitiesCustomDescription(Code = "CB", IsSyncWithHost = true, Name = "ContinentalBreakfast")]
        ContinentalBreakfast,
        [HotelAmenitiesCustomDescription(Code = "CD", IsSyncWithHost = true, Name = "ConciergeDeskGarrino")]
        ConciergeDesk,
        [HotelAmenitiesCustomDescription(Code = "CF", IsSyncWithHost = true, Name = "CoffeeShop")]
        CoffeeShop,
        [HotelAmenitiesCustomDescription(Code = "CN", IsSyncWithHost = true, Name = "ConferenceRooms")]
        ConferenceRooms,
        [HotelAmenitiesCustomDescription(Code = "CO", IsSyncWithHost = true, Name = "ConnectingRooms")]
        ConnectingRooms,
        [HotelAmenitiesCustomDescription(Code = "CP", IsSyncWithHost = true, Name = "ChildrensProgram")]
        ChildrensProgram,
        [HotelAmenitiesCustomDescription(Code = "CR", IsSyncWithHost = true, Name = "CarRentalDesk")]
        CarRentalDesk,
        [HotelAmenitiesCustomDescription(Code = "CS", IsSyncWithHost = true, Name = "Casino")]
        Casino,
        [HotelAmenitiesCustomDescription(Code = "CX", IsSyncWithHost = true, Name = "CurrencyExchange")]
        CurrencyExchange,
        [HotelAmenitiesCustomDescription(Code = "DC", IsSyncWithHost = true, Name = "Disco")]
        Disco,
        /// <summary>
        /// No host code exists for this member, so Code is empty and IsSyncWithHost is false. It
        /// can be shown locally but has nothing to send to the host.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "DataPort")]
        DataPort,
        [HotelAmenitiesCustomDescription(Code = "EC", IsSyncWithHost = true, Name = "ExecFloorClubLevel")]
        ExecFloorClubLevel,
        [HotelAmenitiesCustomDescription(Code = "EF", IsSyncWithHost = true, Name = "ExerciseFacility")]
        ExerciseFacility,
        [HotelAmenitiesCustomDescription(Code = "EL", IsSyncWithHost = true, Name = "Elevator")]
        Elevator,
        [HotelAmenitiesCustomDescription(Code = "EX", IsSyncWithHost = true, Name = "ExteriorCorridors")]
        ExteriorCorridors,
        [HotelAmenitiesCustomDescription(Code = "FB", IsSyncWithHost = true, Name = "FullBreakfast")]
        FullBreakfast,
        [HotelAmenitiesCustomDescription(Code = "FP", IsSyncWithHost = true, Name = "FreeParkingGarrino")]
        FreeParking,
        [HotelAmenitiesCustomDescription(Code = "GR", IsSyncWithHost = true, Name = "GameRoom")]
        GameRoom,
        [HotelAmenitiesCustomDescription(Code = "GS", IsSyncWithHost = true, Name = "Golf")]
        Golf,
        [HotelAmenitiesCustomDescription(Code = "GV", IsSyncWithHost = true, Name = "GulfView")]
        GulfView,
        [HotelAmenitiesCustomDescription(Code = "HB", IsSyncWithHost = true, Name = "HorsebackRiding")]
        HorsebackRiding,
        [HotelAmenitiesCustomDescription(Code = "HD", IsSyncWithHost = true, Name = "HairDryer")]
        HairDryer,
        [HotelAmenitiesCustomDescription(Code = "HR", IsSyncWithHost = true, Name = "HandicapRooms")]
        HandicapRooms,
        [HotelAmenitiesCustomDescription(Code = "IA", IsSyncWithHost = true, Name = "HighSpeedWirelessFee")]
        HighSpeedWirelessFee,
        [HotelAmenitiesCustomDescription(Code = "IB", IsSyncWithHost = true, Name = "IroningBdTrouserPres")]
        IroningBdTrouserPres,
        [HotelAmenitiesCustomDescription(Code = "IC", IsSyncWithHost = true, Name = "HighSpeedIntAccFee")]
        HighSpeedIntAccFee,
        [HotelAmenitiesCustomDescription(Code = "IF", IsSyncWithHost = true, Name = "HighSpdIntAccFree")]
        HighSpdIntAccFree,
        [HotelAmenitiesCustomDescription(Code = "IN", IsSyncWithHost = true, Name = "InteriorCorridors")]
        InteriorCorridors,
        [HotelAmenitiesCustomDescription(Code = "IP", IsSyncWithHost = true, Name = "IndoorPoolGarrino")]
        IndoorPool,
        [HotelAmenitiesCustomDescription(Code = "IW", IsSyncWithHost = true, Name = "HighSpdWirelessFree")]
        HighSpdWirelessFree,
        [HotelAmenitiesCustomDescription(Code = "JZ", IsSyncWithHost = true, Name = "JacuzziHotTub")]
        JacuzziHotTub,
        /// <summary>
        /// The member name (Kitchenette) differs from Name ("Kitchen"), so a lookup by member name
        /// and one by Name give different strings.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "KT", IsSyncWithHost = true, Name = "Kitchen")]
        Kitchenette,
        /// <summary>
        /// Like DataPort, this member has no host code and is marked as not synced with the host.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "", IsSyncWithHost = false, Name = "LoungeBar")]
        LoungeBar,
        [HotelAmenitiesCustomDescription(Code = "LM", IsSyncWithHost = true, Name = "Laundromat")]
        Laundromat,
        [HotelAmenitiesCustomDescription(Code = "ML", IsSyncWithHost = true, Name = "MultilingualStaff")]
        MultilingualStaff,
        [HotelAmenitiesCustomDescription(Code = "MS", IsSyncWithHost = true, Name = "MedicalServices")]
        MedicalServices,
        [HotelAmenitiesCustomDescription(Code = "MV", IsSyncWithHost = true, Name = "MountainViewGarrino")]
        MountainView,
        [HotelAmenitiesCustomDescription(Code = "NS", IsSyncWithHost = true, Name = "NonSmokingRooms")]
        NonSmokingRooms,
        [HotelAmenitiesCustomDescription(Code = "OF", IsSyncWithHost = true, Name = "OceanFront")]
        OceanFront,
        [HotelAmenitiesCustomDescription(Code = "OP", IsSyncWithHost = true, Name = "OutdoorPoolGarrino")]
        OutdoorPool,
        [HotelAmenitiesCustomDescription(Code = "OV", IsSyncWithHost = true, Name = "OceanViewGarrino")]
        OceanView,
        [HotelAmenitiesCustomDescription(Code = "PA", IsSyncWithHost = true, Name = "PetsAllowed")]
        PetsAllowed,
        [HotelAmenitiesCustomDescription(Code = "PB", IsSyncWithHost = true, Name = "PrivateBathOrShower")]
        PrivateBathOrShower,
        [HotelAmenitiesCustomDescription(Code = "PK", IsSyncWithHost = true, Name = "PetKennels")]
        PetKennels,
        [HotelAmenitiesCustomDescription(Code = "RB", IsSyncWithHost = true, Name = "Racquetball")]
        Racquetball,
        [HotelAmenitiesCustomDescription(Code = "RF", IsSyncWithHost = true, Name = "Refrigerator")]
        Refrigerator,
        [HotelAmenitiesCustomDescription(Code = "RM", IsSyncWithHost = true, Name = "RoomService")]
        RoomService,
        [HotelAmenitiesCustomDescription(Code = "RS", IsSyncWithHost = true, Name = "Restaurant")]
        Restaurant,
        [HotelAmenitiesCustomDescription(Code = "SA", IsSyncWithHost = true, Name = "Sauna")]
        Sauna,
        [HotelAmenitiesCustomDescription(Code = "SP", IsSyncWithHost = true, Name = "SecuredParking")]
        SecuredParking,
        /// <summary>
        /// The only three-character code in the list.
        /// </summary>
        [HotelAmenitiesCustomDescription(Code = "SPA", IsSyncWithHost = true, Name = "Spa")]
        Spa,
        [HotelAmenitiesCustomDescription(Code = "SS", IsSyncWithHost = true, Name = "SnowSports")]
        SnowSports,
        [HotelAmenitiesCustomDescription(Code = "TA", IsSyncWithHost = true, Name = "TrainAccess")]
        TrainAccess,
        [HotelAmenitiesCustomDescription(Code = "TC", IsSyncWithHost = true, Name = "TennisCourts")]
        TennisCourts,
        [HotelAmenitiesCustomDescription(Code = "VP", IsSyncWithHost = true, Name = "ValetParking")]
        ValetParking,
        [HotelAmenitiesCustomDescription(Code = "WA", IsSyncWithHost = true, Name = "WheelchairAccessible")]
        WheelchairAccessible,
        [HotelAmenitiesCustomDescription(Code = "WE", IsSyncWithHost = true, Name = "WheelchairAccessElev")]
        WheelchairAccessElev,
        [HotelAmenitiesCustomDescription(Code = "WS", IsSyncWithHost = true, Name = "WeddingServices")]
        WeddingServices,
        [HotelAmenitiesCustomDescription(Code = "WT", IsSyncWithHost = true, Name = "WaterSports")]
        WaterSports,
    }

    //
    // Summary:
    //     Specifies the various categories of rooms and rates.

    // Rate category codes are related to hotels

    public enum GarrinoHotelRateCategory
    {
        //
        // Summary:
        //     The standard rate category.
        RackGeneral = 0,
        //
        // Summary:
        //     The corporate rate category.
        Corporate = 1,
        //
        // Summary:
        //     The government rate category.
        Government = 2,
        //
        // Summary:
        //     The travel industry rate category.
        TravelIndustry = 3,
        //
        // Summary:
        //     The package rate category.
        Package = 4,
        //
        // Summary:
        //     The military rate category.
        Military = 5,
        //
        // Summary:
        //     The secure rate category.
        SecuRate = 6,
        //
        // Summary:
        //     The promotional rate category.
        Promotional = 7,
        //
        // Summary:
        //     The senior citizen rate category.
        SeniorCitizen = 8,
        //
        // Summary:
        //     The tour rate category.
        Tour = 9,
        //
        // Summary:
        //     The conventions rate category.
        Conventions = 10,
        //
        // Summary:
        //     The weekend rate category.
        Weekend = 11,
        //
        // Summary:
        //     The 1 day stay rate category.
        OnedayStay = 12
    }
    //
    // Summary:
    //     Contains codes that indicate the type of hotel property.
    public enum GarrinoHotelPropertyType
    {
        //
        // Summary:
        //     A property in which all inclusive services are provided.
        AllInclusive = 0,
        //
        // Summary:
        //     A property that offers all the amenities of a full-service hotel, and is privately
        //     owned.
        ApartmentPropertyCorporateApartment = 1,
        //
        // Summary:
        //     An all suites property.
        AllSuites = 2,
        //
        // Summary:
        //     A property that offers bed-and breakfast service.
        BedandBreakfast = 3,
        //
        // Summary:
        //     A hotel on a boat.
        Boatel = 4,
        //
        // Summary:
        //     A boutique-style property.
        Boutique = 5,
        //
        // Summary:
        //     A property in which the accommodations are in cabins or cottages.
        CabinCottage = 6,
        //
        // Summary:
        //     A conference center or convention center.
        ConferenceCenterConvention = 7,
        //
        // Summary:
        //     A hotel that also offers camping accommodations.
        Campground = 8,
        //
        // Summary:
        //     Means that all the accommodations are in condominiums.
        Condominium = 9,
        //
        // Summary:
        //     A property in which all accommodations are efficiencies or studios.
        EfficiencyStudio = 10,
        //
        // Summary:
        //     A property that is meant for extended stays and that offers apartment-style efficiencies
        //     or suites.
        ExtendedStay = 11,
        //
        // Summary:
        //     An economy property.
        Economy = 12,
        //
        // Summary:
        //     A guest house, inn, or manor.
        GuestHouseInnManor = 13,
        //
        // Summary:
        //     A historical castle or chateau.
        HistoricalCastleChateau = 14,
        //
        // Summary:
        //     A hostel property.
        Hostel = 15,
        //
        // Summary:
        //     A property in which all accommodations are freestanding houses similar to chalets.
        Chalet = 16,
        //
        // Summary:
        //     A lodge property.
        Lodge = 17,
        //
        // Summary:
        //     A luxury hotel property.
        Luxury = 18,
        //
        // Summary:
        //     A midscale hotel, motel, or suites property.
        Midscale = 19,
        //
        // Summary:
        //     A motel property.
        Motel = 20,
        //
        // Summary:
        //     A resort hotel.
        Resort = 21,
        //
        // Summary:
        //     A ranch or farm.
        RanchFarm = 22,
        //
        // Summary:
        //     A property that is considered a spa destination.
        Spa = 23,
        //
        // Summary:
        //     A property in which all accommodations are time share units.
        TimeShare = 24,
        //
        // Summary:
        //     An upscale property.
        Upscale = 25,
        //
        // Summary:
        //     A property that is meant for vacation homes.
        VacationHome = 26,
        //
        // Summary:
        //     A property that is meant for vacation rentals.
        VacationRental = 27
    }
}
