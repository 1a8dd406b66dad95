/*
 * Gives each aspnet_Users row an optional membership row and an optional profile row, each of
 * which requires its user; in Entity Framework such dependents share their user's primary key.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AspnetUsers : EntityTypeConfiguration<aspnet_Users>
    {
        public AspnetUsers()
        {
            this.HasOptional(e => e.aspnet_Membership)
                .WithRequired(e => e.aspnet_Users);

            this.HasOptional(e => e.aspnet_Profile)
                .WithRequired(e => e.aspnet_Users);
        }
    }
}
