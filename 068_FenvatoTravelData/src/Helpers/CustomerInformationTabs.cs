/*
 * Customer information tabs in declared order; Name is zero, the default.
 */
namespace Fenvato.TravelData.Helpers
{
    public enum CustomerInformationTabs
    {
        Name,

        Loyalty,

        Contacts,

        Address,

        Ticketing,

        Payment,

        Security
    }
}
