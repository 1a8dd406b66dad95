namespace Fenvato.Smartpoint.SdkReflector.AzureTableReporter.Properties {

    // Settings of the Azure table reporter. AzureStorageTable holds the name of the table of
    // reported methods in encrypted form; the application's config file gives it.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AzureStorageTable {
            get {
                return ((string)(this["AzureStorageTable"]));
            }
        }
    }
}
