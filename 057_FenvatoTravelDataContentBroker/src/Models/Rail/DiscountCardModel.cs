namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;

    /// <summary>
    /// A card a passenger holds, tied to the passenger by number.
    /// </summary>
    [Serializable]
    public class DiscountCardModel
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the passenger number.
        /// </summary>
        /// <value>
        /// The passenger number.
        /// </value>
        public string PassengerNumber { get; set; }
    }
}
