/*
 * Connects GbCity to the rows that point at it: group enquiries and three traveller collections,
 * each linked through its own optional key column. Cascade is off throughout, so no delete flows
 * from a city to these rows.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class GbCityMap : EntityTypeConfiguration<GbCity>
    {
        public GbCityMap()
                {
            this.HasMany(e => e.GroupEnquiries)
                .WithOptional(e => e.City)
                .HasForeignKey(e => e.City_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.CityTravellers)
                .WithOptional(e => e.City)
                .HasForeignKey(e => e.City_Id)
                .WillCascadeOnDelete(false);

                // Naming the navigation and key for each link keeps the city relationships
                // separate, instead of leaving Entity Framework to match them by convention.
                this.HasMany(e => e.BirthPlaceCityTravellers)
                .WithOptional(e => e.BirthPlaceCity)
                .HasForeignKey(e => e.BirthPlaceCity_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.VisaIssueCityTravellers)
                .WithOptional(e => e.VisaIssueCity)
                .HasForeignKey(e => e.VisaIssueCity_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
