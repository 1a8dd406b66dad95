/*
 * Splits an Offer into outward and return parts: journeys and fares are filtered by Direction, and
 * fare items by whether their fare's journey is outward or return. Package fare items, which
 * belong to no single direction, are added to both sides. IsPackage and the fixed RoundTrip trip
 * type override the Offer defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class RoundTripOffer : Offer, IRoundTripOffer
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public RoundTripOffer(string id) : base(id)
        { }

        #endregion constructor

        /// <summary>
        /// Is offer a package
        /// </summary>
        public override bool IsPackage
        {
            // True when PackageFareItems has any item, which includes an offer with exactly one
            // fare item; an offer with no items gives false.
            get { return PackageFareItems.Any(); }
        }

        public IEnumerable<FareItem> OutwardsFareItems
        {
            get
            {
                // Both lists are built once, so the filter does not rerun these queries for each
                // fare item.
                var journeys = this.OutwardsJourneys.ToList();
                var packageFareItems = this.PackageFareItems.ToList();

                // Example: items A (outward journey), B (return journey) and P (no journey) give
                // [A, P]; a single item X gives [X] on both sides.
                return this.FareItems.Where(f => journeys.Contains(f.Fare.Journey) && !packageFareItems.Contains(f)).Concat(packageFareItems);
            }
        }

        public IEnumerable<Journey> OutwardsJourneys
        {
            get { return this.Journeys.Where(j => j.Direction == Direction.Outward); }
        }

        /// <summary>
        /// get package fare items
        /// </summary>
        /// <value>IEnumerable object</value>
        public IEnumerable<FareItem> PackageFareItems
        {
            get
            {
                // With fewer than two items, every item counts as a package item.
                if (FareItems.Count() < 2)
                {
                    return FareItems;
                }

                // Otherwise only items whose fare has no journey count, and if none qualify the
                // result is empty.
                var packageFares = FareItems.Where(f => f.Fare.Journey == null);
                if (packageFares.Any())
                {
                    return packageFares;
                }

                return new List<FareItem>();
            }
        }

        public IEnumerable<FareItem> ReturnFareItems
        {
            get
            {
                var journeys = this.ReturnJourneys.ToList();
                var packageFareItems = this.PackageFareItems.ToList();

                return this.FareItems.Where(f => journeys.Contains(f.Fare.Journey) && !packageFareItems.Contains(f)).Concat(packageFareItems);
            }
        }

        public IEnumerable<Journey> ReturnJourneys
        {
            get { return this.Journeys.Where(j => j.Direction == Direction.Return); }
        }

        public override TripType TripType { get { return TripType.RoundTrip; } }

        public IEnumerable<Fare> OutwardsFares
        {
            get { return GetFaresForDirection(Direction.Outward); }
        }

        public IEnumerable<Fare> ReturnFares
        {
            get { return GetFaresForDirection(Direction.Return); }
        }

        private IEnumerable<Fare> GetFaresForDirection(Direction direction)
        {
            // Filters by the fare's own Direction rather than by its journey, unlike
            // OutwardsFareItems.
            return this.Fares.Where(e => e.Direction == direction);
        }
    }
}
