#region Namespace Declarations

using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This element contains details of a settlement received from a 
    /// provider on behalf of the travel agency sending the BillForServices.
    /// </summary>
    public class AgencyPayment
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="agencyBillingIdentifier">Required attribute to indicate the agency.</param>
        /// <exception cref="System.ArgumentNullException">Raised when supplied argument is null.</exception>
        /// <exception cref="System.ArgumentException">Raised when supplied argument is empty.</exception>
        public AgencyPayment(string agencyBillingIdentifier)
        {
            // The identifier is required and cannot be empty. It is set only here, so it never
            // changes after construction.
            Verify.ArgumentIsNotNullOrEmpty("agencyBillingIdentifier", agencyBillingIdentifier);
            AgencyBillingIdentifier = agencyBillingIdentifier;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets AgencyBillingIdentifier
        /// Required attribute to indicate the agency.
        /// </summary>
        public string AgencyBillingIdentifier { get; private set; }

        /// <summary>
        /// Gets or sets AgencyBillingNumber
        /// </summary>
        public string AgencyBillingNumber { get; internal set; }

        /// <summary>
        /// Gets or sets AgencyBillingPassword
        /// </summary>
        public string AgencyBillingPassword { get; internal set; }

        #endregion
    }
}
