/*
 * Same shape as IBaseFlow, but the nullable key makes the account link optional.
 */
namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    public interface IBaseNullableFlow
    {
        long? CorporateAccountIdFky { get; set; }
        CorporateAccount CorporateAccount { get; set; }
    }
}
