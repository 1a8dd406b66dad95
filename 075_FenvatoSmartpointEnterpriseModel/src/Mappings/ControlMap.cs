/*
 * Gives Control an optional AutoPopulateSource through AutoPopulateSourceIdFky, listed in
 * AutoPopulateSource.Controls, and a required Tenant through ReplicationServiceId. This link is
 * separate from the ControlIdFky link that AutoPopulateSourceMap sets up.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class ControlMap : EntityTypeConfiguration<Control>
    {
        public ControlMap()
        {
            HasOptional(t => t.AutoPopulateSource)
                .WithMany(t => t.Controls)
                .HasForeignKey(d => d.AutoPopulateSourceIdFky);

            HasRequired(t => t.Tenant)
                .WithMany(p => p.Control)
                .HasForeignKey(t => t.ReplicationServiceId)
                .WillCascadeOnDelete(false);
        }
    }
}
