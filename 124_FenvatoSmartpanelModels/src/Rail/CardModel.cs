using System.Collections.Generic;
using Fenvato.Smartpanel.Interfaces.Models.Rail;


namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// Class to serialize the Card model
    /// </summary>
    public class CardModel : ICardModel
    {
        public CardModel()
        {
            // Strings start empty and the list starts allocated, so a new card never exposes null
            // members until a setter assigns null.
            IssuerCode = string.Empty;
            CardCode = string.Empty;
            // CardsAry is settable, so another list or null can replace the one made here.
            CardsAry = new List<string>();
            CardTypeDescription = string.Empty;
        }

        /// <summary>
        /// Get or sets the Eurostar IssuerCode
        /// </summary>
        public string IssuerCode
        {
            get; set;
        }

        /// <summary>
        /// Get or sets the Eurostar CardCode 
        /// </summary>
        public string CardCode
        {
            get; set;
        }
        /// <summary>
        /// Get or sets the Eurostar CardTypeDescription 
        /// </summary>
        public string CardTypeDescription { get; set; }
        /// <summary>
        /// Get or sets the Eurostar Cards 
        /// </summary>
        public List<string> CardsAry { get; set; }

    }
}
