namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// A component that specifies the fulfillment type that is being requested.
    /// Only applicable to Train Ticketless fulfillment types in RCS 3.3.
    /// </summary>
    public interface IFulfillmentType
    {
        /// <summary>
        /// Payment method to use. Only on credit card is supported in RCS 3.3 Train
        /// </summary>
        IEnumerable<PaymentDetailType> PaymentDetails { get; set; }

        /// <summary>
        /// Optional. Only Pay at Train is supported in RCS 3.3 Train with the location to be picked up.
        /// </summary>
        AddressInfo Address { get; set; }

        /// <summary>
        /// Optional. Only Pay at Train is suppoerted in RCS 3.3. The name of the traveler collecting the 
        /// ticket.
        /// </summary>
        PersonNameType Name { get; set; }

        /// <summary>
        /// Only TICKETLESS is supported in RCS 3.3 Train
        /// </summary>
        FulfillmentCode Type { get; set; }

        /// <summary>
        /// Optional. Only Pay at Train is supported in RCS 3.3 Train iwth the name of the station the 
        /// customer will pick up the ticket.
        /// </summary>
        string Location { get; set; }

        /// <summary>
        /// Not documented in RCS 3.3. Only paper ticketless.
        /// </summary>
        FulfillmentIdentificationTypeCode IdentificationType { get; set; }
    
        /// <summary>
        /// Not documented in RCS 3.3. Only paper ticketless.
        /// </summary>
        string IdentificationNumber { get; set; }
    }
}
