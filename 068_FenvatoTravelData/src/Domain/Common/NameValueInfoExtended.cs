namespace Fenvato.TravelData.Domain.Common
{
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Encapsulates the Name Value pair.
    /// </summary>
    public class NameValueInfoExtended : NameValueInfo
    {
        /// <summary>
        /// Is Debit Card
        /// </summary>
        internal const string IsDebitCard = "isDebit";

        /// <summary>
        /// Initializes a new instance of the <see cref="NameValueInfoExtended"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="value">Value.</param>
        public NameValueInfoExtended(string name, string value)
            : base(name, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NameValueInfoExtended"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="value">Value.</param>
        /// <param name="supplementalInfo">Supplemental Info</param>
        public NameValueInfoExtended(string name, string value, string supplementalInfo)
            : base(name, value)
        {
            // The two-argument constructor leaves SupplementalInfo null; here it is stored as
            // given, with no check.
            this.SupplementalInfo = supplementalInfo;
        }

        /// <summary>
        /// Gets or sets the supplemental information.
        /// </summary>
        /// <value>The supplemental information.</value>
        public string SupplementalInfo { get; set; }
    }
}
