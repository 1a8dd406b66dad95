/*
 * Makes each SessionVariableDetail optionally belong to a CorporateAccountSessionVariable;
 * deleting the variable deletes its details, so a corporate account delete cascades through the
 * variables down to the details.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for CorporateAccountSessionVariable.
    /// </summary>
    public class CorporateAccountSessionVariableMap : EntityTypeConfiguration<CorporateAccountSessionVariable>
    {
        public CorporateAccountSessionVariableMap()
        {
            this.HasMany(casv => casv.SessionVariableDetail)
           .WithOptional(sc => sc.CorporateAccountSessionVariable)
           .WillCascadeOnDelete(true);
        }
    }
}
