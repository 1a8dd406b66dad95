/*
 * Lets a ConfigurationParameter own field links that point back at it as
 * LinkedConfigurationParameter; the link is optional, and deleting the parameter deletes those
 * links.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Mappings
{
    using System.Data.Entity.ModelConfiguration;

    /// <summary>
    /// Map class for ConfigurationParameter.
    /// </summary>
    public class ConfigurationParameterMap : EntityTypeConfiguration<ConfigurationParameter>
    {
        public ConfigurationParameterMap()
        {
            this.HasMany(ca => ca.FieldLinks)
            .WithOptional(sc => sc.LinkedConfigurationParameter)
            .WillCascadeOnDelete(true);
        }
    }
}
