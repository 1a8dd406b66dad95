/*
 * A rail subtype of FareRemark that adds no members of its own.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    public class RailFareRemark : FareRemark
    {
    }
}
