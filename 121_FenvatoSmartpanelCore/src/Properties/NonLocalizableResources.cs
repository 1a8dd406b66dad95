/*
 * Serves fixed strings from the assembly's embedded resource table through one ResourceManager
 * that is created on first use. Each property looks up its key under the current Culture.
 */
namespace Fenvato.Smartpanel.Core.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The panel core's fixed strings (NonLocalizableResources.resx beside it): cryptic modifiers,
    /// general storage keys and fixed names.
    /// </summary>
    internal class NonLocalizableResources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built only on first use. Its base name must match the embedded
                // resource's full name, or every lookup fails with
                // MissingManifestResourceException.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Fenvato.Smartpanel.Core.Properties.NonLocalizableResources", typeof(NonLocalizableResources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// When this is null, the thread's current UI culture decides which table is used. Set it
        /// to force one culture for every string here.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string CORPORATE_TEMPLATE_CANNOT_BE_REMOVED => ResourceManager.GetString("CORPORATE_TEMPLATE_CANNOT_BE_REMOVED", Culture);

        internal static string POLICY_TEMPLATE => ResourceManager.GetString("POLICY_TEMPLATE", Culture);

        internal static string RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER => ResourceManager.GetString("RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER", Culture);

        internal static string RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS => ResourceManager.GetString("RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS", Culture);

        internal static string REMOVE_MULTI_AIRPORT => ResourceManager.GetString("REMOVE_MULTI_AIRPORT", Culture);
    }
}
