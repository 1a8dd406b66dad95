/*
 * Maps the many-to-many link between roles and users through the aspnet_UsersInRoles join table.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AspnetRoles : EntityTypeConfiguration<aspnet_Roles>
    {
        public AspnetRoles()
        {
            this.HasMany(e => e.aspnet_Users)
                .WithMany(e => e.aspnet_Roles)
                .Map(m => m.ToTable("aspnet_UsersInRoles").MapLeftKey("RoleId").MapRightKey("UserId"));
        }
    }
}
