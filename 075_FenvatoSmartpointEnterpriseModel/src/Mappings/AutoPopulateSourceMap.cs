/*
 * Links AutoPopulateSource to Control and Tenant. The Control link is optional through
 * ControlIdFky and fills Control.AutoPopulateSources; ControlMap declares a separate link the
 * other way through AutoPopulateSourceIdFky, so the two keys are set independently.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AutoPopulateSourceMap : EntityTypeConfiguration<AutoPopulateSource>
    {
        public AutoPopulateSourceMap()
        {
            HasOptional(t => t.Control)
                .WithMany(t => t.AutoPopulateSources)
                .HasForeignKey(d => d.ControlIdFky);

            HasRequired(t => t.Tenant)
                .WithMany(p => p.AutoPopulateSource)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
