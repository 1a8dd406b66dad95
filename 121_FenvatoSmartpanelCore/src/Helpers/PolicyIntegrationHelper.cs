namespace Fenvato.Smartpanel.Core.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Linq;

    using Fenvato.Smartpanel.Interfaces.Models;
    using Fenvato.Smartpanel.Interfaces.Models.Air;
    using Fenvato.Smartpanel.Interfaces.Models.Rail;
    using Fenvato.Smartpoint.CommonLibrary.Model;
    using Fenvato.Smartpoint.Plugins.Smartpanel.Interfaces;
    using Fenvato.TravelData;

    /// <summary>
    /// Policy Integration Helper
    /// </summary>
    [Export]
    public class PolicyIntegrationHelper
    {
        /// <summary>
        /// Instance
        /// </summary>
        private static volatile PolicyIntegrationHelper instance;

        /// <summary>
        /// Parameter to locked instance
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// The policy bridges.
        /// </summary>
        [ImportMany(AllowRecomposition = true)]
        private List<Lazy<IPolicyBridge, Dictionary<string, object>>> policyBridges;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolicyIntegrationHelper"/> class.
        /// </summary>
        public PolicyIntegrationHelper()
        {
            // Bridges load when the object is built, so the singleton and any instance MEF creates
            // through the Export each scan the plugin folder.
            this.LoadPolicyBridges();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static PolicyIntegrationHelper Instance
        {
            get
            {
                // The second null check inside the lock keeps concurrent first calls from building
                // two helpers, each loading the bridges.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new PolicyIntegrationHelper();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Sets the air policies.
        /// </summary>
        /// <param name="currentItinerary">The current reservation.</param>
        /// <param name="currentGds">The current GDS.</param>
        public void SetAirPolicies(List<IAirLegModel> currentItinerary, Gds currentGds)
        {
            var currentPolicyBridge = this.GetCurrentPolicyBridge();
            currentPolicyBridge?.SetAirPreferencing(currentItinerary, currentGds);
        }

        /// <summary>
        /// Sets the hotel policies.
        /// </summary>
        public void SetHotelPolicies(List<string> defaultRateAccessCodes)
        {
            var currentPolicyBridge = this.GetCurrentPolicyBridge();
            currentPolicyBridge?.SetHotelPreferencing(defaultRateAccessCodes);
        }

        /// <summary>
        /// Sets the car policies.
        /// </summary>
        public void SetCarPolicies(string pickUpCity, out List<DiscountNumber> defaultDiscountNumbers)
        {
            // The caller always gets a non-null list, even with no bridge; a bridge gives its own
            // list through the out parameter.
            defaultDiscountNumbers = new List<DiscountNumber>();
            var currentPolicyBridge = this.GetCurrentPolicyBridge();
            currentPolicyBridge?.SetCarPreferencing(pickUpCity, out defaultDiscountNumbers);
        }

        /// <summary>
        /// Gets the rail policies.
        /// </summary>
        public List<ICardPopulationModel> GetRailPolicies()
        {
            // With no bridge loaded, callers get an empty list.
            var journeyCard = new List<ICardPopulationModel>();
            var currentPolicyBridge = this.GetCurrentPolicyBridge();
            if (currentPolicyBridge != null)
            {
                journeyCard = currentPolicyBridge.GetRailPreferencing();
            }

            return journeyCard;
        }

        /// <summary>
        /// Applies the policies of the policy provider into the specified template.
        /// </summary>
        public void ApplyPoliciesIntoTemplate(ITemplateModel currentTemplate, Gds currentGds)
        {
            var currentPolicyBridge = this.GetCurrentPolicyBridge();
            currentPolicyBridge?.SetPoliciesIntoTemplate(currentTemplate, currentGds);
        }

        /// <summary>
        /// Gets the current provider code.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentPolicyProviderCode()
        {
            // With no bridge loaded, the provider code is an empty string.
            var currentPolicyProviderCode = string.Empty;
            var currentPolicyBridge = this.GetCurrentPolicyBridge();
            if (currentPolicyBridge != null)
            {
                currentPolicyProviderCode = currentPolicyBridge.GetCurrentPolicyProviderCode();
            }

            return currentPolicyProviderCode;
        }

        /// <summary>
        /// Loads the policy bridges.
        /// </summary>
        private void LoadPolicyBridges()
        {
            // Plugin assemblies sit in a PolicyBridge folder under the application base directory;
            // it is created if missing so the DirectoryCatalog has a folder to scan.
            var domainPath = $@"{System.AppDomain.CurrentDomain.BaseDirectory}\PolicyBridge\";
            if (!Directory.Exists(domainPath))
            {
                Directory.CreateDirectory(domainPath);
            }

            // Exports come both from assemblies dropped in that folder and from this assembly.
            var catalog = new AggregateCatalog(new DirectoryCatalog(domainPath), new AssemblyCatalog(System.Reflection.Assembly.GetExecutingAssembly()));
            var container = new CompositionContainer(catalog);

            // Exports are lazy; a bridge object is only created when its Value is first read.
            this.policyBridges = container.GetExports<IPolicyBridge, Dictionary<string, object>>().ToList();
        }

        /// <summary>
        /// Gets the current policy bridge.
        /// </summary>
        /// <returns></returns>
        private IPolicyBridge GetCurrentPolicyBridge()
        {
            IPolicyBridge currentPolicyBridge = null;
            // Only the first export is used. With none, every public method does nothing or
            // returns its empty default.
            var currentBridge = this.policyBridges.FirstOrDefault();
            if (currentBridge != null)
            {
                currentPolicyBridge = currentBridge.Value;
            }

            return currentPolicyBridge;
        }
    }
}
