/*
 * Six numbered groups valued 0 to 5, then SearchGroupExcluded at 6.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum SearchGroup
    {
        SearchGroup1,
        SearchGroup2,
        SearchGroup3,
        SearchGroup4,
        SearchGroup5,
        SearchGroup6,
        SearchGroupExcluded
    }
}
