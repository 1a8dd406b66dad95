/*
 * Options listed in ITransportationParameters.TransportationOptions. Any is value zero and All is
 * value ten, so they are separate entries. CourtesyBus, AirportShuttle and FreePkgAirportShuttle
 * are also distinct values.
 */
namespace Fenvato.Core.Domain
{
    public enum TransportationType
    {
        Any,
        Other,
        Walk,
        CourtesyBus,
        Limo,
        Public,
        SubwayUnderground,
        Bus,
        Taxi,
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
