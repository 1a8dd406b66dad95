/*
 * Builds account codes that add a free-form Type string to the provider, supplier and value held
 * by the Code base class.
 */
namespace Fenvato.TravelData.Domain.Common
{
    public class AccountCode : Code
    {
        #region construction

        /// <summary>
        /// Private, so instances come only from CreateAccountCode.
        /// </summary>
        private AccountCode(string providerCode, string supplierCode, string value)
            : base(providerCode, supplierCode, value)
        {
        }

        #endregion

        #region public properties

        public string Type { get; set; }

        #endregion

        #region static methods

        /// <summary>
        /// No argument is checked here. Type is assigned after construction and stays writable
        /// through its public setter.
        /// </summary>
        public static AccountCode CreateAccountCode(string providerCode, string supplierCode, string value, string type)
        {
            AccountCode accountCode = new AccountCode(providerCode, supplierCode, value);
            accountCode.Type = type;

            return accountCode;
        }

        #endregion
    }
}
