/*
 * Allowed or Disallowed; Allowed is zero, so unset means Allowed.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RestrictionType
    {
        Allowed,

        Disallowed
    }
}
