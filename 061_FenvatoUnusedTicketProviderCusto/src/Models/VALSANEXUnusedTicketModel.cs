/*
 * Extends the base unused ticket model with three text fields, each labeled from localized
 * Resources strings and ranked by Display Order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvato.UnusedTicketGateway.Models;
using Fenvato.UnusedTicketProvider.Custom.Properties;

namespace Fenvato.UnusedTicketProvider.Custom.Models
{
    /// <summary>
    /// Model of VALSANEX UTT, inherits UnusedTicketGateway.Models.BaseUnusedTicketModel
    /// </summary>
    [Serializable()]
    public class VALSANEXUnusedTicketModel : BaseUnusedTicketModel
    {
        /// <summary>
        /// Order 1 ranks the carrier ahead of the other two fields here.
        /// </summary>
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.VALSANEXUnusedTicketModel_Carrier), Order = 1)]
        public string Carrier { get; set; }

        /// <summary>
        /// Stored as text, so this model does no date parsing or checking.
        /// </summary>
        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.VALSANEXUnusedTicketModel_ExpirationDate), Order = 5)]
        public string ExpirationDate { get; set; }

        [Display(ResourceType = typeof(Resources), Name = nameof(Resources.VALSANEXUnusedTicketModel_TypeId), Order = 7)]
        public string TypeId { get; set; }
    }
}
