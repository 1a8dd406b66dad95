/*
 * Ties each ActivityTrigger and each AccountActivity to a required Activity through its
 * ActivityIdFky column, so deleting an Activity deletes its triggers and account activities by
 * cascade; WithRequired makes that column non-nullable, so neither can exist without an activity.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Activity.
    /// </summary>
    public class ActivityMap : EntityTypeConfiguration<Activity>
    {
        public ActivityMap()
        {
            this.HasMany(aa => aa.ActivityTrigger)
            .WithRequired(aa => aa.Activity)
            .HasForeignKey(aa => aa.ActivityIdFky)
            .WillCascadeOnDelete(true);

            this.HasMany(aa => aa.AccountActivity)
            .WithRequired(aa => aa.Activity)
            .HasForeignKey(aa => aa.ActivityIdFky)
            .WillCascadeOnDelete(true);
        }
    }
}
