/*
 * Requires each TqConfiguration to name both a Tenant, through ReplicationServiceId, and a
 * TqStorageOption, through StorageOptionId. Neither link cascades, so a tenant or storage option
 * still used by a configuration cannot be deleted.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for TqConfiguration.
    /// </summary>
    public class TqConfigurationMap : EntityTypeConfiguration<TqConfiguration>
    {
        public TqConfigurationMap()
        {
            this.HasRequired(e => e.Tenant)
                .WithMany(g => g.TqConfiguration)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);

            this.HasRequired(e => e.TqStorageOption)
                .WithMany(g => g.TqConfigurations)
                .HasForeignKey(t => t.StorageOptionId)
                .WillCascadeOnDelete(false);
        }
    }
}
