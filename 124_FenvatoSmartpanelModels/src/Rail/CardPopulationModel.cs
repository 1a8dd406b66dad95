using System.Collections.Generic;
using Fenvato.Smartpanel.Interfaces.Models.Rail;


namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// Class to serialize the model of cards populated in SP
    /// </summary>
    public class CardPopulationModel : ICardPopulationModel
    {
        /// <summary>
        /// Get or sets the vendor code of the discount 
        /// </summary>
        public List<string> VendorCode { get; set; }
        /// <summary>
        /// Get or sets the cardcodetype of the discount 
        /// </summary>
        public string CardCodeType { get; set; }
        /// <summary>
        /// Get or sets the card type description of the discount 
        /// </summary>
        public string CardTypeDescription { get; set; }
        /// <summary>
        /// Get or sets the code of the discount 
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Get or sets the reference number of the discount 
        /// </summary>
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Get or sets the allowed PTC
        /// </summary>
        public List<string> AllowedPTC { get; set; }
        /// <summary>
        /// Get or sets the PreSelectCard
        /// </summary>
        public bool PreSelectCard { get; set; }
    }
}
