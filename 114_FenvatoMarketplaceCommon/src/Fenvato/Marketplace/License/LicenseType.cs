/*
 * Enumerates license states, from unlicensed or license-free, through available seat or trial, to
 * user, seat, organization, trial and expired trial licenses.
 */
namespace Fenvato.Marketplace.License
{
    public enum LicenseType
    {
        Unlicensed = 0,
        LicenseFree,
        UnlicensedSeatAvailable,
        UnlicensedTrialAvailable,
        UserLicense,
        SeatLicense,
        OrganizationLicense,
        TrialLicense,
        ExpiredTrialLicense
    }
}
