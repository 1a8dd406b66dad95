/*
 * Looks up the framework's message strings by key from the embedded Resources resource. The
 * ResourceManager is built lazily on first access.
 */
namespace Fenvato.GallaDor.Framework.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The framework's messages (unsupported markings and hosts), read from its embedded resources.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Fenvato.GallaDor.Framework.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Setting Culture changes the language of every later lookup in this class. Left null,
        /// lookups use the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string Marking_not_supported => ResourceManager.GetString("Marking_not_supported", Culture);

        public static string GDS_not_supported => ResourceManager.GetString("GDS_not_supported", Culture);
    }
}
