using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Fenvato.PolicyGateway.Helpers;
using Fenvato.PolicyGateway.Models;
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.Smartpoint.Enterprise.Highlighting.ViewModels;
using Fenvato.Tests.Smartpoint;
using Xunit;

namespace Fenvato.Tests.Policy
{
    /// <summary>
    /// The policy gateway (116) composed with MEF from the PolicyProviders folder beside the
    /// program, holding the real providers of 117 (DEMO), 118 (PNRAssist) and 119 (GALLADOR) as
    /// their builds ship them into the Smartpoint program's folder. The gateway runs in its own application domain
    /// (see <see cref="GatewayDomain"/>).
    /// </summary>
    public class PolicyGatewayTests
    {
        private static readonly GatewayDomain Gateway = GatewayDomain.Create();

        [Fact]
        public void TheProvidersAreFoundByTheirCodes()
        {
            string[] providers = Gateway.Providers();

            Assert.Contains("DEMO", providers);
            Assert.Contains("PNRAssist", providers);
            Assert.Contains("GALLADOR", providers);
        }

        [Fact]
        public void AirPoliciesAreAnsweredByTheDemoProvider()
        {
            string[] rules = Gateway.AirPolicies("DEMO");

            Assert.Contains("Ranking UA Agency 1 Preferred", rules);
            Assert.Contains("Ranking UA Client 2 Preferred", rules);
            Assert.Contains("Ranking UA Traveller 1 Preferred", rules);
            Assert.Contains("Ranking AA Agency 3 NonPreferred", rules);
            Assert.Contains("Ranking AA Client 4 Neutral", rules);
            Assert.Contains("Warning XX Prohibited Carrier banned by the travel policy.", rules);
            Assert.Contains("Warning YY Risk Carrier under risk review.", rules);
            Assert.Contains("Preferencing DEMO001", rules);
        }

        [Fact]
        public void GallaDorProviderReportsAirPoliciesDisabled()
        {
            Assert.Equal(new[] { "Status Disabled Disabled" }, Gateway.AirPolicies("GALLADOR"));
        }

        [Fact]
        public void TheIndicatorShowsTheRankingsTheDemoProviderSet()
        {
            // UA is preferred at client rank 2, agency rank 1 and by the traveller.
            Assert.Equal(new[] { "\uE915", "\uE914", "\uE920" }, Gateway.Indicators("UA"));
        }

        [Fact]
        public void UnknownProviderGivesTheDisabledDefaultWithoutTiming()
        {
            Assert.Equal(new[] { "Status Disabled Disabled", "Untimed" }, Gateway.AirPolicies("NOSUCH"));
        }
    }

    /// <summary>
    /// The gateway in an application domain of its own, based at the test's folder, with a copy
    /// of the program's PolicyProviders folder. MEF reads every type of the gateway's assembly, and
    /// its policy message derives from the program's agent alert message, whose image is a WPF
    /// BitmapSource; WPF does not run here, so in that domain an empty BitmapSource type stands in
    /// for the PresentationCore assembly the message names.
    /// </summary>
    public sealed class GatewayDomain : MarshalByRefObject
    {
        internal static GatewayDomain Create()
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var shipped = SmartpointProgram.OutputFolder("PolicyProviders");
            var target = Path.Combine(baseDirectory, "PolicyProviders");
            foreach (var file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }

            var domain = AppDomain.CreateDomain("PolicyGateway", null, new AppDomainSetup { ApplicationBase = baseDirectory });
            return (GatewayDomain)domain.CreateInstanceAndUnwrap(typeof(GatewayDomain).Assembly.FullName, typeof(GatewayDomain).FullName);
        }

        public GatewayDomain()
        {
            var name = new AssemblyName("PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            var presentationCore = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            presentationCore.DefineDynamicModule("PresentationCore").DefineType("System.Windows.Media.Imaging.BitmapSource", TypeAttributes.Public | TypeAttributes.Abstract).CreateType();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => args.Name.StartsWith("PresentationCore,", StringComparison.Ordinal) ? presentationCore : null;

            // The enterprise start-up gives the GallaDor provider its service endpoint.
            new Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Plugin();
        }

        public string[] Providers()
        {
            return new PolicyProvidersHelper().CurrentProviders.ToArray();
        }

        /// <summary>The air policies the gateway gives for a flight from DEN to ORD, one line a rule.</summary>
        public string[] AirPolicies(string providerCode)
        {
            PolicyResponseModel response = GetAirPolicies(providerCode);

            var lines = new List<string>();
            if (response.PreferencingStatus != ProviderStatus.Enabled || response.HighlightingStatus != ProviderStatus.Enabled)
            {
                lines.Add($"Status {response.PreferencingStatus} {response.HighlightingStatus}");
            }

            lines.AddRange(response.HighlightingRulesCollection.OfType<HighlightingRankingRuleModel>().Select(r => $"Ranking {r.VendorCode} {r.Level} {r.Rank} {r.Status}"));
            lines.AddRange(response.HighlightingRulesCollection.OfType<HighlightingWarningRuleModel>().Select(r => $"Warning {r.VendorCode} {r.Status} {r.Message}"));
            lines.AddRange(response.PreferencingRulesCollection.OfType<AirPreferencingRuleModel>().Select(r => $"Preferencing {r.LowCostFareSearch.PrivateFareAccountCode}"));
            if (response.Statistics.ResponseTime == TimeSpan.Zero)
            {
                lines.Add("Untimed");
            }

            return lines.ToArray();
        }

        /// <summary>The policy indicator (130) of the DEMO provider's client, agency and traveller rankings of a carrier: their glyphs.</summary>
        public string[] Indicators(string vendorCode)
        {
            var rankings = GetAirPolicies("DEMO").HighlightingRulesCollection.OfType<HighlightingRankingRuleModel>().Where(r => r.VendorCode == vendorCode).ToList();
            var indicator = new PolicyIndicatorViewModel();
            indicator.LoadPolicyIndicators(rankings.Single(r => r.Level == "Client"), rankings.Single(r => r.Level == "Agency"), rankings.Single(r => r.Level == "Traveller"));
            return new[] { indicator.ClientRankRepresentation, indicator.AgencyRankRepresentation, indicator.TravellerRankRepresentation };
        }

        private static PolicyResponseModel GetAirPolicies(string providerCode)
        {
            var request = new PolicyRequestModel();
            request.Itinerary.Add(new RoutingModel { OriginCode = "DEN", DestinationCode = "ORD", DepartureDate = DateTime.Today.AddDays(10) });
            return new Fenvato.PolicyGateway.PolicyGateway().GetAirPolicies(request, providerCode);
        }
    }
}
