/*
 * Gives typed access to the smart panel's localized strings. Each property asks one shared
 * ResourceManager for the string under its own key and passes the Culture override, so callers
 * never deal with keys or lookups.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The smart panel's user strings (Resources.resx beside it): tab headers, template captions
    /// and validation messages.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// ResourceManager fills this on its first use, and every later lookup of this class reuses
        /// it.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must equal the manifest name of the embedded Resources.resx. If
                // the namespace or the file moves and this string stays the same, lookups find no
                // resource set and fail.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Fenvato.Smartpoint.Plugins.Smartpanel.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// This is null until set, and a null culture makes GetString use the current thread's UI
        /// culture. Setting it pins every property below to one language.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property repeats the lookup on every get, so a change to Culture applies from the
        /// next read. A key that is not in the file returns null.
        /// </summary>
        internal static string AIRPRICING_TAB_HEADER => ResourceManager.GetString("AIRPRICING_TAB_HEADER", Culture);

        internal static string AIRSEARCH_TAB_HEADER => ResourceManager.GetString("AIRSEARCH_TAB_HEADER", Culture);

        internal static string EDIT_HEADER_LABEL => ResourceManager.GetString("EDIT_HEADER_LABEL", Culture);

        internal static string RAIL_HEADER_LABEL => ResourceManager.GetString("RAIL_HEADER_LABEL", Culture);

        internal static string CHOOSE_TEMPLATE_LIST_ITEM => ResourceManager.GetString("CHOOSE_TEMPLATE_LIST_ITEM", Culture);

        internal static string DELETE_TEMPLATE_CONFIRMATION_MESSAGE => ResourceManager.GetString("DELETE_TEMPLATE_CONFIRMATION_MESSAGE", Culture);

        internal static string FROM_AND_TO_REQUIRED => ResourceManager.GetString("FROM_AND_TO_REQUIRED", Culture);

        internal static string INFANT_ALONE_MESSAGE => ResourceManager.GetString("INFANT_ALONE_MESSAGE", Culture);

        internal static string MAXIMUM_NUMBER_OF_PASSENGER => ResourceManager.GetString("MAXIMUM_NUMBER_OF_PASSENGER", Culture);

        internal static string NO_CONNECTION_SELECTED_WARNING => ResourceManager.GetString("NO_CONNECTION_SELECTED_WARNING", Culture);

        internal static string ONLY_DOUBLE_SELECTED_WARNING => ResourceManager.GetString("ONLY_DOUBLE_SELECTED_WARNING", Culture);

        internal static string ONLY_INTERLINE_SELECTED_WARNING => ResourceManager.GetString("ONLY_INTERLINE_SELECTED_WARNING", Culture);

        internal static string ONLY_ONLINE_SELECTED_WARNING => ResourceManager.GetString("ONLY_ONLINE_SELECTED_WARNING", Culture);

        internal static string ONLY_SINGLE_SELECTED_WARNING => ResourceManager.GetString("ONLY_SINGLE_SELECTED_WARNING", Culture);

        internal static string SAVE_TEMPLATE_WINDOW_TITLE => ResourceManager.GetString("SAVE_TEMPLATE_WINDOW_TITLE", Culture);

        internal static string SELECT_CITY => ResourceManager.GetString("SELECT_CITY", Culture);

        internal static string SMARTPANEL_HEADER_ITEM => ResourceManager.GetString("SMARTPANEL_HEADER_ITEM", Culture);
    }
}
