namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Mapping for SmartpanelPreferenceRule.
    /// </summary>
    public class SmartpanelPreferenceRuleMap : EntityTypeConfiguration<SmartpanelPreferenceRule>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartpanelPreferenceRuleMap"/> class.
        /// </summary>
        public SmartpanelPreferenceRuleMap()
        {
            // Restates the shared-key link from the dependent side; cascade is set in
            // PreferenceRuleMap and must stay consistent.
            this.HasRequired(ec => ec.PreferenceRule)
                .WithOptional(ecp => ecp.SmartpanelPreferenceRule);
        }
    }
}
