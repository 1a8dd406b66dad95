/*
 * Requires every GbEMail row to belong to a Tenant through ReplicationServiceId; deleting the
 * Tenant does not cascade to its emails.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class GbEMailMap : EntityTypeConfiguration<GbEMail>
    {
        public GbEMailMap()
        {
            HasRequired(e => e.Tenant)
                .WithMany(g => g.GbEMail)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
