/*
 * Tunes column types for aspnet_WebEvent_Events: EventId becomes fixed-length non-Unicode text,
 * and both counters become decimals with no fraction.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    public class AspnetWebEventEvents : EntityTypeConfiguration<aspnet_WebEvent_Events>
    {
        public AspnetWebEventEvents()
        {
            this.Property(e => e.EventId)
                .IsFixedLength()
                .IsUnicode(false);

            // Precision 19 with scale 0 stores whole numbers of up to 19 digits, enough for any
            // signed 64-bit value.
            this.Property(e => e.EventSequence)
                .HasPrecision(19, 0);

            this.Property(e => e.EventOccurrence)
                .HasPrecision(19, 0);
        }
    }
}
