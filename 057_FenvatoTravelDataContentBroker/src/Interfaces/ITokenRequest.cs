/*
 * Declares a class whose only member is a private Key property.
 */
namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public class ITokenRequest
    {
        private string Key { get;set; }
    }
}
