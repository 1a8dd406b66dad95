/*
 * Looks up the framework's fixed strings by key from the embedded NonLocalizableResources
 * resource. The ResourceManager is created on first use.
 */
namespace Fenvato.GallaDor.Framework.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The framework's fixed texts (terminal hints, log messages), read from its embedded resources.
    /// </summary>
    public class NonLocalizableResources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Fenvato.GallaDor.Framework.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly));

        /// <summary>
        /// When Culture is null, GetString uses the current UI culture. A key missing from the
        /// resources gives null.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string EMULATE_USING_COMMAND => ResourceManager.GetString("EMULATE_USING_COMMAND", Culture);

        public static string ERROR_GETTING_DATETIME_FORMATS => ResourceManager.GetString("ERROR_GETTING_DATETIME_FORMATS", Culture);
    }
}
