/*
 * Requires each TqTemplateApplication to belong to a Tenant keyed by ReplicationServiceId and
 * listed in Tenant.TqTemplateApplications; deleting a tenant does not cascade to these
 * applications.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for TqTemplateApplication.
    /// </summary>
    public class TqTemplateApplicationMap : EntityTypeConfiguration<TqTemplateApplication>
    {
        public TqTemplateApplicationMap()
        {
            this.HasRequired(e => e.Tenant)
                .WithMany(g => g.TqTemplateApplications)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
