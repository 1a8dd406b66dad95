namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Information on whether an agreement is necessary to use the adapter functionality and what, if any, agreements may be referenced pertaining to the adapter
    /// </summary>
    /// <remarks>
    /// AgreementInfo is restricted since there is no external surface support for it
    /// </remarks>
    public class AgreementInfo
    {
        /// <summary>
        /// Create a new agreement
        /// </summary>
        /// <param name="agreementIsRequired">Determines if an agreement is required</param>
        public AgreementInfo(bool agreementIsRequired)
        {
            // The setter is protected so derived agreement types can change the flag.
            AgreementIsRequired = agreementIsRequired;
        }

        /// <summary>
        /// Determines if an agreement is required
        /// </summary>
        public bool AgreementIsRequired { get; protected set; }
    }
}
