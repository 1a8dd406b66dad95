/*
 * Requires each TqEmail to belong to a Tenant keyed by ReplicationServiceId; deleting the tenant
 * does not cascade to its emails.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for TqEmail.
    /// </summary>
    public class TqEmailMap : EntityTypeConfiguration<TqEmail>
    {
        public TqEmailMap()
        {
            this.HasRequired(e => e.Tenant)
                .WithMany(g => g.TqEmails)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
