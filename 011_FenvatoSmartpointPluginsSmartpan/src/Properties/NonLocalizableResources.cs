/*
 * Reads fixed air pricing strings by key from this namespace's NonLocalizableResources file. The
 * ResourceManager is built on the first read of any property and then shared, and each property
 * runs a fresh GetString with the Culture override.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The air pricing tab's fixed strings (NonLocalizableResources.resx beside it): window ids and the names of the air pricing analytics event and its properties.
    /// </summary>
    internal class NonLocalizableResources
    {
        /// <summary>
        /// This is static and shared by every property, and it is null until the first read of any
        /// of them.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name ties this class to the AirPricing NonLocalizableResources file
                    // only. The air search class with the same name reads a different file.
                    resourceMan = new ResourceManager("Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Every lookup receives this value. If it is left null, the current UI culture decides
        /// which resource set is searched, and the lookup falls back to the neutral resources.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property performs the lookup on every get and returns null for a key that the file
        /// does not contain.
        /// </summary>
        internal static string ACCOUNT_CODE_ONLY => ResourceManager.GetString("ACCOUNT_CODE_ONLY", Culture);

        internal static string ACH_ACCOUNT_CODE => ResourceManager.GetString("ACH_ACCOUNT_CODE", Culture);

        internal static string AGENCY_CITY => ResourceManager.GetString("AGENCY_CITY", Culture);

        internal static string AGENCY_COUNTRY => ResourceManager.GetString("AGENCY_COUNTRY", Culture);

        internal static string AGENCY_PCC => ResourceManager.GetString("AGENCY_PCC", Culture);

        internal static string AGENCY_PRIVATE => ResourceManager.GetString("AGENCY_PRIVATE", Culture);

        internal static string AGENCY_STATE_OR_PROVINCE => ResourceManager.GetString("AGENCY_STATE_OR_PROVINCE", Culture);

        internal static string AIRLINE_PRIVATE => ResourceManager.GetString("AIRLINE_PRIVATE", Culture);

        internal static string AIRPRICING_MODIFIERSWINDOW_ID => ResourceManager.GetString("AIRPRICING_MODIFIERSWINDOW_ID", Culture);

        /// <summary>
        /// The air search tab's NonLocalizableResources also defines this key, but this property
        /// reads the air pricing file's copy. The two files must hold the same value if both tabs
        /// are to refer to the same window.
        /// </summary>
        internal static string AIRSEARCH_MODIFIERSWINDOW_ID => ResourceManager.GetString("AIRSEARCH_MODIFIERSWINDOW_ID", Culture);

        /// <summary>
        /// The event name and the property names below come from the same kind of lookup. If a key
        /// is renamed in the file but not here, its property returns null.
        /// </summary>
        internal static string AIR_PRICING_CUSTOM_EVENT => ResourceManager.GetString("AIR_PRICING_CUSTOM_EVENT", Culture);

        internal static string CABIN_DOWNGRADE => ResourceManager.GetString("CABIN_DOWNGRADE", Culture);

        internal static string CHANNEL_ID => ResourceManager.GetString("CHANNEL_ID", Culture);

        internal static string CURRENCY_OVERRIDE => ResourceManager.GetString("CURRENCY_OVERRIDE", Culture);

        internal static string DIRECT_PAYMENT_CARRIER_PROMO_CODE => ResourceManager.GetString("DIRECT_PAYMENT_CARRIER_PROMO_CODE", Culture);

        internal static string EXCLUDED_ECONOMY => ResourceManager.GetString("EXCLUDED_ECONOMY", Culture);

        internal static string FEES_ALL => ResourceManager.GetString("FEES_ALL", Culture);

        internal static string FEES_PAYMENT => ResourceManager.GetString("FEES_PAYMENT", Culture);

        internal static string FEES_TICKETING => ResourceManager.GetString("FEES_TICKETING", Culture);

        internal static string GDS_ACCOUNT_CODE => ResourceManager.GetString("GDS_ACCOUNT_CODE", Culture);

        internal static string MODIFIERS_COUNT => ResourceManager.GetString("MODIFIERS_COUNT", Culture);

        internal static string MODIFIERS_USED => ResourceManager.GetString("MODIFIERS_USED", Culture);

        internal static string NO_ADVANCED_PURCHASE => ResourceManager.GetString("NO_ADVANCED_PURCHASE", Culture);

        internal static string NO_MAX_STAY => ResourceManager.GetString("NO_MAX_STAY", Culture);

        internal static string NO_MIN_STAY => ResourceManager.GetString("NO_MIN_STAY", Culture);

        internal static string PENALTY_TOLERANCE => ResourceManager.GetString("PENALTY_TOLERANCE", Culture);

        internal static string PLUGIN_INITIALIZE => ResourceManager.GetString("PLUGIN_INITIALIZE", Culture);

        internal static string TAX_EXEMPT => ResourceManager.GetString("TAX_EXEMPT", Culture);
    }
}
