namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Model that contains information about the fulfillment of the travel
    /// </summary>
    [Serializable]
    public class FulfillmentModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FulfillmentModel" /> class.
        /// </summary>
        public FulfillmentModel()
        {
            // Created empty here so payment details can be added without a null check.
            PaymentDetails = new List<PaymentDetailType>();
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the type of the identification.
        /// </summary>
        /// <value>
        /// The type of the identification.
        /// </value>
        public string IdentificationType { get; set; }

        /// <summary>
        /// Gets or sets the identification number.
        /// </summary>
        /// <value>
        /// The identification number.
        /// </value>
        public string IdentificationNumber { get; set; }

        /// <summary>
        /// Gets or sets the payment details.
        /// </summary>
        /// <value>
        /// The payment details.
        /// </value>
        public List<PaymentDetailType> PaymentDetails { get; set; }
    }
}
