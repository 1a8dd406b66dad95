/*
 * Gives typed static access to the APISManager NonLocalizableResources strings. Each property
 * reads its key through one shared ResourceManager, which is created on first use from this
 * assembly and is passed Culture on every lookup.
 */
namespace Fenvato.Smartpoint.Plugins.APISManager.Properties
{
    /// <summary>
    /// The strings of NonLocalizableResources.resx, looked up by name.
    /// </summary>
    public class NonLocalizableResources
    {
        /// <summary>
        /// Null until ResourceManager is first read, then reused by every property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource name, which is the namespace plus
                // the resource name. If it does not match, every lookup below throws
                // MissingManifestResourceException.
                return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.APISManager.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly));
            }
        }

        /// <summary>
        /// Null by default, in which case GetString uses the current UI culture. Setting it affects
        /// every property in this class, but not the separate Resources class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property returns null when its key is missing, so the key text must match the
        /// resource entry exactly. Values are read on every access and are not cached here.
        /// </summary>
        public static string SMARTPOINT_CAPTION
        {
            get { return ResourceManager.GetString("SMARTPOINT_CAPTION", Culture); }
        }

        public static string PLUGIN_TITLE
        {
            get { return ResourceManager.GetString("PLUGIN_TITLE", Culture); }
        }

        public static string SMARTWINDOW_ID
        {
            get { return ResourceManager.GetString("SMARTWINDOW_ID", Culture); }
        }

        public static string WINDOW_PREPOPULATE_TITLE
        {
            get { return ResourceManager.GetString("WINDOW_PREPOPULATE_TITLE", Culture); }
        }

        public static string DOCTYPE_CODE_V_VISA
        {
            get { return ResourceManager.GetString("DOCTYPE_CODE_V_VISA", Culture); }
        }

        /// <summary>
        /// The ANALYTICS_ keys are looked up the same way; this class only returns their text and
        /// makes no other use of them.
        /// </summary>
        public static string ANALYTICS_CREATE_SSR
        {
            get { return ResourceManager.GetString("ANALYTICS_CREATE_SSR", Culture); }
        }

        public static string ANALYTICS_CREATE_SSR_SOURCE
        {
            get { return ResourceManager.GetString("ANALYTICS_CREATE_SSR_SOURCE", Culture); }
        }

        public static string ANALYTICS_APIS_MANAGER_SSR_ACTIVITY
        {
            get { return ResourceManager.GetString("ANALYTICS_APIS_MANAGER_SSR_ACTIVITY", Culture); }
        }

        public static string ANALYTICS_APIS_MANAGER_SSR_ACTION
        {
            get { return ResourceManager.GetString("ANALYTICS_APIS_MANAGER_SSR_ACTION", Culture); }
        }

        public static string ANALYTICS_SSR_SOURCE_PRIMARY_DOC
        {
            get { return ResourceManager.GetString("ANALYTICS_SSR_SOURCE_PRIMARY_DOC", Culture); }
        }

        public static string ANALYTICS_SSR_SOURCE_SECURE_FLIGHT
        {
            get { return ResourceManager.GetString("ANALYTICS_SSR_SOURCE_SECURE_FLIGHT", Culture); }
        }

        public static string ANALYTICS_SSR_SOURCE_OTHER_TRAVEL_INFO
        {
            get { return ResourceManager.GetString("ANALYTICS_SSR_SOURCE_OTHER_TRAVEL_INFO", Culture); }
        }

        public static string ANALYTICS_SSR_SOURCE_REDRESS_INFO
        {
            get { return ResourceManager.GetString("ANALYTICS_SSR_SOURCE_REDRESS_INFO", Culture); }
        }

        /// <summary>
        /// The destination and home address keys give one text for each of the two DOCA address
        /// kinds that DocaAddressModel can hold.
        /// </summary>
        public static string ANALYTICS_SSR_SOURCE_DESTINATION_ADDRESS
        {
            get { return ResourceManager.GetString("ANALYTICS_SSR_SOURCE_DESTINATION_ADDRESS", Culture); }
        }

        /// <summary>
        /// Last key; a new entry needs both a resource string and a property here with the same
        /// name.
        /// </summary>
        public static string ANALYTICS_SSR_SOURCE_HOME_ADDRESS
        {
            get { return ResourceManager.GetString("ANALYTICS_SSR_SOURCE_HOME_ADDRESS", Culture); }
        }
    }
}
