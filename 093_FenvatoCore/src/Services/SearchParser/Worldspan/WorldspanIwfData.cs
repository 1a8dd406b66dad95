namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    /// <summary>
    /// Represents Worldspan Interactive Word file data.
    /// </summary>
    public class WorldspanIwfData
    {
        /// <summary>
        /// Gets or sets the IWF entry priority.
        /// </summary>
        public IwfEntryPriority Priority { get; set; }

        /// <summary>
        /// Gets or sets the IWF level, either <c>2</c> or <c>3</c>.
        /// </summary>
        public int IwfLevel { get; set; }

        /// <summary>
        /// Gets or sets the city code in the RIHN line.
        /// </summary>
        public string CityCode { get; set; }

        /// <summary>
        /// Gets or sets the chain code in the C line.
        /// </summary>
        public string ChainCode { get; set; }

        /// <summary>
        /// Gets or sets the property code in the C line.
        /// </summary>
        public string PropertyCode { get; set; }

        /// <summary>
        /// Gets or sets the credit card index in the BS line.
        /// </summary>
        /// <remarks>
        /// To get the actual credit card info, this index has to be compared to the corresponding index in the RIFP line.
        /// </remarks>
        public int CreditCardIndex { get; set; }

        /// <summary>
        /// Gets or sets the frequent traveller index in the FT line.
        /// </summary>
        /// <remarks>
        /// To get the actual frequent traveller info, this index has to be compared to the corresponding index in the RIFF line.
        /// </remarks>
        public int FrequentTravellerIndex { get; set; }

        /// <summary>
        /// Gets or sets the corporate discount in the CD line.
        /// </summary>
        public string CorporateDiscountNumber { get; set; }

        /// <summary>
        /// Gets or sets the frequent guest number in the FG line.
        /// </summary>
        public string FrequentGuestNumber { get; set; }

        /// <summary>
        /// Gets or sets the special information in the SI line.
        /// </summary>
        public string SpecialInformation { get; set; }

        /// <summary>
        /// Gets or sets the special printout in the SP line.
        /// </summary>
        public string SpeciaPrint { get; set; }

        /// <summary>
        /// Gets or sets the booking source in the BS line.
        /// </summary>
        public string BookingSource { get; set; }

        /// <summary>
        /// Gets a value indicating whether the entry is empty.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(this.ChainCode);
    }
}
