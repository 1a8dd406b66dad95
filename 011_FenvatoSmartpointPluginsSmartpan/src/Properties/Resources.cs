/*
 * Gives the air pricing tab's localized captions for buttons, radio buttons, headers and errors.
 * Each caption is read on demand through a ResourceManager that is created on first use.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The air pricing tab's user strings (Resources.resx beside it).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The manager is built on first access and reused afterwards. This base name
                    // must match the embedded resource's manifest name, or the lookups fail.
                    resourceMan = new ResourceManager("Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// A null value means the lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string AIRMODIFIERS_HEADER_PRICING => ResourceManager.GetString("AIRMODIFIERS_HEADER_PRICING", Culture);

        internal static string AIRPRICING_BUTTON_SEND => ResourceManager.GetString("AIRPRICING_BUTTON_SEND", Culture);

        internal static string AIRPRICING_RADIOBUTTON_QUOTEANDSTORE => ResourceManager.GetString("AIRPRICING_RADIOBUTTON_QUOTEANDSTORE", Culture);

        /// <summary>
        /// The _ELSAVAN captions are separate keys from the plain quote captions. This class only
        /// returns them and does not choose between them.
        /// </summary>
        internal static string AIRPRICING_RADIOBUTTON_QUOTEANDSTORE_ELSAVAN => ResourceManager.GetString("AIRPRICING_RADIOBUTTON_QUOTEANDSTORE_ELSAVAN", Culture);

        internal static string AIRPRICING_RADIOBUTTON_QUOTEONLY => ResourceManager.GetString("AIRPRICING_RADIOBUTTON_QUOTEONLY", Culture);

        internal static string AIRPRICING_RADIOBUTTON_QUOTEONLY_ELSAVAN => ResourceManager.GetString("AIRPRICING_RADIOBUTTON_QUOTEONLY_ELSAVAN", Culture);

        internal static string AIRPRICING_TAB_HEADER => ResourceManager.GetString("AIRPRICING_TAB_HEADER", Culture);

        internal static string CHOOSE_TEMPLATE_LIST_ITEM => ResourceManager.GetString("CHOOSE_TEMPLATE_LIST_ITEM", Culture);

        internal static string ERROR_AIRPRICING_CREATING_TAB => ResourceManager.GetString("ERROR_AIRPRICING_CREATING_TAB", Culture);
    }
}
