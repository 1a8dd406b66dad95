/*
 * Requires each GroupClientFileLine to belong to a Tenant, storing the tenant key in
 * ReplicationServiceId; deleting a tenant does not cascade to these lines.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GroupClientFileLine.
    /// </summary>
    public class GroupClientFileLineMap : EntityTypeConfiguration<GroupClientFileLine>
    {
        public GroupClientFileLineMap()
        {
            this.HasRequired(t => t.Tenant)
                .WithMany(p => p.GroupClientFileLine)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
