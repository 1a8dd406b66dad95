/*
 * Requires each TqTemplate to belong to a Tenant keyed by ReplicationServiceId and listed in
 * Tenant.TqTemplates; tenant deletes do not cascade to templates.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for TqTemplate.
    /// </summary>
    public class TqTemplateMap : EntityTypeConfiguration<TqTemplate>
    {
        public TqTemplateMap()
        {
            this.HasRequired(e => e.Tenant)
                .WithMany(g => g.TqTemplates)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
