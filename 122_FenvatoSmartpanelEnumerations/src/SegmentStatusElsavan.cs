/*
 * Fifteen alphabetical status codes; BK is 3 here but 0 in SegmentStatusApollo.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum SegmentStatusElsavan
    {
        AK,
        AL,
        AN,
        BK,
        HK,
        HL,
        IN,
        IS,
        LL,
        NN,
        NO,
        RR,
        SS,
        XK,
        ZK
    }
}
