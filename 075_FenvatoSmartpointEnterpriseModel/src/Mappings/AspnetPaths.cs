/*
 * Sets up a one-to-zero-or-one link: an aspnet_Paths row may have one
 * aspnet_PersonalizationAllUsers row, which cannot exist without its path.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AspnetPaths : EntityTypeConfiguration<aspnet_Paths>
    {
        public AspnetPaths()
        {
            this.HasOptional(e => e.aspnet_PersonalizationAllUsers)
                .WithRequired(e => e.aspnet_Paths);
        }
    }
}
