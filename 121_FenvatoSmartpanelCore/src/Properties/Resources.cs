/*
 * Gives public, culture-aware access to the panel core's message strings. One shared
 * ResourceManager, created on first use over the assembly's embedded table, answers every property
 * by its key.
 */
namespace Fenvato.Smartpanel.Core.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The panel core's user messages (Resources.resx beside it); the rail plug-in's validation
    /// rules read them too.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // Lookups fall back through parent cultures to the neutral table, so a message
                    // missing from a localized table still comes back in its neutral text.
                    resourceMan = new ResourceManager("Fenvato.Smartpanel.Core.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// This is public and static, so setting it changes the language of every message read
        /// afterwards, for all callers at once. When it is null, the calling thread's UI culture is
        /// used.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null rather than throwing when a key is absent from every table, so a
        /// misspelled key shows up as a null message.
        /// </summary>
        public static string FROM_AND_TO_REQUIRED => ResourceManager.GetString("FROM_AND_TO_REQUIRED", Culture);

        public static string NO_CONNECTION_SELECTED_WARNING => ResourceManager.GetString("NO_CONNECTION_SELECTED_WARNING", Culture);

        public static string ONLY_DOUBLE_SELECTED_WARNING => ResourceManager.GetString("ONLY_DOUBLE_SELECTED_WARNING", Culture);

        public static string ONLY_INTERLINE_SELECTED_WARNING => ResourceManager.GetString("ONLY_INTERLINE_SELECTED_WARNING", Culture);

        public static string ONLY_ONLINE_SELECTED_WARNING => ResourceManager.GetString("ONLY_ONLINE_SELECTED_WARNING", Culture);

        public static string ONLY_SINGLE_SELECTED_WARNING => ResourceManager.GetString("ONLY_SINGLE_SELECTED_WARNING", Culture);

        public static string UPDATE_TEMPLATE_CONFIRMATION_MESSAGE => ResourceManager.GetString("UPDATE_TEMPLATE_CONFIRMATION_MESSAGE", Culture);

        public static string MAXIMUM_NUMBER_OF_PASSENGER => ResourceManager.GetString("MAXIMUM_NUMBER_OF_PASSENGER", Culture);

        public static string INFANT_ALONE_MESSAGE => ResourceManager.GetString("INFANT_ALONE_MESSAGE", Culture);

        public static string THREE_CHARACTER_CITY_CODE_MESSAGE => ResourceManager.GetString("THREE_CHARACTER_CITY_CODE_MESSAGE", Culture);
    }
}
