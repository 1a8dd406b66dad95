using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Utils.Logging;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// Manages the pnr assist tenant functionalities.
    /// </summary>
    public class TenantService : ITenantService
    {
        /// <summary>
        /// The tenant repository.
        /// </summary>
        private ITenantRepository tenantRepository;

        /// <summary>
        /// The pnr assist core service.
        /// </summary>
        private IPnrAssistCoreService pnrAssistCoreService;
        
        /// <summary>
        /// The logging handler.
        /// </summary>
        private ILoggingHandler loggingHandler;

        /// <summary>
        /// The Trip Quote authorization result
        /// </summary>
        private static bool? isTripQuoteProductAuthorized;

        /// <summary>
        /// Initializes a new instance of the <see cref="TenantService" /> class.
        /// </summary>
        /// <param name="tenantRepository">The tenant repository.</param>
        /// <param name="pnrAssistCoreService">The core service pnr assist.</param>
        /// <param name="loggingHandler">The logging handler.</param>
        /// <param name="pnrBuilderSettingsRepository">The PNR Builder settings repository.</param>
        [Obsolete("Use TenantService(ITenantRepository, IPnrBuilderSettingsRepository, IPnrAssistCoreService, ILoggingHandler) instead.")]
        public TenantService(ITenantRepository tenantRepository, IPnrAssistCoreService pnrAssistCoreService, ILoggingHandler loggingHandler, IPnrBuilderSettingsRepository pnrBuilderSettingsRepository)
        {
            this.tenantRepository = tenantRepository;
            this.pnrAssistCoreService = pnrAssistCoreService;
            this.loggingHandler = loggingHandler;
            this.PnrBuilderSettingsRepository = pnrBuilderSettingsRepository;
            // Resets the static cache on each construction; the static field is shared by all
            // instances.
            isTripQuoteProductAuthorized = null;
        }

        /// <summary>
        /// The PNR Builder settings repository
        /// </summary>
        private IPnrBuilderSettingsRepository PnrBuilderSettingsRepository { get; set; }

        /// <summary>
        /// Gets the current tenant logo.
        /// For disposing purposes the stream underlying the created image is not closed, however, it is advisable to do so when possible. WPF
        /// </summary>
        /// <returns>The current tenant logo</returns>
        public ImageSource GetCurrentTenantImage()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            byte[] logo = this.tenantRepository.GetCurrentTenant()?.Logo;
            if (logo == null)
            {
                return null;
            }

            System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
            // The stream is left open because the BitmapImage reads from it. Without
            // CacheOption.OnLoad, disposing it would break lazy decoding.
            MemoryStream memoryStream = new MemoryStream(logo);
            
            image.BeginInit();
            image.StreamSource = memoryStream;
            image.EndInit();

            // Times only the repository read and image initialisation; nothing is logged when the
            // logo is null.
            this.loggingHandler.Log(LogLevel.Information, string.Format("PNR Assist: Time retreiving the image: {0}ms", sw.ElapsedMilliseconds)); 

            return image;
        }

        /// <summary>
        /// Gets the current tenant.
        /// </summary>
        /// <returns>
        /// The current <see cref="Tenant" />
        /// </returns>
        public Tenant GetCurrentTenant()
        {
            return this.tenantRepository.GetCurrentTenant();
        }

        /// <summary>
        /// Check if the tenant is authorized for use of the Trip Quote product.
        /// </summary>
        /// <returns>True if the tenant is authorized to use Trip Quotes, false otherwise</returns>
        public bool IsTripQuoteProductAuthorized()
        {
            return TenantHelper.Instance.IsTripQuotesAuthorized();
        }

        /// <summary>
        /// Retrieves the PNR Builder setting for GVE with the specified tenant id.
        /// </summary>
        /// <returns>The <see cref="PnrBuilderSetting"/> for the current GVE tenant.</returns>
        public PnrBuilderSetting GetGlobalValuesOnEmulationSetting()
        {
            // Returns null when the settings repository was not supplied; "GVE" is the setting
            // name looked up for the current tenant.
            return PnrBuilderSettingsRepository?.GetSettingByTenantIdAndName(GetCurrentTenant().Id, "GVE");
        }

        /// <summary>
        /// Gets the email fields mapping for the tenant.
        /// </summary>
        /// <returns>The email fields mappings.</returns>
        public System.Collections.Generic.List<EmailFieldsMapping> GetEmailFieldsMappingsForCurrentTenant()
        {
            return this.tenantRepository.GetEmailFieldsMappings(this.GetCurrentTenant());
        }

        /// <summary>
        /// Determines whether global values are displayed for the given PCC and GDS.
        /// </summary>
        /// <param name="currentPCC">The current PCC.</param>
        /// <param name="currentGds">The current GDS.</param>
        /// <returns>true if global values are displayed.</returns>
        public bool IsGlobalValuesDisplayed(string currentPCC, int currentGds)
        {
            return this.tenantRepository.IsGlobalValuesDisplayed(currentPCC, currentGds);
        }
    }
}
