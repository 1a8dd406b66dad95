/*
 * Makes a BenchmarkingRule the optional parent of its modifiers and its document entry formats;
 * either may exist without a rule, and deleting a rule deletes both kinds by cascade.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for BenchmarkingRule.
    /// </summary>
    public class BenchmarkingRuleMap : EntityTypeConfiguration<BenchmarkingRule>
    {
        public BenchmarkingRuleMap()
        {
            this.HasMany(ec => ec.BenchmarkingRuleModifier)
                .WithOptional(ecp => ecp.BenchmarkingRule)
                .WillCascadeOnDelete(true);

            this.HasMany(ec => ec.DocumentEntryFormat)
                .WithOptional(ecp => ecp.BenchmarkingRule)
                .WillCascadeOnDelete(true);
        }
    }
}
