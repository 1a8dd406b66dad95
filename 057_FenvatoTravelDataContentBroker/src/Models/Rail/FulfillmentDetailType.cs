namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
	using System;

    /// <summary>
    /// A code, value and description triple for one fulfilment type.
    /// </summary>
    [Serializable]
    public class FulfillmentDetailType
    {
        /// <summary>
        /// Gets or sets the type of the fulfillment.
        /// </summary>
        /// <value>
        /// The type of the fulfillment.
        /// </value>
        public string FulfillmentTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the fulfillment type value.
        /// </summary>
        /// <value>
        /// The fulfillment type value.
        /// </value>
        public string FulfillmentTypeValue { get; set; }

        /// <summary>
        /// Gets or sets the fulfillment type description.
        /// </summary>
        /// <value>
        /// The fulfillment type description.
        /// </value>
        public string FulfillmentTypeDescription { get; set; }
    }
}
