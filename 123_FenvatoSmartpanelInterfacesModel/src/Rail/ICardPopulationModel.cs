using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    /// <summary>
    /// One card entry built from a corporate policy; see PreSelectCard for preselection and
    /// AllowedPTC for the passenger types it applies to.
    /// </summary>
    public interface ICardPopulationModel
    {
        /// <summary>
        /// Gets or sets the vendor code gathered from the policy.
        /// </summary>
        List<string> VendorCode { get; set; }

        /// <summary>
        /// Gets or sets the CardCodeType.
        /// </summary>
        string CardCodeType { get; set; }

        /// <summary>
        /// Gets or sets the CardTypeDescription.
        /// </summary>
        string CardTypeDescription { get; set; }

        /// <summary>
        /// Gets or sets the discount code gathered from the policy.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the ReferenceNumber.
        /// </summary>
        string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the AllowedPTC.
        /// </summary>
        List<string> AllowedPTC { get; set; }

        /// <summary>
        /// Gets or sets the PreSelectCard.
        /// </summary>
        bool PreSelectCard { get; set; }
    }
}
