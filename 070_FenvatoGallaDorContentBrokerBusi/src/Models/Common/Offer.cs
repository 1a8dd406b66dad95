/*
 * Represents a travel offer as a set of fare items, their journeys and a price. Fares, Uid and
 * Fulfillments are worked out from FareItems on each read rather than stored. MustUpdatePrice
 * inspects the journey segments of optional fare items to decide whether the price needs
 * refreshing.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Offer : Resource, IOffer
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public Offer()
        { }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="id"></param>
        public Offer(string id)
        {
            // Overwrites the empty Id set by Resource's default constructor; only this constructor
            // creates the lists, so Offer() leaves FareItems and Journeys null.
            Id = id;
            FareItems = new List<FareItem>();
            Journeys = new List<Journey>();
        }

        #endregion constructor

        public IEnumerable<FareItem> FareItems
        { get; set; }

        public IEnumerable<FulfillmentCode> Fulfillments
        {
            get
            {
                // Uses only the first fare's fulfilment codes, with duplicates removed by the set,
                // so FareItems must hold at least one item.
                var toReturn = new HashSet<FulfillmentCode>(Fares.Select(f => f.Fulfillments).First());

                toReturn.ToList();

                return toReturn.ToList();
            }
        }

        public IEnumerable<Journey> Journeys
        { get; set; }

        public Price Price
        { get; set; }

        /// <summary>
        ///     Is offer a package
        /// </summary>
        public virtual bool IsPackage
        {
            // A plain offer is never a package; RoundTripOffer overrides this.
            get { return false; }
        }

        public string RCSResponse
        { get; set; }

        public virtual TripType TripType { get; set; }

        #region implement IHasFare interface

        public IEnumerable<Fare> Fares
        {
            // Deferred projection, so it reflects FareItems as it stands when enumerated.
            get { return FareItems.Select(e => e.Fare); }
        }

        public string Uid
        {
            // Example: fare items with UIDs "A1" and "B2" give "A1_B2"; no items give an empty
            // string.
            get { return string.Join("_", FareItems.Select(f => f.UID)); }
        }

        #endregion implement IHasFare interface

        /// <summary>
        ///     Determines if it is necessary to call the pricing service to update the offer
        /// </summary>
        /// <returns></returns>
        public bool MustUpdatePrice()
        {
            // Returns true as soon as one optional fare item's journey has a segment with
            // ReservationRequired set to true. Null counts as not required, fare items without a
            // journey are skipped, and non-optional items never trigger an update.
            foreach (FareItem fitem in FareItems.Where(f => f.Optional))
            {
                if (fitem.Optional)
                {
                    if (fitem.Fare.Journey != null)
                    {
                        if (fitem.Fare.Journey.Segments.Any(s => s.ReservationRequired.HasValue && s.ReservationRequired.Value))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
