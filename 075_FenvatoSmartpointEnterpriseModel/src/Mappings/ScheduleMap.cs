/*
 * Lets a Schedule optionally belong to a Tenant through ReplicationServiceId, which must therefore
 * accept null; deleting a tenant does not cascade to schedules.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Schedule.
    /// </summary>
    public class ScheduleMap : EntityTypeConfiguration<Schedule>
    {
        public ScheduleMap()
        {
            this.HasOptional(e => e.Tenant)
                .WithMany(g => g.Schedule)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
