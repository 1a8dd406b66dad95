/*
 * Requires every TqOption to belong to a TqOptionGroup through OptionGroupId; with no cascade, a
 * group that still has options cannot be deleted.
 */
using System.Data.Entity.ModelConfiguration;
using Fenvato.Smartpoint.Enterprise.Utilities;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class TqOptionGroupMap : EntityTypeConfiguration<TqOptionGroup>
    {
        public TqOptionGroupMap()
        {
            this.HasMany(e => e.TqOptions)
                .WithRequired(e => e.TqOptionGroup)
                .HasForeignKey(e => e.OptionGroupId)
                .WillCascadeOnDelete(false);
        }
    }
}
