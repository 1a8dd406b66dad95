namespace Fenvato.Smartpoint.SdkReporter.Properties {

    // Settings of the SDK reporter. The storage account defaults to the local development
    // storage on this machine; the application's config file names the real account.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("UseDevelopmentStorage=true")]
        public string StorageConnectionString {
            get {
                return ((string)(this["StorageConnectionString"]));
            }
            set {
                this["StorageConnectionString"] = value;
            }
        }
    }
}
