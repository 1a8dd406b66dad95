namespace Fenvato.Core.Settings
{
    /// <summary>
    /// Smartpoint environment; Unknown is used when none is found.
    /// </summary>
    public enum SmartpointEnvironmentType
    {
        // For default init when couldn't find any env
        Unknown,

        PreProd,

        Prod,

        QA,

        UT
    }
}
