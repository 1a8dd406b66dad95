/*
 * Reads fixed air search strings from this tab's own resource file through a ResourceManager
 * created on first use. Each property passes Culture to GetString, just as the localized classes
 * do.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The air search tab's fixed strings (NonLocalizableResources.resx beside it): window ids and result keys.
    /// </summary>
    internal class NonLocalizableResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // This base name selects the AirSearch NonLocalizableResources file, so these
                    // keys never resolve against the air search Resources file or against the
                    // other tabs' files.
                    resourceMan = new ResourceManager("Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly);
                }

                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string AIRSEARCH_MODIFIERSWINDOW_ID => ResourceManager.GetString("AIRSEARCH_MODIFIERSWINDOW_ID", Culture);

        internal static string PLUGIN_INITIALIZE => ResourceManager.GetString("PLUGIN_INITIALIZE", Culture);

        internal static string TAB => ResourceManager.GetString("TAB", Culture);
    }
}
