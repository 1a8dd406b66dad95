/*
 * Looks up GallaDor.Utils strings by key from its embedded Resources resource, through a
 * ResourceManager built on first access. Each property does a fresh lookup that uses Culture.
 */
namespace Fenvato.GallaDor.Utils.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of GallaDor.Utils (toolbar tooltips, the unused tickets window, messages), read
    /// from its embedded resources.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Fenvato.GallaDor.Utils.Properties.Resources", typeof(Resources).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string DefaultErrorMessage => ResourceManager.GetString("DefaultErrorMessage", Culture);

        public static string TOOLTIP_DISPLAY_RECENT_TRIPS => ResourceManager.GetString("TOOLTIP_DISPLAY_RECENT_TRIPS", Culture);

        public static string TOOLTIP_DISPLAY_TRAVELLER_STATS => ResourceManager.GetString("TOOLTIP_DISPLAY_TRAVELLER_STATS", Culture);

        public static string TOOLTIP_DISPLAY_UNUSED_TICKETS => ResourceManager.GetString("TOOLTIP_DISPLAY_UNUSED_TICKETS", Culture);

        /// <summary>
        /// Read the same way as the display texts, so the window id also follows Culture whenever a
        /// culture-specific resource defines it.
        /// </summary>
        public static string UNUSED_TICKETS_WINDOW_ID => ResourceManager.GetString("UNUSED_TICKETS_WINDOW_ID", Culture);

        public static string UNUSED_TICKETS_WINDOW_TITLE => ResourceManager.GetString("UNUSED_TICKETS_WINDOW_TITLE", Culture);

        public static string WARNING => ResourceManager.GetString("WARNING", Culture);
    }
}
