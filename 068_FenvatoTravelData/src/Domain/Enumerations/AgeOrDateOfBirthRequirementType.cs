/*
 * Three requirement levels; AgeOrDateOfBirth is zero and so the default, not None.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum AgeOrDateOfBirthRequirementType
    {
        AgeOrDateOfBirth,

        DateOfBirth,

        None
    }
}
