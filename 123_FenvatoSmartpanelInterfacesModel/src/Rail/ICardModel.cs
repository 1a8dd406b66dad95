using System.Collections.Generic;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    /// <summary>
    /// One rail discount card with its issuer and card code.
    /// </summary>
    public interface ICardModel
    {
        /// <summary>
        /// Gets or sets the issuer code description. (UPEN, BCAR, FIDL, etc...)
        /// </summary>
        string IssuerCode { get; set; }

        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        string CardCode { get; set; }

        /// <summary>
        /// Gets or sets the CardTypeDescription.
        /// </summary>
        string CardTypeDescription { get; set; }

        /// <summary>
        /// List of card values held for this card.
        /// </summary>
        List<string> CardsAry { get; set; }
    }
}
