using System.Linq;
using Autofac;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Data;
using Fenvato.GallaDor.Framework.Interfaces;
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
                    PnrAssistContainer.Initialize();
                }

                return PnrAssistContainer.Instance;
            }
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
        public void A_rule_expression_is_evaluated_by_the_resolved_service()
        {
            var evaluator = Container.Resolve<IExpressionEvaluatorService>();

            Assert.Equal("311.50", evaluator.EvaluateArithmeticalExpression("(120.50+35.25)*2"));
            Assert.True(evaluator.EvaluateBooleanExpression("(2*150 > 299) AND ('ADT' = 'ADT')"));
            Assert.False(evaluator.EvaluateBooleanExpression("(10-4 < 5) OR (7 = 8)"));
        }
    }
}
