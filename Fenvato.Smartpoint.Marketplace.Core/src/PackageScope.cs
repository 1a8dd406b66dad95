namespace Fenvato.Smartpoint.Marketplace.Core
{
    /// <summary>
    /// Whom an installed package is for: every user of the machine (Global) or the current user.
    /// </summary>
    public enum PackageScope
    {
        Global,
        User
    }

    /// <summary>
    /// How an update is installed; the code names no mode.
    /// </summary>
    public enum InstallModes
    {
    }
}
