/*
 * Gives the air search tab's localized strings. Each property fetches its key from a single
 * ResourceManager bound to this namespace's Resources.resx. That manager is created the first time
 * any property or the ResourceManager getter is read, and it is then kept in a static field.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The air search tab's user strings (Resources.resx beside it).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// This stays null until the first lookup and is shared by every property of this class.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Only the first call builds the manager. Later calls return the same instance, so
                // every property shares its resource-set caching.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// If this is left null, lookups follow the current UI culture. Assigning it affects every
        /// property of this class but not the other tabs' Resources classes, which keep their own
        /// Culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The returned text is not cached: each get repeats the lookup, and a missing key yields
        /// null rather than an exception.
        /// </summary>
        internal static string AIRMODIFIERS_HEADER_AVAILABILITY => ResourceManager.GetString("AIRMODIFIERS_HEADER_AVAILABILITY", Culture);

        internal static string AIRMODIFIERS_HEADER_SHOPPING => ResourceManager.GetString("AIRMODIFIERS_HEADER_SHOPPING", Culture);

        internal static string AIRSEARCH_BUTTON_SEARCH => ResourceManager.GetString("AIRSEARCH_BUTTON_SEARCH", Culture);

        internal static string AIRSEARCH_TAB_HEADER => ResourceManager.GetString("AIRSEARCH_TAB_HEADER", Culture);

        internal static string AIRAVAILABILITY_ERROR_CONNECTION => ResourceManager.GetString("AIRAVAILABILITY_ERROR_CONNECTION", Culture);

        /// <summary>
        /// The smart panel's Resources class also has this key, but here it is read from this tab's
        /// file, so the two texts can differ.
        /// </summary>
        internal static string CHOOSE_TEMPLATE_LIST_ITEM => ResourceManager.GetString("CHOOSE_TEMPLATE_LIST_ITEM", Culture);

        internal static string ERROR_IN_AIRSEARCH_TAB_CREATION => ResourceManager.GetString("ERROR_IN_AIRSEARCH_TAB_CREATION", Culture);

        internal static string FROM_AND_TO_REQUIRED => ResourceManager.GetString("FROM_AND_TO_REQUIRED", Culture);

        internal static string INFANT_ALONE_MESSAGE => ResourceManager.GetString("INFANT_ALONE_MESSAGE", Culture);

        internal static string MAXIMUM_NUMBER_OF_PASSENGER => ResourceManager.GetString("MAXIMUM_NUMBER_OF_PASSENGER", Culture);

        internal static string NO_CONNECTION_SELECTED_WARNING => ResourceManager.GetString("NO_CONNECTION_SELECTED_WARNING", Culture);

        internal static string ONLY_DOUBLE_SELECTED_WARNING => ResourceManager.GetString("ONLY_DOUBLE_SELECTED_WARNING", Culture);

        internal static string ONLY_INTERLINE_SELECTED_WARNING => ResourceManager.GetString("ONLY_INTERLINE_SELECTED_WARNING", Culture);

        internal static string ONLY_ONLINE_SELECTED_WARNING => ResourceManager.GetString("ONLY_ONLINE_SELECTED_WARNING", Culture);

        internal static string ONLY_SINGLE_SELECTED_WARNING => ResourceManager.GetString("ONLY_SINGLE_SELECTED_WARNING", Culture);

        internal static string SHOPPING_ERROR_INCLUDEEXCLUDECARRIERS => ResourceManager.GetString("SHOPPING_ERROR_INCLUDEEXCLUDECARRIERS", Culture);
    }
}
