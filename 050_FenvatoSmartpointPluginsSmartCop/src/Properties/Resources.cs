/*
 * Exposes each named string of the plugin's embedded resources as a static property that asks one
 * shared ResourceManager for that name in the culture held by Culture. The manager is built on
 * first use from the resource base name and this class's assembly, so nothing has to be set up
 * before a property is read. Setting Culture before a lookup changes the language of that lookup
 * and of every later one.
 */
namespace Fenvato.Smartpoint.Plugins.SmartCopy.Properties
{
    /// <summary>
    /// The strings of Resources.resx, looked up by name.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read; after that it holds the one manager that every
        /// property uses.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the namespace-qualified name of the embedded resources,
                // or lookups throw MissingManifestResourceException. Two threads reading this at
                // once may each build a manager; the last assignment stays, and both managers read
                // the same resources.
                return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        /// <summary>
        /// Null leaves the choice to the ResourceManager, which then uses the current UI culture of
        /// the calling thread. A culture with no entry of its own falls back to the neutral
        /// resources.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string TRIPQUOTE_COPY_TITLE
        {
            // GetString returns null when no entry has this name, so a missing key reaches callers
            // as null rather than as an exception.
            get { return ResourceManager.GetString("TRIPQUOTE_COPY_TITLE", Culture); }
        }

        public static string TRIPQUOTE_COPY_TITLE_CUSTOM
        {
            get { return ResourceManager.GetString("TRIPQUOTE_COPY_TITLE_CUSTOM", Culture); }
        }

        public static string AIR_SHOPPING
        {
            get { return ResourceManager.GetString("AIR_SHOPPING", Culture); }
        }

        public static string AIR_AVAILABILITY
        {
            get { return ResourceManager.GetString("AIR_AVAILABILITY", Culture); }
        }

        public static string HOTEL_SHOPPING
        {
            get { return ResourceManager.GetString("HOTEL_SHOPPING", Culture); }
        }

        public static string PNR
        {
            get { return ResourceManager.GetString("PNR", Culture); }
        }

        public static string TIME_TABLE
        {
            get { return ResourceManager.GetString("TIME_TABLE", Culture); }
        }

        public static string Tools
        {
            get { return ResourceManager.GetString("Tools", Culture); }
        }

        /// <summary>
        /// The key is matched exactly as spelled here. Renaming only the property or only the
        /// resource entry breaks the lookup.
        /// </summary>
        public static string DATA_COPID_TO_CLIPBOARD
        {
            get { return ResourceManager.GetString("DATA_COPID_TO_CLIPBOARD", Culture); }
        }

        public static string SETTINGS_CONFIRMATION_MESSAGE
        {
            get { return ResourceManager.GetString("SETTINGS_CONFIRMATION_MESSAGE", Culture); }
        }

        /// <summary>
        /// Each of these five messages is looked up under its own key, so each needs its own entry
        /// in the resources.
        /// </summary>
        public static string Plugin_OnTerminalPreSend_No_Shopping_Data_exist
        {
            get { return ResourceManager.GetString("Plugin_OnTerminalPreSend_No_Shopping_Data_exist", Culture); }
        }

        public static string Plugin_OnTerminalPreSend_No_Availability_Data_exist
        {
            get { return ResourceManager.GetString("Plugin_OnTerminalPreSend_No_Availability_Data_exist", Culture); }
        }

        public static string Plugin_OnTerminalPreSend_No_Hotel_Data_exist
        {
            get { return ResourceManager.GetString("Plugin_OnTerminalPreSend_No_Hotel_Data_exist", Culture); }
        }

        public static string Plugin_OnTerminalPreSend_No_PNR_Data_exist
        {
            get { return ResourceManager.GetString("Plugin_OnTerminalPreSend_No_PNR_Data_exist", Culture); }
        }

        public static string Plugin_OnTerminalPreSend_No_TimeTable_Data_exist
        {
            get { return ResourceManager.GetString("Plugin_OnTerminalPreSend_No_TimeTable_Data_exist", Culture); }
        }

        public static string Text_Stop
        {
            get { return ResourceManager.GetString("Text_Stop", Culture); }
        }

        public static string Text_Stops
        {
            get { return ResourceManager.GetString("Text_Stops", Culture); }
        }

        public static string Notepad_Remark
        {
            get { return ResourceManager.GetString("Notepad_Remark", Culture); }
        }

        public static string Associated_Remark
        {
            get { return ResourceManager.GetString("Associated_Remark", Culture); }
        }

        public static string Unassociated_Remark
        {
            get { return ResourceManager.GetString("Unassociated_Remark", Culture); }
        }

        public static string Invoice_Remark
        {
            get { return ResourceManager.GetString("Invoice_Remark", Culture); }
        }

        public static string DROP_OFF_PARAM
        {
            get { return ResourceManager.GetString("DROP_OFF_PARAM", Culture); }
        }

        /// <summary>
        /// Unlike most keys this one is not upper-case with underscores; the lookup is
        /// case-sensitive, so it must be used exactly as written.
        /// </summary>
        public static string CssStyle2
        {
            get { return ResourceManager.GetString("CssStyle2", Culture); }
        }
    }
}
