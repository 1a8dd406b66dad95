/*
 * Requires every BenchmarkingRuleModifierDetail to belong to a BenchmarkingRuleModifier and
 * deletes the details with their modifier; the key column is left to Entity Framework's
 * conventions.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for BenchmarkingRuleModifier.
    /// </summary>
    public class BenchmarkingRuleModifierMap : EntityTypeConfiguration<BenchmarkingRuleModifier>
    {
        public BenchmarkingRuleModifierMap()
        {
            this.HasMany(ec => ec.BenchmarkingRuleModifierDetail)
                .WithRequired(ecp => ecp.BenchmarkingRuleModifier)
                .WillCascadeOnDelete(true);
        }
    }
}
