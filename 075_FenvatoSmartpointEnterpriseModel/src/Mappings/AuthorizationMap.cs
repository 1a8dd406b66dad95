/*
 * Links ActivityLog rows to an optional Authorization through AuthorizationId; a log entry may
 * have none, and deleting an Authorization deletes its log entries by cascade.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Authorization.
    /// </summary>
    public class AuthorizationMap : EntityTypeConfiguration<Authorization>
    {
        public AuthorizationMap()
        {
            this.HasMany(a => a.ActivityLog)
            .WithOptional(a => a.Authorization)
            .HasForeignKey(a => a.AuthorizationId)
            .WillCascadeOnDelete(true);
        }
    }
}
