/*
 * Entity Framework fluent configuration for Zones. It declares that rules, included/excluded
 * vendors and preference vendors each refer to a zone through two required links, origin and
 * destination.
 */
using System.Data.Entity.ModelConfiguration;

// ReSharper disable once CheckNamespace
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    // ReSharper disable once UnusedMember.Global
    public class ZonesMap : EntityTypeConfiguration<Zones>
    {
        public ZonesMap()
        {
            // Cascade delete is turned off on every link, so deleting a zone that a rule or vendor
            // entry still references is rejected instead of removing those rows.
            HasMany(c => c.Rules).WithRequired(c => c.DestinationCriteria).WillCascadeOnDelete(false);
            HasMany(c => c.Rules).WithRequired(c => c.OriginCriteria).WillCascadeOnDelete(false);
            HasMany(c => c.IncludedExcludedVendors).WithRequired(c => c.DestinationZone).WillCascadeOnDelete(false);
            HasMany(c => c.IncludedExcludedVendors).WithRequired(c => c.OriginZone).WillCascadeOnDelete(false);
            HasMany(c => c.PreferenceVendors).WithRequired(c => c.DestinationZone).WillCascadeOnDelete(false);
            HasMany(c => c.PreferenceVendors).WithRequired(c => c.OriginZone).WillCascadeOnDelete(false);
        }
    }
}
