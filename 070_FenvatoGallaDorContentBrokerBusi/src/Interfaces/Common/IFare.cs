namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Enums;
    using Models.Common;

    /// <summary>
    /// Se toma la definición del tipo Price. Con respecto a otro producto de viaje, cada fare es informado de manera inequivoca.
    /// La información adicional de cada fare de encontrará en el metodo AdditionalInformation
    /// </summary>
    public interface IFare: IResource
    {
        /// <summary>
        /// Extra fare details keyed by name.
        /// </summary>
        IDictionary<string, string> AdditionalInformation { get; }

        IEnumerable<Condition> Conditions { get; }

        /// <summary>
        /// RCS response for debuging purpouses
        /// </summary>
        string RCSResponse { get; set; }

        string Description { get; }

        /// <summary>
        /// RCS-response
        /// </summary>
        uint? FlexibilityLevel { get; }

        /// <summary>
        /// RCS-response
        /// </summary>
        IEnumerable<FulfillmentCode> Fulfillments { get; }

        Journey Journey { get; }

        CompoundPrice Price { get; }

        /// <summary>
        /// RCS-response
        /// </summary>
        string Reference { get; }

        /// <summary>
        /// Outward or return leg.
        /// </summary>
        Direction Direction { get; }

        Class Class { get; }

        /// <summary>
        /// RCS-response
        /// </summary>
        string TicketTypeCode { get; }

        /// <summary>
        /// RCH x.xx. Any unique identifier in the request like Timetable Id, RetrieveLowFareRequest Id,...
        /// Wrong implementation. Only contain fare, not offer.
        /// </summary>
        IEnumerable<FareID> FareIDs { get; }

        /// <summary>
        /// RCS-response
        /// </summary>
        string VendorPaxType { get; }
    }
}
