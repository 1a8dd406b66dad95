/*
 * Links GbCountry to the rows that refer to it: cities, group enquiries, the FenvaTos collection
 * and five traveller collections, each through its own optional key. All eight relationships turn
 * cascade delete off, so removing a country deletes none of those rows.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class GbCountryMap : EntityTypeConfiguration<GbCountry>
    {
        public GbCountryMap()
        {
            // Country_Id on the city rows is optional, so a city can exist without a country;
            // GbCityMap then attaches enquiries and travellers to the city itself.
            this.HasMany(e => e.GbCities)
                .WithOptional(e => e.Country)
                .HasForeignKey(e => e.Country_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.GroupEnquiries)
                .WithOptional(e => e.Country)
                .HasForeignKey(e => e.Country_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.FenvaTos)
                .WithOptional(e => e.Country)
                .HasForeignKey(e => e.Country_Id)
                .WillCascadeOnDelete(false);

            // Each of the five traveller links names its own navigation and key column; without
            // that, Entity Framework could not tell which country reference a given collection
            // belongs to.
            this.HasMany(e => e.AddressCountryTravellers)
                .WithOptional(e => e.AddressCountry)
                .HasForeignKey(e => e.AddressCountry_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.DocIssueCountryTravellers)
                .WithOptional(e => e.DocIssueCountry)
                .HasForeignKey(e => e.DocIssueCountry_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.DocNationalityCountryTravellers)
                .WithOptional(e => e.DocNationalityCountry)
                .HasForeignKey(e => e.DocNationalityCountry_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.BirthPlaceCountryTravellers)
                .WithOptional(e => e.BirthPlaceCountry)
                .HasForeignKey(e => e.BirthPlaceCountry_Id)
                .WillCascadeOnDelete(false);

            this.HasMany(e => e.VisaValidCountryTravellers)
                .WithOptional(e => e.VisaValidCountry)
                .HasForeignKey(e => e.VisaValidCountry_Id)
                .WillCascadeOnDelete(false);
        }
    }
}
