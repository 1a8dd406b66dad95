using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Business.Services;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Data;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Core.Services;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    /// <summary>
    /// The GallaDor container (PnrAssistContainer) built as the plug-ins build it, and services
    /// resolved from it with their dependencies: the business services over the repositories of
    /// the data layer (DALFactory's enterprise context, filled here by the test), and the
    /// framework's rule evaluation.
    /// </summary>
    public class PnrAssistContainerTests
    {
        private static IContainer Container
        {
            get
            {
                if (!PnrAssistContainer.IsInitialized)
                {
                    // The program loads every assembly of its plug-ins folder before the
                    // container is built; the smart panel core is one of them.
                    Assembly.Load("0098.00.Smartpanel.Core");
                    PnrAssistContainer.Initialize();
                }

                return PnrAssistContainer.Instance;
            }
        }

        private static System.Type Registered(System.Type service)
        {
            return Container.ComponentRegistry.RegistrationsFor(new TypedService(service)).Single().Activator.LimitType;
        }

        [Fact]
        public void Trip_quote_templates_of_the_current_tenant_are_served()
        {
            // No license key: the data layer starts on an empty cached context.
            DALFactory.Initialize(string.Empty);
            var tenant = new Tenant { Id = 7, Name = "ACME TRAVEL", DefaultTqTemplateId = 2 };
            tenant.TqTemplates.Add(new TqTemplate { Id = 1, Name = "AGENCY", IsDefault = false });
            tenant.TqTemplates.Add(new TqTemplate { Id = 2, Name = "STANDARD", IsDefault = true });
            tenant.TqTemplates.Add(new TqTemplate { Id = 3, Name = "OLD", IsDefault = true, Deleted = true });
            DALFactory.Instance.Authorization.Add(new global::Fenvato.Smartpoint.Enterprise.Model.Authorization { Customer = new Customer { Tenant = tenant } });

            var templates = Container.Resolve<ITqTemplateService>();

            Assert.Equal(new[] { "STANDARD" }, templates.GetDefaultTqTemplatesForCurrentTenant().Select(t => t.Name));
            Assert.Equal(new[] { "AGENCY" }, templates.GetTqTemplatesForCurrentTenant().Select(t => t.Name));
            Assert.Equal("STANDARD", templates.GetTqTemplateSelectedForCurrentTenant().Name);
        }

        [Fact]
        public void Without_a_tenant_no_templates_are_served()
        {
            DALFactory.Initialize(string.Empty);

            Assert.Null(Container.Resolve<ITqTemplateService>().GetDefaultTqTemplatesForCurrentTenant());
        }

        [Fact]
        public void Without_a_tenant_client_file_lines_give_no_flow()
        {
            DALFactory.Initialize(string.Empty);
            var flows = new FlowService(null, Container.Resolve<ITenantRepository>(), null, new ApolloTerminal(), null, null);

            Assert.Null(flows.GetFlowFromClientFileLines(new System.Collections.Generic.List<global::Fenvato.TravelData.ClientFileLine>()));
        }

        /// <summary>The travel data of an Apollo terminal, whose own service needs WPF.</summary>
        private sealed class ApolloTerminal : ITraveldataService
        {
            public global::Fenvato.TravelData.Factory.ElsavanDesktopFactory CurrentFactory => null;

            public global::Fenvato.TravelData.Gds CurrentGds => global::Fenvato.TravelData.Gds.Apollo;

            public System.Collections.ObjectModel.ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry) => null;

            public event System.EventHandler<global::Fenvato.TravelData.Factory.SendingXmlRequestEventArgs> SendingXmlRequest { add { } remove { } }

            public event System.EventHandler<global::Fenvato.TravelData.Factory.ReceivedXmlResponseEventArgs> ReceivedXmlResponse { add { } remove { } }
        }

        [Fact]
        public void A_single_hotel_without_a_confirmation_number_fails_its_check()
        {
            var booking = new global::Fenvato.TravelData.BookingFile();
            booking.Segments.Add(new global::Fenvato.TravelData.HotelSegment());
            // The quality check's validator is internal, and the booking file service that the
            // validation service reads needs WPF, so the validator is called directly.
            var validator = typeof(IPnrValidationService).Assembly.GetType("Fenvato.GallaDor.Framework.PnrServices.Validators.HotelSegmentPnrValidator");

            Assert.False((bool)validator.GetMethod("Validate").Invoke(System.Activator.CreateInstance(validator, true), new object[] { booking }));
        }

        [Fact]
        public void The_smart_panel_core_services_are_registered_from_its_assembly()
        {
            Assert.Equal(typeof(TemplateManager), Registered(typeof(ITemplateManager)));
            Assert.Equal(typeof(CrypticFactory), Registered(typeof(ICrypticfactory)));
        }

        [Fact]
        public void A_smart_panel_templates_columns_are_the_air_searchs_unless_named()
        {
            // What the template model (and with it the template manager) takes; the model itself
            // and the manager take services that need WPF, so they are not resolved here.
            var templateColumns = Container.Resolve<IColumnsVisibilityModel>();
            var pricingColumns = Container.Resolve<IColumnsVisibilityModel>(new NamedParameter("visibilityModality", ColumnsVisibilityModality.AirPricingVisibilityMode));

            Assert.True(templateColumns.ExpandToAllAirportFromOriginVisibility);
            Assert.False(pricingColumns.ExpandToAllAirportFromOriginVisibility);
        }

        [Fact]
        public void Automatic_zfs_is_the_current_tenants_switch()
        {
            DALFactory.Initialize(string.Empty);
            Assert.NotNull(Container);
            var tenant = new Tenant { Id = 9, Name = "ACME TRAVEL", IsAutomaticZfsEnabled = true };
            DALFactory.Instance.Authorization.Add(new global::Fenvato.Smartpoint.Enterprise.Model.Authorization { Customer = new Customer { Tenant = tenant } });

            Assert.True(TenantHelper.Instance.IsAutomaticZfsEnabled());
            tenant.IsAutomaticZfsEnabled = false;
            Assert.False(TenantHelper.Instance.IsAutomaticZfsEnabled());
        }

        [Fact]
        public void Every_current_date_plus_days_token_gets_its_own_date()
        {
            // Built directly: the core service it takes is WPF-bound and so not in the container
            // under Mono, and the date tokens use none of its dependencies.
            ISessionVariablesService sessionVariables = new SessionVariablesService(null, null, null, null, null, null);
            string Day(int days) => System.DateTime.Now.AddDays(days).ToString("ddMMM", new System.Globalization.CultureInfo("en-US")).ToUpperInvariant();

            Assert.Equal("OUT " + Day(3) + " BACK " + Day(10), sessionVariables.ResolveSystemVariables("OUT (%CURDATE(ddMMM)%+3) BACK 10+ %CURDATE(ddMMM)%"));
        }

        [Fact]
        public void A_rule_expression_is_evaluated_by_the_resolved_service()
        {
            var evaluator = Container.Resolve<IExpressionEvaluatorService>();

            Assert.Equal("311.50", evaluator.EvaluateArithmeticalExpression("(120.50+35.25)*2"));
            Assert.True(evaluator.EvaluateBooleanExpression("(2*150 > 299) AND ('ADT' = 'ADT')"));
            Assert.False(evaluator.EvaluateBooleanExpression("(10-4 < 5) OR (7 = 8)"));
        }

        [Fact]
        public void A_rule_with_a_group_inside_a_group_and_a_lower_case_operator_is_evaluated()
        {
            var evaluator = Container.Resolve<IExpressionEvaluatorService>();

            Assert.True(evaluator.EvaluateBooleanExpression("((1 = 1) and ('ADT' = 'ADT'))"));
        }
    }
}
