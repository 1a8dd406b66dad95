/*
 * Makes a PreferenceRule the required principal of at most one SmartpanelPreferenceRule and at
 * most one BenchmarkingPreferenceRule, both deleted with it, and requires it to belong to a
 * CorporateAccount and a Tenant without cascading.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Mapping for PreferenceRule.
    /// </summary>
    public class PreferenceRuleMap : EntityTypeConfiguration<PreferenceRule>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreferenceRuleMap"/> class.
        /// </summary>
        public PreferenceRuleMap()
        {
            // One-to-zero-or-one: Entity Framework shares the primary key, so the Smartpanel row's
            // key is also its foreign key to the rule.
            this.HasOptional(ec => ec.SmartpanelPreferenceRule)
                .WithRequired(ecp => ecp.PreferenceRule)
                .WillCascadeOnDelete(true);

            this.HasOptional(ec => ec.BenchmarkingPreferenceRule)
                .WithRequired(ecp => ecp.PreferenceRule)
                .WillCascadeOnDelete(true);

            this.HasRequired(c => c.CorporateAccount)
                .WithMany(c => c.PreferenceRule)
                .WillCascadeOnDelete(false);

            this.HasRequired(c => c.Tenant)
                .WithMany(c => c.PreferenceRule)
                .WillCascadeOnDelete(false);
        }
    }
}
