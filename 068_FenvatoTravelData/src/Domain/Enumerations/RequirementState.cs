/*
 * Requirement states; Yes is zero, so unset fields read as Yes.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RequirementState
    {
        Yes,

        No,

        Conditional,

        Prohibited
    }
}
