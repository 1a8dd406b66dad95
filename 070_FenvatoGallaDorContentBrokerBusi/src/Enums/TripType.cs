/*
 * Trip shapes; OneWay is value 0 and so the default.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    public enum TripType
    {
        OneWay,

        RoundTrip
    }
}
