/*
 * Two Conferma kinds; ConfermaVan is 0, so it is the default.
 */
namespace Fenvato.Core.Domain
{
    public enum ConfermaType
    {
        ConfermaVan = 0,
        ConfermaCreditCard = 1
    }
}
