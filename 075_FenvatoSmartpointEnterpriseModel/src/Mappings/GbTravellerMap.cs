/*
 * Lets special services optionally point at a GbTraveller through Traveller_Id; with no cascade,
 * deleting a traveller never deletes its special services.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Groups and Bookings GbTraveller.
    /// </summary>
    public class GbTravellerMap : EntityTypeConfiguration<GbTraveller>
    {
        public GbTravellerMap()
        {
            this.HasMany(e => e.SpecialServices)
                .WithOptional(e => e.Traveller)
                .HasForeignKey(e => e.Traveller_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
