using System;
using System.ComponentModel;
using System.Linq;

namespace Fenvato.TravelData
{
    //
    // Summary:
    //     Specifies availability status values.
    public enum CarAvailabilityStatus
    {
        //
        // Summary:
        //     The availability is unknown.
        Unknown = 0,
        //
        // Summary:
        //     The cars are available.
        Available = 1,
        //
        // Summary:
        //     The availability is on request.
        OnRequest = 2,
        //
        // Summary:
        //     The cars are not available.
        Unavailable = 3
    }
    //
    // Summary:
    //     Specifies electronic voucher type.
    public enum CarElectronicVoucherType
    {
        //
        // Summary:
        //     Type of electronic voucher is not set
        [Description("NotSet")]
        NotSet = 0,
        //
        // Summary:
        //     Electronic voucher may be used to redeem the full credit value
        [Description("FullCredit")]
        FullCredit = 1,
        //
        // Summary:
        //     Electronic voucher may be used to cover any car day up to credit stated
        [Description("GroupOrDay")]
        GroupOrDay = 2,
        //
        // Summary:
        //     Electronic voucher may be used to cover any enumerated rental day.
        [Description("SpecifiedValueVoucher")]
        SpecifiedValueVoucher = 3
    }
    //
    // Summary:
    //     Specifies the category of the car.
    public enum CarCategory
    {
        //
        // Summary:
        //     The category of the car is unknown.
        [DescriptionAttribute("UnknownCarType")]
        Unknown = 0,
        //
        // Summary:
        //     The car is a 2 or 3 door car.
        [DescriptionAttribute("TwoOrThreeDoor")]
        TwoOrThreeDoor = 1,
        //
        // Summary:
        //     The car is a 2 or 4 door car.
        [DescriptionAttribute("TwoOrFourDoor")]
        TwoOrFourDoor = 2,
        //
        // Summary:
        //     The car is a 4 or 5 door car.
        [DescriptionAttribute("FourOrFiveDoor")]
        FourOrFiveDoor = 3,
        //
        // Summary:
        //     The car is a coupe.
        [DescriptionAttribute("Coupe")]
        Coupe = 4,
        //
        // Summary:
        //     The car is a Sport Utility Vehicle.
        [DescriptionAttribute("Suv")]
        Suv = 5,
        //
        // Summary:
        //     The car is a cross-over product.
        [DescriptionAttribute("Crossover")]
        Crossover = 6,
        //
        // Summary:
        //     The car is a motor home.
        [DescriptionAttribute("MotorHome")]
        MotorHome = 7,
        //
        // Summary:
        //     The car is an open air all terrain vehicle.
        [DescriptionAttribute("OpenAirAllTerrain")]
        OpenAirAllTerrain = 8,
        //
        // Summary:
        //     The car is a commercial van or truck.
        [DescriptionAttribute("CommercialVanOrTruck")]
        CommercialVanOrTruck = 9,
        //
        // Summary:
        //     The car is a limousine.
        [DescriptionAttribute("Limousine")]
        Limousine = 10,
        //
        // Summary:
        //     The car is a monospace.
        [DescriptionAttribute("Monospace")]
        Monospace = 11,
        //
        // Summary:
        //     The car is a roadster.
        [DescriptionAttribute("Roadster")]
        Roadster = 12,
        //
        // Summary:
        //     The car is a pick-up truck with regular cabin.
        [DescriptionAttribute("PickupRegularCab")]
        PickupRegularCab = 13,
        //
        // Summary:
        //     The car is a pick-up truck with extended cabin.
        [DescriptionAttribute("PickupExtendedCab")]
        PickupExtendedCab = 14,
        //
        // Summary:
        //     The car is a recreational vehicle.
        [DescriptionAttribute("RecreationalVehicle")]
        RecreationalVehicle = 15,
        //
        // Summary:
        //     The car is a sports car.
        [DescriptionAttribute("Sport")]
        Sport = 16,
        //
        // Summary:
        //     The car is a convertible.
        [DescriptionAttribute("Convertible")]
        Convertible = 17,
        //
        // Summary:
        //     The car is passenger van.
        [DescriptionAttribute("PassengerVan")]
        PassengerVan = 18,
        //
        // Summary:
        //     The car is an estate wagon.
        [DescriptionAttribute("EstateWagon")]
        EstateWagon = 19,
        //
        // Summary:
        //     The car is special car.
        [DescriptionAttribute("Special")]
        Special = 20,
        //
        // Summary:
        //     The car is Two wheel vehicle.
        [DescriptionAttribute("TwoWheelVehicle")]
        TwoWheelVehicle = 21,
        //
        // Summary:
        //     The car is special offer car.
        [DescriptionAttribute("SpecialOfferCar")]
        SpecialOfferCar = 22
    }
    //
    // Summary:
    //     Specifies the fuel type and air conditioning of the car.
    public enum CarFuelAndAirConditioning
    {
        //
        // Summary:
        //     Fuel type information is unavailable.
        [DescriptionAttribute("UnknownCarType")]
        Unknown = 0,
        //
        // Summary:
        //     Fuel type is unspecified with air conditioning.
        [DescriptionAttribute("UnspecifiedFuelWithAirConditioning")]
        UnspecifiedFuelWithAirConditioning = 1,
        //
        // Summary:
        //     Fuel type is unspecified without air conditioning.
        [DescriptionAttribute("UnspecifiedFuelWithoutAirConditioning")]
        UnspecifiedFuelWithoutAirConditioning = 2,
        //
        // Summary:
        //     Fuel type is petrol with air conditioning.
        [DescriptionAttribute("PetrolWithAirConditioning")]
        PetrolWithAirConditioning = 3,
        //
        // Summary:
        //     Fuel type is petrol without air conditioning.
        [DescriptionAttribute("PetrolWithoutAirConditioning")]
        PetrolWithoutAirConditioning = 4,
        //
        // Summary:
        //     Fuel type is diesel with air conditioning.
        [DescriptionAttribute("DieselWithAirConditioning")]
        DieselWithAirConditioning = 5,
        //
        // Summary:
        //     Fuel type is diesel without air conditioning.
        [DescriptionAttribute("DieselWithoutAirConditioning")]
        DieselWithoutAirConditioning = 6,
        //
        // Summary:
        //     Fuel type is hybrid with air conditioning.
        [DescriptionAttribute("HybridWithAirConditioning")]
        HybridWithAirConditioning = 7,
        //
        // Summary:
        //     Fuel type is hybrid without air conditioning.
        [DescriptionAttribute("HybridWithoutAirConditioning")]
        HybridWithoutAirConditioning = 8,
        //
        // Summary:
        //     Fuel type is electric with air conditioning.
        [DescriptionAttribute("ElectricWithAirConditioning")]
        ElectricWithAirConditioning = 9,
        //
        // Summary:
        //     Fuel type is electric without air conditioning.
        [DescriptionAttribute("ElectricWithoutAirConditioning")]
        ElectricWithoutAirConditioning = 10,
        //
        // Summary:
        //     Fuel type is LPG or compressed gas with air conditioning.
        [DescriptionAttribute("LpgOrCompressedGasWithAirConditioning")]
        LpgOrCompressedGasWithAirConditioning = 11,
        //
        // Summary:
        //     Fuel type is LPG or compressed gas without air conditioning.
        [DescriptionAttribute("LpgOrCompressedGasWithoutAirConditioning")]
        LpgOrCompressedGasWithoutAirConditioning = 12,
        //
        // Summary:
        //     Fuel type is hydrogen with air conditioning.
        [DescriptionAttribute("HydrogenWithAirConditioning")]
        HydrogenWithAirConditioning = 13,
        //
        // Summary:
        //     Fuel type is hydrogen without air conditioning.
        [DescriptionAttribute("HydrogenWithoutAirConditioning")]
        HydrogenWithoutAirConditioning = 14,
        //
        // Summary:
        //     Fuel type is multi-fuel with air conditioning.
        [DescriptionAttribute("MultiFuelWithAirConditioning")]
        MultiFuelWithAirConditioning = 15,
        //
        // Summary:
        //     Fuel type is multi-fuel without air conditioning.
        [DescriptionAttribute("MultiFuelWithoutAirConditioning")]
        MultiFuelWithoutAirConditioning = 16,
        //
        // Summary:
        //     Fuel type is ethanol with air conditioning.
        [DescriptionAttribute("EthanolWithAirConditioning")]
        EthanolWithAirConditioning = 17,
        //
        // Summary:
        //     Fuel type is ethanol without air conditioning.
        [DescriptionAttribute("EthanolWithoutAirConditioning")]
        EthanolWithoutAirConditioning = 18,
    }
    //
    // Summary:
    //     Specifies the location where the car can be picked up.
    public enum CarPickupLocation
    {
        /// <summary>
        /// Members have implicit values starting at 0, so DefaultForCity is the default for an
        /// unset CarLocation.CarPickupLocation. Its description is empty, as is Suburban's.
        /// </summary>
        [DescriptionAttribute("")]
        DefaultForCity,
        /// <summary>
        /// AirportTerminal and OffAirport share the same description text. A lookup from
        /// description back to a member cannot tell them apart, and mapping only by description
        /// loses the difference.
        /// </summary>
        [DescriptionAttribute("AIRPORT MAIN LOCATIONS/AIRPORT SECONDARY LOCATIONS")]
        AirportTerminal,
        /// <summary>
        /// Same description as AirportTerminal; only the enum value separates these two.
        /// </summary>
        [DescriptionAttribute("AIRPORT MAIN LOCATIONS/AIRPORT SECONDARY LOCATIONS")]
        OffAirport,
        [DescriptionAttribute("CITY LOCATIONS")]
        City,
        [DescriptionAttribute("PORT LOCATIONS")]
        Port,
        [DescriptionAttribute("RAIL LOCATIONS")]
        TrainStation,
        [DescriptionAttribute("NORTH SUBURBAN LOCATIONS")]
        NorthSuburban,
        [DescriptionAttribute("EAST SUBURBAN LOCATIONS")]
        EastSuburban,
        [DescriptionAttribute("SOUTH SUBURBAN LOCATIONS")]
        SouthSuburban,
        [DescriptionAttribute("WEST SUBURBAN LOCATIONS")]
        WestSuburban,
        [DescriptionAttribute("RESORT LOCATIONS")]
        Resort,
        /// <summary>
        /// Empty description, like DefaultForCity. Code that shows or matches descriptions must
        /// handle an empty string for both.
        /// </summary>
        [DescriptionAttribute("")]
        Suburban
    }
    //
    // Summary:
    //     Specifies the various types of rates from different categories.
    public enum CarRateCategory
    {
        //
        // Summary:
        //     The rate can be from any category.
        Any = 0,
        //
        // Summary:
        //     The rate is from association rate category.
        Association = 1,
        //
        // Summary:
        //     The rate is from business rate category.
        Business = 2,
        //
        // Summary:
        //     The rate is from corporate rate category.
        Corporate = 3,
        //
        // Summary:
        //     The rate is from government rate category.
        Government = 4,
        //
        // Summary:
        //     The rate is from travel industry rate category.
        TravelIndustry = 5,
        //
        // Summary:
        //     The rate is from package rate category.
        Package = 6,
        //
        // Summary:
        //     The rate is from promotional rate category.
        Promotional = 7,
        //
        // Summary:
        //     The rate is from credential rate category.
        Credential = 8,
        //
        // Summary:
        //     The rate is from standard rate category.
        Standard = 9,
        //
        // Summary:
        //     The rate is from consortium rate category.
        Consortium = 10,
        //
        // Summary:
        //     The rate is from convention rate category.
        Convention = 11,
        //
        // Summary:
        //     The rate is from negotiated rate category.
        Negotiated = 12,
        //
        // Summary:
        //     The rate is from prepaid rate category.
        Prepaid = 13
    }
    //
    // Summary:
    //     Specifies the type of rate that is applied.
    public enum CarRateType
    {
        //
        // Summary:
        //     Rate type is not set.
        [Description("")]
        NotSet = 0,
        //
        // Summary:
        //     The rate applied is daily.
        [Description("D - DAILY")]
        Daily = 1,
        //
        // Summary:
        //     The rate applied is for the weekend.
        [Description("E - WEEKEND")]
        Weekend = 2,
        //
        // Summary:
        //     The rate applied is weekly.
        [Description("W - WEEKLY")]
        Weekly = 3,
        //
        // Summary:
        //     The rate applied is monthly.
        [Description("M - MONTHLY")]
        Monthly = 4,
        //
        // Summary:
        //     The rate applied is hourly.
        [Description("H - HOURLY")]
        Hourly = 5,
        //
        // Summary:
        //     The rate applied is a package rate.
        [Description("P - PACKAGE")]
        Package = 6,
        //
        // Summary:
        //     The rate applied is a total daily rate.
        [Description("T - TOTAL")]
        Total = 7,
        //
        // Summary:
        //     The rate applied is an extra day rate.
        [Description("Z - Base")]
        Base = 8
    }
    //
    // Summary:
    //     The Type of Charge.
    public enum CarRentalChargeType
    {
        // Summary:
        //     No Charge
        NoCharge = 0,
        // Summary:
        //     Percentage
        Percentage = 1,
        // Summary:
        //     PerRental
        PerRental = 2,
        // Summary:
        //     PerContract
        PerContract = 3,
        // Summary:
        //     PerHour
        PerHour = 4,
        // Summary:
        //     PerDay
        PerDay = 5,
        // Summary:
        //     PerWeek
        PerWeek = 6,
        // Summary:
        //     PerMonth
        PerMonth = 7
    }
    //
    // Summary:
    //     Indicates for SurchargeIncludedType
    public enum CarRentalSurchargeIncludedType
    {
        //
        // Summary:
        //      Not Included
        NotIncluded = 0,
        //
        // Summary:
        //     IncludedInBaseRate
        IncludedInBaseRate = 1,
        //
        // Summary:
        //     IncludedInTotalRate
        IncludedInTotalRate = 2
    }
    //
    // Summary:
    //     Specifies the size of the car.
    public enum CarSize
    {
        //
        // Summary:
        //     The size of the car is unknown.
        [DescriptionAttribute("UnknownCarType")]
        Unknown = 0,
        //
        // Summary:
        //     The car is of mini size.
        [DescriptionAttribute("Mini")]
        Mini = 1,
        //
        // Summary:
        //     The car is of mini elite size.
        [DescriptionAttribute("MiniElite")]
        MiniElite = 2,
        //
        // Summary:
        //     The car is of economy size.
        [DescriptionAttribute("Economy")]
        Economy = 3,
        //
        // Summary:
        //     The car is of economy elite size.
        [DescriptionAttribute("EconomyElite")]
        EconomyElite = 4,
        //
        // Summary:
        //     The car is of compact size.
        [DescriptionAttribute("Compact")]
        Compact = 5,
        //
        // Summary:
        //     The car is of compact elite size.
        [DescriptionAttribute("CompactElite")]
        CompactElite = 6,
        //
        // Summary:
        //     The car is of intermediate size.
        [DescriptionAttribute("Intermediate")]
        Intermediate = 7,
        //
        // Summary:
        //     The car is of intermediate elite size.
        [DescriptionAttribute("IntermediateElite")]
        IntermediateElite = 8,
        //
        // Summary:
        //     The car is of standard size.
        [DescriptionAttribute("Standard")]
        Standard = 9,
        //
        // Summary:
        //     The car is of standard elite size.
        [DescriptionAttribute("StandardElite")]
        StandardElite = 10,
        //
        // Summary:
        //     The car is of full size.
        [DescriptionAttribute("FullSize")]
        FullSize = 11,
        //
        // Summary:
        //     The car is of full size elite size.
        [DescriptionAttribute("FullSizeElite")]
        FullSizeElite = 12,
        //
        // Summary:
        //     The car is of premium size.
        [DescriptionAttribute("Premium")]
        Premium = 13,
        //
        // Summary:
        //     The car is of premium elite size.
        [DescriptionAttribute("PremiumElite")]
        PremiumElite = 14,
        //
        // Summary:
        //     The car is of luxury size.
        [DescriptionAttribute("Luxury")]
        Luxury = 15,
        //
        // Summary:
        //     The car is of luxury elite size.
        [DescriptionAttribute("LuxuryElite")]
        LuxuryElite = 16,
        //
        // Summary:
        //     The car is of oversize.
        [DescriptionAttribute("Oversize")]
        Oversize = 17,
        //
        // Summary:
        //     The car is of special size.
        [DescriptionAttribute("Special")]
        Special = 18
    }
    //
    // Summary:
    //     Specifies the type of transmission and drive of the car.
    public enum CarTransmissionAndDrive
    {
        //
        // Summary:
        //     The transmission is unknown.
        [DescriptionAttribute("UnknownCarType")]
        Unknown = 0,
        //
        // Summary:
        //     The car has a manual transmission and unspecified drive.
        [DescriptionAttribute("ManualUnspecifiedDrive")]
        ManualUnspecifiedDrive = 1,
        //
        // Summary:
        //     The car has a manual transmission and 4-wheel drive.
        [DescriptionAttribute("Manual4WD")]
        Manual4WD = 2,
        //
        // Summary:
        //     The car has a manual transmission and all-wheel drive.
        [DescriptionAttribute("ManualAwd")]
        ManualAwd = 3,
        //
        // Summary:
        //     The car has an automatic transmission and unspecified drive.
        [DescriptionAttribute("AutomaticUnspecifiedDrive")]
        AutomaticUnspecifiedDrive = 4,
        //
        // Summary:
        //     The car has an automatic transmission and 4-wheel drive.
        [DescriptionAttribute("Automatic4WD")]
        Automatic4WD = 5,
        //
        // Summary:
        //     The car has an automatic transmission and all-wheel drive.
        [DescriptionAttribute("AutomaticAwd")]
        AutomaticAwd = 6
    }
    //
    // Summary:
    //     Specifies the intervals by which the availability information can be sorted in
    //     a car availability response.
    public enum CarAvailabilitySortOrder
    {
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on approximate total rate.
        ApproximateTotal = 0,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on unit rate.
        UnitRate = 1
    }
    //
    // Summary:
    //     Specifies the sorting option for car availability response.
    public enum CarAvailabilitySortingOption
    {
        //
        // Summary:
        //     Sorts the car availability response either by pick-up location as specified in
        //     the car availability request, or else by availability status and unit rate.
        Default = 0,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on unit rate.
        Rate = 1,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on car size type.
        CarType = 2,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on location category.
        Location = 3,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on mileage type.
        Mileage = 4,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on vendor name.
        Vendor = 5,
        //
        // Summary:
        //     Indicates sorting of availability information in a car availability response,
        //     based on approximate total rate.
        ApproxTotal = 6
    }
    //
    // Summary:
    //     Specifies the rate participant groups.
    public enum BestAvailableRateParticipantType
    {
        //
        // Summary:
        //     Non participant
        NonParticipant = 0,
        //
        // Summary:
        //     Participant
        Participant = 1,
        //
        // Summary:
        //     Enhanced participant
        EnhancedParticipant = 2
    }
}
