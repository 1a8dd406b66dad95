/*
 * Item states; Unknown is first, so it is the default value 0.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    public enum Status
    {
        Unknown,

        Ticketed,

        OnHold,

        Cancel,

        Pending
    }
}
