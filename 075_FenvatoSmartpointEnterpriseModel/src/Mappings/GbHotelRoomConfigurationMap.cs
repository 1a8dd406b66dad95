/*
 * Lets travellers and hotel room numbers optionally point at a GbHotelRoomConfiguration through
 * HotelRoomConfiguration_Id. Neither link cascades, so deleting a configuration never deletes
 * those rows; their key must be nulled first or the delete fails.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GbHotelRoomConfiguration.
    /// </summary>
    public class GbHotelRoomConfigurationMap : EntityTypeConfiguration<GbHotelRoomConfiguration>
    {
        public GbHotelRoomConfigurationMap()
        {
            this.HasMany(e => e.Travellers)
                .WithOptional(e => e.HotelRoomConfiguration)
                .HasForeignKey(e => e.HotelRoomConfiguration_Id)
                .WillCascadeOnDelete(false);
            this.HasMany(e => e.HotelRoomNumbers)
                .WithOptional(e => e.HotelRoomConfiguration)
                .HasForeignKey(e => e.HotelRoomConfiguration_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
