/*
 * Requires every ControlSourceItem to belong to a Tenant through ReplicationServiceId; deleting
 * the Tenant does not cascade to these items.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class ControlSourceItemMap : EntityTypeConfiguration<ControlSourceItem>
    {
        public ControlSourceItemMap()
        {
            HasRequired(t => t.Tenant)
                .WithMany(p => p.ControlSourceItem)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
