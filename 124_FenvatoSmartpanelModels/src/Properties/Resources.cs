/*
 * Serves the models' localized strings from the resource table embedded in this assembly. Each
 * string property asks the one shared ResourceManager for its own key under Culture, so setting
 * Culture before reading a property changes the language it returns.
 */
namespace Fenvato.Smartpanel.Models.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The models' string table (Resources.resx beside it): discount code descriptions, rail class
    /// of service names (looked up by the RailClassOfService names) and the rail leg labels.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused by every string property after
        /// that.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The name must match the embedded resource's full name (namespace plus file
                    // name), or lookups fail at run time with a MissingManifestResourceException.
                    resourceMan = new ResourceManager("Fenvato.Smartpanel.Models.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Left null, the ResourceManager uses the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string NONE => ResourceManager.GetString("NONE", Culture);

        internal static string DISCOUNT_PERCENT => ResourceManager.GetString("DISCOUNT_PERCENT", Culture);

        internal static string DISCOUNT_AMOUNT_BASE_FARE => ResourceManager.GetString("DISCOUNT_AMOUNT_BASE_FARE", Culture);

        internal static string DISCOUNT_AMOUNT_TOTAL_FARE => ResourceManager.GetString("DISCOUNT_AMOUNT_TOTAL_FARE", Culture);

        internal static string INCREASE_PERCENT_BASE_FARE => ResourceManager.GetString("INCREASE_PERCENT_BASE_FARE", Culture);

        internal static string INCREASE_AMOUNT_BASE_FARE => ResourceManager.GetString("INCREASE_AMOUNT_BASE_FARE", Culture);

        internal static string SECOND => ResourceManager.GetString("SECOND", Culture);

        internal static string ALL_CARRIERS_DESCRIPTION => ResourceManager.GetString("ALL_CARRIERS_DESCRIPTION", Culture);

        internal static string DEFAULT_CARRIER_DESCRIPTION => ResourceManager.GetString("DEFAULT_CARRIER_DESCRIPTION", Culture);

        internal static string DEPARTURE => ResourceManager.GetString("DEPARTURE", Culture);

        internal static string ARRIVAL => ResourceManager.GetString("ARRIVAL", Culture);
    }
}
