/*
 * Requires every traveller and hotel room configuration to name its GbSubGroupEnquiry through
 * SubGroupEnquiry_Id. Nothing cascades, so a sub-group enquiry can only be deleted after its
 * travellers and room configurations are removed or moved.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GbSubGroupEnquiry.
    /// </summary>
    public class GbSubGroupEnquiryMap : EntityTypeConfiguration<GbSubGroupEnquiry>
    {
        public GbSubGroupEnquiryMap()
        {
            this.HasMany(e => e.Travellers)
                .WithRequired(e => e.SubGroupEnquiry)
                .HasForeignKey(e => e.SubGroupEnquiry_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.HotelRoomConfigurations)
                .WithRequired(e => e.SubGroupEnquiry)
                .HasForeignKey(e => e.SubGroupEnquiry_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
