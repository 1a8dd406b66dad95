using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.UnusedTicketGateway.Models;

namespace Fenvato.GallaDor.Utils.Proxies
{
    /// <summary>
    /// Unused ticket tool utilities.
    /// </summary>
    public interface IUnusedTicketsProxy
    {
        /// <summary>
        /// Gets or sets UTT provider configuration.
        /// </summary>
        ProviderConfiguration ProviderConfiguration
        {
            // The configuration is settable, so implementations may have it replaced after
            // construction; IsProviderConfigured and DisplayUTT are expected to read the current
            // value.
            get; set;
        }

        /// <summary>
        /// Invokes the display of the Unused Ticket Web Portal.
        /// </summary>
        /// <param name="requestMode">Mode in which the request will be raised.</param>
        void DisplayUTT(UttRequestModeEnum requestMode);

        /// <summary>
        /// Determines if the provider is configured
        /// </summary>
        /// <returns>True if configured; False otherwise.</returns>
        bool IsProviderConfigured();
    }
}
