/*
 * Links DocumentEntryFormat rows to an optional DocumentOptionForFare through
 * DocumentOptionForFareIdFky; deleting the option deletes its formats, and BenchmarkingRule also
 * optionally owns these same formats.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for DocumentOptionForFare.
    /// </summary>
    public class DocumentOptionForFareMap : EntityTypeConfiguration<DocumentOptionForFare>
    {
        public DocumentOptionForFareMap()
        {
            this.HasMany(doff => doff.DocumentEntryFormat)
           .WithOptional(dlo => dlo.DocumentOptionForFare)
           .HasForeignKey(dlo => dlo.DocumentOptionForFareIdFky)
           .WillCascadeOnDelete(true);
        }
    }
}
