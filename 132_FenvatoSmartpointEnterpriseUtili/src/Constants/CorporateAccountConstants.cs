/*
 * Holds the text used to mark the default corporate account.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class CorporateAccountConstants
    {
        public const string DefaultAccount = "DEFAULT ACCOUNT";
    }
}
