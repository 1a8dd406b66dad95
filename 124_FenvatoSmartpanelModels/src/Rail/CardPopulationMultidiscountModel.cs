using System.Collections.Generic;
using Fenvato.Smartpanel.Interfaces.Models.Rail;


namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// Class to serialize the cards model of multi discount
    /// </summary>
    public class CardPopulationMultidiscountModel : ICardPopulationMultidiscountModel
    {
        public CardPopulationMultidiscountModel()
        {
            // Starts as an empty list, so an instance with no cards reads as zero cards rather
            // than null.
            Cards = new List<ICardModel>();
        }
        /// <summary>
        /// Get or sets the cards 
        /// </summary>
        public List<ICardModel> Cards { get; set; }
        
    }
}
