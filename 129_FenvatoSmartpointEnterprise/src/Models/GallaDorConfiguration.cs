/*
 * Holds the non-host carrier and provider configuration and answers vendor-setting lookups. Each
 * public construction becomes the static Instance, which the static lookups go through. Carriers
 * and providers can be loaded from a configuration XML element. While no carriers are loaded,
 * ConfiguredCarriers builds a list from the carriers repository, narrowed first by booking
 * remarks, then by the terminal PCC, then by a wildcard. ConfiguredProviders loads from the
 * providers repository when empty. GetVendorSettings takes one booking carrier from that narrowed
 * list and returns its settings.
 */
namespace Fenvato.Smartpoint.Enterprise.Models
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Linq;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Enterprise.LocalModels;
    using static Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.GallaDor.Data.Interfaces;
    using Fenvato.TravelData;
    using System.Windows.Media;

    /// <summary>
    /// Defines the members of the GallaDor configuration that enable specific SP-Pro features.
    /// </summary>
    public class GallaDorConfiguration
    {
        #region singleton

        private static object padlock = new object();
        /// <summary>
        /// Set by the public constructor. Until one has run it is null, and the static lookups fail
        /// on it.
        /// </summary>
        private static GallaDorConfiguration instance;
        private IProvidersRepository providersRepository;
        private ICarriersRepository carriersRepository;
        /// <summary>
        /// Holds only carriers parsed from XML. While it is empty, ConfiguredCarriers falls back to
        /// the repository.
        /// </summary>
        private List<NonHostCarrierModel> configuredCarriers;
        private List<NonHostProviderModel> configuredProviders;
        #endregion
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="GallaDorConfiguration" /> class.
        /// </summary>
        /// <param name="providersRepository">The providers repository.</param>
        /// <param name="carriersRepository">The carriers repository.</param>
        public GallaDorConfiguration(IProvidersRepository providersRepository, ICarriersRepository carriersRepository)
        {
            // Each new instance replaces the static one, so GetVendorSettings always works against
            // the most recently constructed object.
            instance = this;
            this.providersRepository = providersRepository;
            this.carriersRepository = carriersRepository;
            this.configuredCarriers = new List<NonHostCarrierModel>();
            this.configuredProviders = new List<NonHostProviderModel>();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static GallaDorConfiguration Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="GallaDorConfiguration" /> class from being created.
        /// </summary>
        private GallaDorConfiguration()
        {
            this.ConfiguredCarriers = new List<NonHostCarrierModel>();
            this.ConfiguredProviders = new List<NonHostProviderModel>();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the CarriersDirectMarketing configuration.
        /// </summary>
        public List<NonHostCarrierModel> ConfiguredCarriers
        {
            // The repository-built list is not stored in the field. Every read while the field is
            // empty queries the repository and the current booking file again.
            get
            {
                // Carriers loaded from the configuration XML are returned as they are; without
                // them a fresh list is built from the repository for the current booking file.
                return this.configuredCarriers.Any() ? this.configuredCarriers : this.GetConfiguredCarriersList(PnrHelper.Instance.RetrieveCurrentBookingFileInfo());
            }

            private set { this.configuredCarriers = value; }
        }

        /// <summary>
        /// Gets the providers backend tool configuration.
        /// </summary>
        public List<NonHostProviderModel> ConfiguredProviders
        {
            get
            {
                // Providers are cached once loaded. If the repository returns an empty list, the
                // next read asks again.
                if (!this.configuredProviders.Any())
                {
                    this.configuredProviders = this.providersRepository.GetNonHostProviders();
                }

                return this.configuredProviders;
            }

            private set { this.configuredProviders = value; }
        }

        /// <summary>
        /// Gets or sets the configured ACH carriers.
        /// </summary>
        public List<NonHostCarrierModel> ConfiguredACHCarriers { get; set; }

        #endregion
        #region public methods

        /// <summary>
        /// Gets the smart point pro configuration.
        /// </summary>
        /// <param name="configurationElement">The configuration element.</param>
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Necessary for incamelcase solution name.")]
        public void GetGallaDorConfigurationFromXElement(XElement configurationElement)
        {
            // Both lists are reset first, so each call starts over instead of adding to an earlier
            // load.
            this.ConfiguredCarriers = new List<NonHostCarrierModel>();
            this.ConfiguredProviders = new List<NonHostProviderModel>();

            // Only the first NonHostCarrierAry is read. If there is none, the carrier list stays
            // empty and ConfiguredCarriers falls back to the repository.
            var nonHostCarrierAryElement = configurationElement.Descendants("NonHostCarrierAry").FirstOrDefault();

            if (nonHostCarrierAryElement != null)
            {
                // Descendants matches NonHostCarrier elements at any depth below the array
                // element.
                nonHostCarrierAryElement.Descendants("NonHostCarrier").ToList().ForEach(x => this.configuredCarriers.Add(this.GetNonHostCarrierModelFromXelement(x)));
            }

            var nonHostProviderAryElement = configurationElement.Descendants("NonHostProviderAry").FirstOrDefault();
            if (nonHostProviderAryElement != null)
            {
                nonHostProviderAryElement.Descendants("NonHostProvider").ToList().ForEach(x => this.ConfiguredProviders.Add(this.GetNonHostProviderModelFromXelement(x)));
            }
        }

        /// <summary>
        /// The GetConfiguredCarriersList.
        /// </summary>
        /// <param name="bookingFile">The bookingFile<see cref="BookingFile"/>.</param>
        /// <returns>The <see cref="List{NonHostCarrierModel}"/>.</returns>
        public List<NonHostCarrierModel> GetConfiguredCarriersList(BookingFile bookingFile)
        {
            // The repository is queried on every call, and three filters are tried in turn until
            // one yields carriers.
            var configuredCarriers = this.carriersRepository.GetCarriers();
            var carriersConfiguration = new List<NonHostCarrierModel>();

            // First filter: keep carriers with a non-blank Marking that appears inside any remark
            // text. For example, Marking "XY" matches a remark "PAID XY". It is skipped when there
            // is no booking file or remark list.
            if (bookingFile != null && bookingFile.Remarks != null)
            {
                carriersConfiguration =
                    configuredCarriers.Where(
                        nhc =>
                        !string.IsNullOrWhiteSpace(nhc.Marking)
                        && bookingFile.Remarks.Any(
                            r => r.Text.Contains(nhc.Marking))).ToList();
            }

            // Second filter: used only when remarks matched nothing and a terminal control exists.
            if (!carriersConfiguration.Any() && UIHelper.Instance.CurrentTEControl != null)
            {
                string currentPcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;

                // Only the terminal PCC is padded, not the stored code. For example, "7K" becomes
                // "007K" and matches a stored "007k" but not "7K".
                carriersConfiguration =
                    configuredCarriers.Where(
                        nhc => nhc.PccCode.Equals(currentPcc.PadLeft(4, '0'), StringComparison.InvariantCultureIgnoreCase))
                        .ToList();
            }

            if (!carriersConfiguration.Any())
            {
                // Last filter: carriers whose PccCode is "*" apply when nothing more specific
                // matched.
                carriersConfiguration = configuredCarriers.Where(nhc => nhc.PccCode == "*").ToList();
            }

            // Never null. If all three filters fail, the list is empty.
            return carriersConfiguration;
        }

        /// <summary>
        /// Gets the NonHostVendorModel Settings value
        /// </summary>
        /// <param name="productKey">ProductKey</param>
        /// <param name="bookingFile">BookingFile</param>
        /// <param name="currentPcc">Current PCC</param>
        /// <param name="supplierCode">Supplier Code</param>
        /// <param name="setting">Setting Name</param>
        /// <returns>The Value</returns>
        public static string GetVendorSettingValue(string productKey, BookingFile bookingFile, string currentPcc, string supplierCode, string setting)
        {
            var value = string.Empty;
            Dictionary<string, string> vendorSettings = GetVendorSettings(productKey, bookingFile, currentPcc, supplierCode);
            // On a miss, TryGetValue sets value to null, so it is set back to empty. When no
            // settings dictionary is found, value keeps its empty initial value.
            if (vendorSettings != null && !vendorSettings.TryGetValue(setting, out value))
            {
                value = string.Empty;
            }

            return value;
        }

        /// <summary>
        /// The GetVendorSettings
        /// </summary>
        /// <param name="productKey">The productKey<see cref="string"/></param>
        /// <param name="bookingFile">The bookingFile<see cref="BookingFile"/></param>
        /// <param name="currentPcc">The currentPcc<see cref="string"/></param>
        /// <param name="selectedRailCarrier">The selectedRailCarrier<see cref="string"/></param>
        /// <returns>The <see cref="Dictionary{string, string}"/></returns>
        public static Dictionary<string, string> GetVendorSettings(string productKey, BookingFile bookingFile, string currentPcc, string selectedRailCarrier)
        {
            Dictionary<string, string> vendorSettings = null;
            // Uses the static Instance, so a GallaDorConfiguration must have been constructed
            // first. A carrier picked by its remark Marking must still match the PCC here.
            var currentConfiguration = Instance
                             .GetConfiguredCarriersList(bookingFile)
                             .FirstOrDefault(
                                 cc =>
                                 cc.ContentTpe == NHCCarrierContentType.Booking
                                 && cc.ProductKey.Equals(productKey, StringComparison.InvariantCultureIgnoreCase)
                                 && (cc.PccCode.PadLeft(4, '0')
                                .Equals(currentPcc.PadLeft(4, '0'), StringComparison.InvariantCultureIgnoreCase)
                                 && cc.IataCode.Equals(selectedRailCarrier, StringComparison.InvariantCultureIgnoreCase)));
            // The carrier code is used twice: to match IataCode and as the key into
            // VendorSupportedSetting.
            if (currentConfiguration != null && currentConfiguration.VendorSupportedSetting.ContainsKey(selectedRailCarrier))
            {
                vendorSettings = currentConfiguration.VendorSupportedSetting[selectedRailCarrier];
            }

            // Null when no carrier matches or it has no entry for the code. GetVendorSettingValue
            // turns that into an empty string.
            return vendorSettings;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Gets the carrier.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <returns>
        /// The NonHostCarrierModel
        /// </returns>
        private NonHostCarrierModel GetNonHostCarrierModelFromXelement(XElement xElement)
        {
            // Enum.Parse is case-sensitive and throws on an unknown ContentType name. A missing
            // ContentType attribute throws on .Value. Either way the whole XML load stops.
            var carrier = new NonHostCarrierModel
            {
                ContentTpe = (NHCCarrierContentType)Enum.Parse(typeof(NHCCarrierContentType), xElement.Attribute("ContentType").Value),
                AllowBookOverride = xElement.GetBoolValueFromElement("AllowBookOverride"),
                Cancel = xElement.GetBoolValueFromElement("Cancel"),
                Carrier = xElement.GetStringValueFromElement("Carrier"),
                CarrierHoldType = false,
                Enabled = xElement.GetBoolValueFromElement("Enabled"),
                FareFamily = xElement.GetBoolValueFromElement("FareFamily"),
                Host = xElement.GetStringValueFromElement("Host"),
                IataCode = xElement.GetStringValueFromElement("IataCode"),
                LowcostProvider = xElement.GetStringValueFromElement("LowcostProvider"),
                Modify = xElement.GetBoolValueFromElement("Modify"),
                ModifyAncillary = xElement.GetBoolValueFromElement("ModifyAncillary"),
                OwnCarrierContentTab = xElement.GetBoolValueFromElement("OwnCarrierContentTab"),
                PrePay = xElement.GetBoolValueFromElement("PrePay"),
                RailContentTab = xElement.GetNullableBoolValueFromElement("RailContentTab"),
                CarrierProperties = this.GetCarrierPropertiesFromXElement(xElement.Descendants("Properties").FirstOrDefault())
            };

            return carrier;
        }

        /// <summary>
        /// The GetCarrierPropertiesFromXElement.
        /// </summary>
        /// <param name="element">The element<see cref="XElement"/>.</param>
        /// <returns>The <see cref="Dictionary{string, bool}"/>.</returns>
        private Dictionary<string, bool> GetCarrierPropertiesFromXElement(XElement element)
        {
            // Returned empty, never null, when there is no Properties element.
            Dictionary<string, bool> carrierProperties = new Dictionary<string, bool>();
            if (element != null)
            {
                foreach (XElement property in element.Descendants("Property"))
                {
                    //Validate the pair is in the desired format.
                    bool propValue;
                    // A property is kept only if it has a Key and a Value, its key is new, and its
                    // value parses with bool.TryParse, for example "True" or "false". Anything
                    // else is skipped without an error.
                    if (property.Descendants("Key").Any() &&
                                        property.Descendants("Value").Any() &&
                                        !carrierProperties.ContainsKey(property.Descendants("Key").FirstOrDefault().Value) &&
                                        bool.TryParse(property.Descendants("Value").FirstOrDefault().Value, out propValue))
                    {
                        // The first occurrence of a key wins. Key "A" with "true" followed by "A"
                        // with "false" leaves A as true. Keys are compared case-sensitively.
                        carrierProperties.Add(property.Descendants("Key").FirstOrDefault().Value, propValue);
                    }
                }
            }

            return carrierProperties;
        }

        /// <summary>
        /// Gets the provider.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <returns>provider</returns>
        private NonHostProviderModel GetNonHostProviderModelFromXelement(XElement xElement)
        {
            var provider = new NonHostProviderModel
            {
                ContentTpe = (NHCProviderContentType)Enum.Parse(typeof(NHCProviderContentType), xElement.Attribute("ContentType").Value),
                IsShopEnabled = xElement.GetBoolValueFromElement("IsShopEnabled"),
                IsPriceEnabled = xElement.GetBoolValueFromElement("IsPriceEnabled"),
                Code = xElement.GetStringValueFromElement("Code"),
                IsBookEnabled = xElement.GetBoolValueFromElement("IsBookEnabled"),
                IsContextSharingEnabled = xElement.GetBoolValueFromElement("IsContextSharingEnabled"),
                RailContentTab = xElement.GetNullableBoolValueFromElement("RailContentTab")
            };

            return provider;
        }

        /// <summary>
        /// After this call, providers are also reloaded from the providers repository on the next
        /// read of ConfiguredProviders.
        /// </summary>
        public void GetGallaDorConfigurationFromActivation()
        {
            // This only empties the lists, so the carriers are read from the repository again.
            this.ConfiguredCarriers = new List<NonHostCarrierModel>();
            this.ConfiguredProviders = new List<NonHostProviderModel>();
        }

        #endregion

        /// <summary>
        /// Shared, fully opaque brushes (alpha 255) built once for the whole application.
        /// </summary>
        public static SolidColorBrush LCC_BLACK_COLOR = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        public static SolidColorBrush LCC_BLUE_COLOR = new SolidColorBrush(Color.FromArgb(255, 0, 111, 109));
        public static SolidColorBrush LCC_GREEN_COLOR = new SolidColorBrush(Color.FromArgb(255, 0, 216, 0));
        public static SolidColorBrush LCC_ORANGE_COLOR = new SolidColorBrush(Color.FromArgb(255, 239, 114, 34));

    }
}
