/*
 * Gives a PassengerTypeCodes row two separate required association collections, one keyed by
 * Ptc_Id and one by TourPtc_Id, so each dependent must name the code in its key. Neither link
 * cascades, so a code still referenced cannot be deleted.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for PassengerTypeCodes.
    /// </summary>
    public class PassengerTypeCodesMap : EntityTypeConfiguration<PassengerTypeCodes>
    {
        public PassengerTypeCodesMap()
        {
            this.HasMany(e => e.PtcAssociations)
                .WithRequired(e => e.PassengerTypeCode)
                .HasForeignKey(e => e.Ptc_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.TourPtcAssociations)
               .WithRequired(e => e.TourPassengerTypeCode)
               .HasForeignKey(e => e.TourPtc_Id)
               .WillCascadeOnDelete(false);
        }
    }
}
