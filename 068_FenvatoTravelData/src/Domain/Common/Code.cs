namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This base abstract class is for any of the codes we use in the Host.
    /// Such as AccountCode, ContractCode, etc.
    /// </summary>
    public abstract class Code
    {
        #region construction

        protected Code(string providerCode, string supplierCode, string value)
        {
            ProviderCode = providerCode;
            SupplierCode = supplierCode;
            Value = value;
        }

        #endregion

        #region public properties

        public string Value { get; protected set; }

        public string ProviderCode { get; set; }

        public string SupplierCode { get; set; }

        #endregion
    }
}
