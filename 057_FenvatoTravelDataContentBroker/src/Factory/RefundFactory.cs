/*
 * Factory that adds no members to BaseFactory's REST call helpers.
 */
using Fenvato.TravelData.ContentBroker.Interfaces;

namespace Fenvato.TravelData.ContentBroker.Factory
{
    public class RefundFactory : BaseFactory
    {
    }
}
