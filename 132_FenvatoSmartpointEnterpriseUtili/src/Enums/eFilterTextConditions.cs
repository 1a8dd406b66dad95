/*
 * Lists three text filter conditions numbered from one, so zero matches none.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eFilterTextConditions
    {
        StartsWith = 1,
        EndsWith = 2,
        Contains = 3
    }
}
