/*
 * Requires every GbConfiguration row to belong to a Tenant through ReplicationServiceId, with no
 * cascade delete from the Tenant.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class GbConfigurationMap : EntityTypeConfiguration<GbConfiguration>
    {
        public GbConfigurationMap()
        {
            HasRequired(e => e.Tenant)
                .WithMany(g => g.GbConfiguration)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
