namespace Fenvato.UnusedTicketGateway
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    using Fenvato.Smartpoint.Enterprise.Model;
    using Fenvato.UnusedTicketGateway.Helpers;
    using Fenvato.UnusedTicketGateway.Models;
    using Fenvato.UnusedTicketGateway.ViewModels;
    using Fenvato.UnusedTicketGateway.Views;

    /// <summary>
    /// The entry to the unused ticket providers: the provider named by the agency's provider
    /// configuration retrieves the unused tickets of the current booking file, shown in their tabs.
    /// </summary>
    public class UnusedTicketGateway
    {
        private static readonly object Padlock = new object();

        private static volatile UnusedTicketGateway instance;

        private readonly UnusedTicketProviderHelper extensionsHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnusedTicketGateway"/> class, loading the
        /// providers of the UTTProviders folder.
        /// </summary>
        public UnusedTicketGateway()
        {
            this.extensionsHelper = new UnusedTicketProviderHelper();
        }

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static UnusedTicketGateway Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (Padlock)
                    {
                        if (instance == null)
                        {
                            instance = new UnusedTicketGateway();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets or sets the agency's unused ticket provider configuration.
        /// </summary>
        public ProviderConfiguration ProviderConfiguration { get; set; }

        /// <summary>
        /// Whether an enabled provider is configured and the named provider is loaded.
        /// </summary>
        public bool IsProviderConfigured()
        {
            return this.ProviderConfiguration != null
                   && this.ProviderConfiguration.IsEnable
                   && this.extensionsHelper.GetSpecificUttProvider(this.ProviderConfiguration.ProviderName) != null;
        }

        /// <summary>
        /// The unused tickets the configured provider retrieves for the current booking file, with
        /// the tabs of <paramref name="requestMode"/>: the traveller's, the corporate account's or
        /// both; null when no provider is configured.
        /// </summary>
        public UIElement ShowUtt(UttRequestModeEnum requestMode)
        {
            var tabs = this.RetrieveUnusedTickets(requestMode);
            return tabs == null ? null : new UttTabsView { DataContext = tabs };
        }

        /// <summary>
        /// The tabs of unused tickets behind <see cref="ShowUtt"/>.
        /// </summary>
        public UttTabsViewModel RetrieveUnusedTickets(UttRequestModeEnum requestMode)
        {
            if (!this.IsProviderConfigured())
            {
                return null;
            }

            var tabs = this.extensionsHelper.GetSpecificUttProvider(this.ProviderConfiguration.ProviderName).RetrieveUnusedTickets();
            if (tabs != null && requestMode != UttRequestModeEnum.Both)
            {
                // The providers give the traveller's tab first and the corporate account's second.
                var index = requestMode == UttRequestModeEnum.Traveller ? 0 : 1;
                tabs.UttResultsCollection = new ObservableCollection<UttTableViewModel>(tabs.UttResultsCollection.Skip(index).Take(1));
                tabs.UttSelectedTabItem = 0;
            }

            return tabs;
        }
    }
}
