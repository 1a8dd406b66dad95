/*
 * Ties a GbFenvaTo to group enquiries through the optional GroupFenvaToTo_Id and to sub-group
 * enquiries through two required keys, FenvaToFrom_Id and FenvaToTo_Id. No link cascades, so
 * dependents are never deleted with it, and a GbFenvaTo still referenced by a required key cannot
 * be deleted.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GbFenvaTo.
    /// </summary>
    public class GbFenvaToMap : EntityTypeConfiguration<GbFenvaTo>
    {
        public GbFenvaToMap()
        {
            this.HasMany(e => e.GroupEnquiries)
                .WithOptional(e => e.GroupFenvaToTo)
                .HasForeignKey(e => e.GroupFenvaToTo_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.PortFromSubGroupEnquiries)
                .WithRequired(e => e.FenvaToFrom)
                .HasForeignKey(e => e.FenvaToFrom_Id)
                .WillCascadeOnDelete(false);

            // Same rule as the origin link, keyed by FenvaToTo_Id.
            this.HasMany(e => e.PortToSubGroupEnquiries)
                .WithRequired(e => e.FenvaToTo)
                .HasForeignKey(e => e.FenvaToTo_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
