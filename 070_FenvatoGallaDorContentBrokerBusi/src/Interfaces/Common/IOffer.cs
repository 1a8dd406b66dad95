namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Enums;
    using Models.Common;

    /// <summary>
    /// Bundle of journeys and fares sold together.
    /// </summary>
    public interface IOffer : IResource, IHasJourneys, IHasFares
    {
        /// <summary>
        /// en RCS esto es complejo (hay offercomponent, que sustituye a los fareitem). Diria que es equivalente a offercomponent
        /// Referenced fares within this offer. (RCH 2.14.5.3.7.8)
        /// </summary>
        IEnumerable<FareItem> FareItems { get; }
        
        /// <summary>
        /// Ways the offer can be delivered.
        /// </summary>
        IEnumerable<FulfillmentCode> Fulfillments { get; }

        Price Price { get; }

        /// <summary>
        /// X+P review propuesta en 3.4
        /// An offer that includes any optional services or journeys. (RCH 2.14.5.3.7.15)
        /// </summary>
        bool IsPackage { get; }

        // X+P añadida en 3.4
        string RCSResponse { get; set; }



        // Propuesto en RCS 3.4
        TripType TripType { get; }

        // X+P propuesta en 3.4
        IEnumerable<Fare> Fares { get; }

        // RCS 3.3 = Ideantifier
        string Uid { get; }
    }
}
