/*
 * Names four GDS kinds; Elsavan, as the first member, is zero and the default value.
 */
namespace Fenvato.GdsCommandParser.TravelTypes
{
    public enum GdsType
    {
        Elsavan,
        Apollo,
        Worldspan,
        Garrino
    };
}
