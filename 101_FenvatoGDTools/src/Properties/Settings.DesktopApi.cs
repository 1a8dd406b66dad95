namespace Fenvato.GDTools.Properties
{
    /// <summary>
    /// Where the desktop's API is reached on this machine, and how long an answer may take.
    /// </summary>
    internal sealed partial class Settings
    {
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("27001")]
        public int DesktopApiPort
        {
            get { return (int)this["DesktopApiPort"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("60000")]
        public int DesktopApiTimeout
        {
            get { return (int)this["DesktopApiTimeout"]; }
        }
    }
}
