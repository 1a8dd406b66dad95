using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information related to provisioning to aid in the Book and Price processing for
    /// particular vendors.
    /// </summary>
    public class ProvisioningInfo
    {
        /// <summary>
        /// Initializes an instance of a ProvisioningInfo.
        /// </summary>
        /// <param name="agencyAgreementInfo">
        /// An instance of <see cref="AgreementInfo" /> that defines agency agreement requirements enforced by the selling service source.
        /// </param>
        /// <param name="pointOfSaleApplicationAgreementInfo">
        /// An instance of <see cref="ApplicationAgreementInfo" /> that defines application agreement requirements enforced by the selling service source.
        /// </param>
        /// <param name="pointOfSaleRestrictionInfo">
        /// An instance of <see cref="PointOfSaleRestrictionInfo" /> that defines the point of sale restrictions.
        /// </param>
        public ProvisioningInfo(AgreementInfo agencyAgreementInfo, ApplicationAgreementInfo pointOfSaleApplicationAgreementInfo, PointOfSaleRestrictionInfo pointOfSaleRestrictionInfo)
        {
            // All three agreement and restriction parts are checked before assignment, so these
            // three properties are never null after construction.
            Verify.ArgumentIsNotNull("agencyAgreementInfo", agencyAgreementInfo);
            Verify.ArgumentIsNotNull("pointOfSaleApplicationAgreementInfo", pointOfSaleApplicationAgreementInfo);
            Verify.ArgumentIsNotNull("pointOfSaleRestrictionInfo", pointOfSaleRestrictionInfo);

            AgencyAgreementInfo = agencyAgreementInfo;
            PointOfSaleApplicationAgreementInfo = pointOfSaleApplicationAgreementInfo;
            // CredentialsRequirementInfo is not set here and stays null until internal code
            // assigns it.
            PointOfSaleRestrictionInfo = pointOfSaleRestrictionInfo;
        }

        /// <summary>
        /// Returns an instance of <see cref="AgreementInfo" /> that defines agency agreement requirements enforced 
        /// by the current selling service source.
        /// </summary>
        public AgreementInfo AgencyAgreementInfo { get; private set; }

        /// <summary>
        /// Returns an instance of <see cref="ApplicationAgreementInfo" /> that defines application agreement 
        /// requirements enforced by the current selling service source.
        /// </summary>
        public ApplicationAgreementInfo PointOfSaleApplicationAgreementInfo { get; private set; }

        /// <summary>
        /// Returns a <see cref="CredentialsRequirementInfo" /> instance that defines the required and conditional 
        /// redential requirements enforced by the current selling service source.
        /// </summary>
        public  CredentialsRequirementInfo CredentialsRequirementInfo { get; internal set; }

        /// <summary>
        /// Returns an instance of <see cref="PointOfSaleRestrictionInfo" /> that contains restrictions related to 
        /// the current point of sale.
        /// </summary>
        public PointOfSaleRestrictionInfo PointOfSaleRestrictionInfo { get; private set; }

    }
}
