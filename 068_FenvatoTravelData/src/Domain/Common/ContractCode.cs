/*
 * Creates contract codes through a factory that requires a value.
 */
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    public class ContractCode : Code
    {
        #region construction

        private ContractCode(string providerCode, string supplierCode, string value)
            : base(providerCode, supplierCode, value)
        {
        }

        #endregion

        #region public methods

        public static ContractCode CreateContractCode(string providerCode, string supplierCode, string value)
        {
            // Only value is checked. The provider and supplier codes pass through unchecked and
            // may be null.
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            return new ContractCode(providerCode, supplierCode, value);
        }

        #endregion
    }
}
