namespace Fenvato.TravelData.Search
{
    /// <summary>
    /// This class encapsulates all the criteria for a private fare.
    /// </summary>
    public sealed class PrivateFareCriteria
    {
        /// <summary>
        /// Gets or sets the pseudo city code to filter by.
        /// </summary>
        public string Pcc { get; set; }

        /// <summary>
        /// Gets or sets the account code to filter by.
        /// </summary>
        public string AccountCode { get; set; }

        /// <summary>
        /// Gets or sets the contract code to filter by.
        /// </summary>
        public string ContractCode { get; set; }
    }
}
