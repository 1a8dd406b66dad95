/*
 * Enumerations shared across the marketplace code for package installation outcome, client actions
 * and their results, license mode and license status. Permanent is an alias of Plicense, so both
 * hold the value 2 and compare equal.
 */
namespace Fenvato.Marketplace.Common
{
    public enum PackageInstallationStatus
    {
        Pending,
        Updated,
        UpdatedWithWarnings,
        UpdateFailed        
    }

    

    public enum MPClientActions
    {
        None = 0,
        Download,
        Install,
        Uninstall,
    }

    public enum MPClientActionResults
    {
        None = 0,
        Success,
        Failed,        
    }

    public enum LicenseMode
    {
        NotApplicable = 0,
        Enterprise,
        Plicense,
        PushLicense,
        Site,
        Seat,
        Permanent = Plicense,
        Tech
    }

    public enum LicenseStatus
    {
        Activated = 0,
        Deactivated,
        Uninstalled
    }
}
