/*
 * Configures Entity Framework so that each AccountActivityGroup must belong to a Tenant, keyed by
 * its ReplicationServiceId column.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AccountActivityGroupMap : EntityTypeConfiguration<AccountActivityGroup>
    {
        public AccountActivityGroupMap()
        {
            // Cascade is off, so deleting a Tenant does not delete its groups in the same step.
            HasRequired(t => t.Tenant)
                .WithMany(p => p.AccountActivityGroup)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
