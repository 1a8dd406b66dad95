/*
 * Links aspnet_Applications to its membership, path, role and user rows as one-to-many
 * relationships in which every child row must name an application.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AspnetApplicationsMap : EntityTypeConfiguration<aspnet_Applications>
    {
        public AspnetApplicationsMap()
        {
            // Cascade delete is off on all four links, so an application row can only be removed
            // once its dependent rows are gone.
            this.HasMany(e => e.aspnet_Membership)
                .WithRequired(e => e.aspnet_Applications)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.aspnet_Paths)
                .WithRequired(e => e.aspnet_Applications)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.aspnet_Roles)
                .WithRequired(e => e.aspnet_Applications)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.aspnet_Users)
                .WithRequired(e => e.aspnet_Applications)
                .WillCascadeOnDelete(false);
        }
    }
}
