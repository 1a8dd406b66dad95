/*
 * Tells Entity Framework how an AccountActivity relates to its actions, through two separate
 * foreign keys, and to its configuration parameters; every link here deletes the dependent rows by
 * cascade when the activity is deleted.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for AccountActivity.
    /// </summary>
    public class AccountActivityMap : EntityTypeConfiguration<AccountActivity>
    {
        public AccountActivityMap()
        {
            this.HasMany(aa => aa.AccountActivityAction)
            .WithOptional(dlo => dlo.AccountActivity)
            .HasForeignKey(dlo => dlo.AccountActivityIdFky)
            .WillCascadeOnDelete(true);

            this.HasMany(aa => aa.AccountActivityAction)
            .WithOptional(dlo => dlo.TargetAccountActivity)
            .HasForeignKey(dlo => dlo.TargetAccountActivityIdFky)
            .WillCascadeOnDelete(true);

            // No HasForeignKey is given, so the key column follows Entity Framework's conventions;
            // WithRequired means every parameter must belong to an activity.
            this.HasMany(ca => ca.ConfigurationParameter)
            .WithRequired(sc => sc.AccountActivity)
            .WillCascadeOnDelete(true);
        }
    }
}
