/*
 * Lists thirteen environment codes, each as an enum member by its short name.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Enums
{
    public enum Environments
    {
        DV1,
        PF1,
        PN,
        PP,
        PP2,
        QA1,
        SBX,
        TX1,
        TX2,
        TX3,
        TX4,
        TXx,
        UAT
    }
}
