/*
 * Thirteen two-letter segment status codes in alphabetical order, valued 0 to 12.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum SegmentStatusApollo
    {
        BK,
        HK,
        HL,
        HN,
        IN,
        IS,
        LL,
        NN,
        NO,
        PB,
        SS,
        XK,
        ZK
    }
}
