/*
 * Requires each ExternalConnectionParameter to belong to an ExternalConnection and deletes the
 * parameters when their connection is deleted; the key column follows Entity Framework's
 * conventions.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for ExternalConnection.
    /// </summary>
    public class ExternalConnectionMap : EntityTypeConfiguration<ExternalConnection>
    {
        public ExternalConnectionMap()
        {
            this.HasMany(ec => ec.ExternalConnectionParameter)
                .WithRequired(ecp => ecp.ExternalConnection)
                .WillCascadeOnDelete(true);
        }
    }
}
