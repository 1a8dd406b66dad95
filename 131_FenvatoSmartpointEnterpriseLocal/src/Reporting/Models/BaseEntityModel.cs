/*
 * Supplies a long Id to the reporting models that derive from it.
 */
namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class BaseEntityModel
    {
        public long Id { get; set; }
    }
}
