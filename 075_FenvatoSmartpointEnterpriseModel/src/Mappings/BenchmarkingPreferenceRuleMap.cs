/*
 * Makes each BenchmarkingPreferenceRule depend on exactly one PreferenceRule, which may have at
 * most one such rule, and requires a Tenant.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class BenchmarkingPreferenceRuleMap : EntityTypeConfiguration<BenchmarkingPreferenceRule>
    {
        public BenchmarkingPreferenceRuleMap()
        {
            this.HasRequired(ec => ec.PreferenceRule).WithOptional(ecp => ecp.BenchmarkingPreferenceRule);
            // No foreign key property is named here, so Entity Framework's conventions choose the
            // Tenant key column; cascade is off.
            this.HasRequired(b => b.Tenant).WithMany(t => t.BenchmarkingPreferenceRule).WillCascadeOnDelete(false);
        }
    }
}
