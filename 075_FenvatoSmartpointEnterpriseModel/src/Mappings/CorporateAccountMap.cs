/*
 * Makes CorporateAccount the parent of six collections, all deleted by cascade when the account is
 * deleted. Information, list items, fare document options and account activities may exist without
 * an account; profile move elements and session variables must have one. No key property is named,
 * so the columns follow Entity Framework's conventions.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for Corporate Account information.
    /// </summary>
    public class CorporateAccountMap : EntityTypeConfiguration<CorporateAccount>
    {
        public CorporateAccountMap()
        {
            this.HasMany(ca => ca.CorporateAccountInformation)
            .WithOptional(dlo => dlo.CorporateAccount)
            .WillCascadeOnDelete(true);

            this.HasMany(ca => ca.CorporateAccountListItem)
            .WithOptional(dlo => dlo.CorporateAccount)
            .WillCascadeOnDelete(true);

            this.HasMany(ca => ca.DocumentOptionForFare)
            .WithOptional(dlo => dlo.CorporateAccount)
            .WillCascadeOnDelete(true);

            this.HasMany(ca => ca.AccountActivity)
            .WithOptional(dlo => dlo.CorporateAccount)
            .WillCascadeOnDelete(true);

            this.HasMany(ca => ca.ProfileMoveElement)
            .WithRequired(sc => sc.CorporateAccount)
            .WillCascadeOnDelete(true);

            this.HasMany(ca => ca.CorporateAccountSessionVariable)
            .WithRequired(sc => sc.CorporateAccount)
            .WillCascadeOnDelete(true);
        }
    }
}
