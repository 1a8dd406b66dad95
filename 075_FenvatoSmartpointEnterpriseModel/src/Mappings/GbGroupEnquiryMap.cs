/*
 * Sets two non-cascading links for GbGroupEnquiry: it owns sub-group enquiries through the
 * required GroupEnquiry_Id, and it must belong to a Tenant whose key is held in
 * ReplicationServiceId.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GbGroupEnquiry.
    /// </summary>
    public class GbGroupEnquiryMap : EntityTypeConfiguration<GbGroupEnquiry>
    {
        public GbGroupEnquiryMap()
        {
            this.HasMany(e => e.SubGroupEnquiries)
                .WithRequired(e => e.GroupEnquiry)
                .HasForeignKey(e => e.GroupEnquiry_Id)
                .WillCascadeOnDelete(false);

            // Configured from the dependent side, with Tenant.GbGroupEnquiry as the inverse
            // collection.
            this.HasRequired(e => e.Tenant)
                .WithMany(g => g.GbGroupEnquiry)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
