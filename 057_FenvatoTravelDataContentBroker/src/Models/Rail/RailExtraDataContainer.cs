/*
 * A rail subtype of ExtraDataContainer that adds no members.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    public class RailExtraDataContainer : ExtraDataContainer
    {
    }
}
