namespace Fenvato.TravelData.Domain.Merchandising
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Brandable Carrier related properties.
    /// </summary>
    public class BrandableCarrier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrandableCarrier"/> class.
        /// </summary>
        public BrandableCarrier()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandableCarrier"/> class.
        /// </summary>
        /// <param name="carrierCode">Supplier code.</param>
        /// <param name="endTravelDate">Brand Configuration End Travel Date.</param>
        public BrandableCarrier(string carrierCode, string endTravelDate)
            : this(
                carrierCode: carrierCode,
                endTravelDate: endTravelDate,
                onlyTestFamilyExists: false,
                pccList: null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandableCarrier"/> class.
        /// </summary>
        /// <param name="carrierCode">Supplier Code.</param>
        /// <param name="endTravelDate">Brand Configuration End Travel Date.</param>
        /// <param name="brandableGds">Brandable GDS.</param>
        public BrandableCarrier(
            string carrierCode,
            string endTravelDate,
            ICollection<BrandableGroup> brandableGds)
            : this(
                carrierCode: carrierCode,
                endTravelDate: endTravelDate,
                onlyTestFamilyExists: false,
                pccList: null,
                brandableGds: brandableGds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandableCarrier"/> class.
        /// </summary>
        /// <param name="carrierCode">Supplier code.</param>
        /// <param name="endTravelDate">Brand configuration end travel date.</param>
        /// <param name="onlyTestFamilyExists">Indicates whether test family exist.</param>
        /// <param name="pccList">List of PCCs.</param>
        public BrandableCarrier(
            string carrierCode,
            string endTravelDate,
            bool onlyTestFamilyExists,
            ICollection<BrandablePcc> pccList)
            : this(
                carrierCode: carrierCode,
                endTravelDate: endTravelDate,
                onlyTestFamilyExists: onlyTestFamilyExists,
                pccList: pccList,
                brandableGds: null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandableCarrier"/> class.
        /// </summary>
        /// <param name="carrierCode">Supplier code.</param>
        /// <param name="endTravelDate">Brand configuration end travel date.</param>
        /// <param name="onlyTestFamilyExists">Indicates whether test family exist.</param>
        /// <param name="pccList">List of PCCs.</param>
        /// <param name="brandableGds">List of GDS</param>
        public BrandableCarrier(
            string carrierCode,
            string endTravelDate,
            bool onlyTestFamilyExists,
            ICollection<BrandablePcc> pccList,
            ICollection<BrandableGroup> brandableGds)
        {
            CarrierCode = carrierCode;
            // A missing or malformed end travel date never throws; it becomes DateTime.MaxValue,
            // so the brand configuration is treated as having no end date.
            EndTravelDate = ParseDateTime(endTravelDate);
            OnlyTestFamilyExists = onlyTestFamilyExists;
            // Both lists are stored by reference as passed and may be null; the shorter
            // constructors pass null for whichever list they do not take.
            PccList = pccList;
            BrandableGds = brandableGds;
        }

        /// <summary>
        /// Gets or sets the code of the Carrier.
        /// </summary>
        /// <value>Carrier Code.</value>
        public string CarrierCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating when the brand configuration ends.
        /// </summary>
        /// <value>End Travel Date.</value>
        public DateTime EndTravelDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the family consists only of tests.
        /// </summary>
        /// <value>A value indicating whether only test family exists.</value>
        public bool OnlyTestFamilyExists { get; set; }

        /// <summary>
        /// Gets or sets a value for the list of PCCs.
        /// </summary>
        /// <value>PCC list.</value>
        public ICollection<BrandablePcc> PccList { get; set; }

        /// <summary>
        /// Gets or sets a value for the list of GDS.
        /// </summary>
        /// <value>BrandableGds</value>
        public ICollection<BrandableGroup> BrandableGds { get; set; }

        /// <summary>
        /// Parses date time to its corresponding value.
        /// </summary>
        /// <param name="endTravelDate">Brand configuration end travel date.</param>
        /// <returns>End Travel Date.</returns>
        private DateTime ParseDateTime(string endTravelDate)
        {
            // The out argument overwrites this initial value on every call, so the assignment in
            // the failure branch below is what actually yields MaxValue.
            DateTime endDate = DateTime.MaxValue;
            // Only the exact pattern "yyyy-MM-dd" with the invariant culture is accepted;
            // "2024-3-5" or a value carrying a time part fails and falls back to MaxValue. Null
            // input also fails rather than throwing.
            if (!DateTime.TryParseExact(
                endTravelDate,
                "yyyy-MM-dd",
                DateTimeFormatInfo.InvariantInfo,
                DateTimeStyles.AssumeUniversal,
                out endDate))
            {
                // TryParseExact sets the out value to DateTime.MinValue on failure, so without
                // this reset an unparseable date would mean the configuration had already expired.
                endDate = DateTime.MaxValue;
            }

            return endDate;
        }
    }
}
