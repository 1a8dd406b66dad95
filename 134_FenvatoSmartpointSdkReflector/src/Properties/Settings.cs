/*
 * Holds the reflector's settings behind one shared instance. The user-scoped values (Pcc, User,
 * Region, IsLocal, ReportPath) have setters and are kept per user. The application-scoped ones are
 * read-only here and fall back to the texts in their DefaultSettingValue attributes. Every
 * property reads and writes the base class's store through a key string, and that key must stay
 * equal to the property's name.
 */
namespace Fenvato.Smartpoint.SdkReflector.Properties {

    // Settings of the SDK reflector: the user details and report folder that UserInfo.txt
    // sets, the report file name, and the names of the storage tables it reads.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Created once, when the type is first used. Synchronized wraps it so that access from
        /// several threads is synchronized. Every caller of Default shares this one instance and so
        /// sees the same values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// User-scoped, so a value set here lasts for the session. It is kept for the user only
        /// after Save is called on the instance; User, Region, IsLocal and ReportPath behave the
        /// same.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Pcc {
            get {
                // The key "Pcc" must match a defined setting, or the indexer throws for an unknown
                // property. The cast assumes the stored value is a string.
                return ((string)(this["Pcc"]));
            }
            set {
                this["Pcc"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User {
            get {
                return ((string)(this["User"]));
            }
            set {
                this["User"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Region {
            get {
                return ((string)(this["Region"]));
            }
            set {
                this["Region"] = value;
            }
        }

        /// <summary>
        /// The settings provider converts the default text "False" to a bool, so a user with no
        /// saved value reads false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLocal {
            get {
                return ((bool)(this["IsLocal"]));
            }
            set {
                this["IsLocal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportPath {
            get {
                return ((string)(this["ReportPath"]));
            }
            set {
                this["ReportPath"] = value;
            }
        }

        /// <summary>
        /// Application-scoped and without a setter, so the report's file name cannot be changed
        /// through this class at run time.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SdkReport.xlsx")]
        public string FilePath {
            get {
                return ((string)(this["FilePath"]));
            }
        }

        /// <summary>
        /// Like SmartpointCorePlugins and SmartpointAssemblies below, this setting's default is its
        /// own name.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LastRun")]
        public string LastRun {
            get {
                return ((string)(this["LastRun"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Not Implemented")]
        public string NotImplemented {
            get {
                return ((string)(this["NotImplemented"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SmartpointCorePlugins")]
        public string SmartpointCorePlugins {
            get {
                return ((string)(this["SmartpointCorePlugins"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SmartpointAssemblies")]
        public string SmartpointAssemblies {
            get {
                return ((string)(this["SmartpointAssemblies"]));
            }
        }
    }
}
