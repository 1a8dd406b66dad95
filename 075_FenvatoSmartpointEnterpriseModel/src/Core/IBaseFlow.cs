/*
 * Contract for entities that must link to a corporate account.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    public interface IBaseFlow
    {
        long CorporateAccountIdFky { get; set; }
        CorporateAccount CorporateAccount { get; set; }
    }
}
