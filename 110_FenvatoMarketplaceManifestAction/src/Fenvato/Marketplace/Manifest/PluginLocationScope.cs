namespace Fenvato.Marketplace.Manifest
{
    /// <summary>
    /// Where a plugin's files go: Local under the user's custom install location
    /// (SmartpointCustomInstallLocation), Global under the Smartpoint folder (SmartpointFolder).
    /// </summary>
    public enum PluginLocationScope
    {
        Local,
        Global
    }
}
