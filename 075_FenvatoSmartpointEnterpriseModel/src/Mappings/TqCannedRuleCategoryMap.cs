/*
 * Requires each TqCannedRuleCategory to belong to a Tenant, keyed by ReplicationServiceId and
 * listed in Tenant.TqCannedRuleCategories; deleting a tenant does not cascade to its categories.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for TqCannedRuleCategory.
    /// </summary>
    public class TqCannedRuleCategoryMap : EntityTypeConfiguration<TqCannedRuleCategory>
    {
        public TqCannedRuleCategoryMap()
        {
            this.HasRequired(e => e.Tenant)
                .WithMany(g => g.TqCannedRuleCategories)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
