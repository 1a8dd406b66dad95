/*
 * Three activity groups, Agency through Agent; default(eActivityGroup) is Agency.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.LightLogin
{
    public enum eActivityGroup
    {
        Agency = 0,
        Group = 1,
        Agent = 2
    }
}
