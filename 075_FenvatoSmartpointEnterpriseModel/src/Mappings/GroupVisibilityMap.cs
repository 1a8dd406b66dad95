/*
 * Requires each GroupVisibility row to belong to a Tenant keyed by ReplicationServiceId, with
 * Tenant.GroupVisibility as the inverse collection and no cascading delete.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GroupVisibility.
    /// </summary>
    public class GroupVisibilityMap : EntityTypeConfiguration<GroupVisibility>
    {
        public GroupVisibilityMap()
        {
            this.HasRequired(t => t.Tenant)
                .WithMany(p => p.GroupVisibility)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
