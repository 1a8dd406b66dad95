/*
 * Holds one shopping result and turns its legs into itinerary options. Each leg is a
 * FlightGroupCollection whose FlightGroups are alternative connecting journeys. LoadLegs fills the
 * legs from a fare quote, while LoadItineraryOption builds one ready option from a flat segment
 * list. ReducePossibleItinOptions trims the legs so that the product of their sizes nears a
 * maximum. BuildItineraryOptions then lists every combination of one group per leg, and
 * ReduceActualItinOptionsToTarget thins that list evenly down to TargetNumberOfItineraryOptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    public class FlightShopOption
    {
        public FlightShopOption()
            : this(null, null, null, null)
        {
        }

        public FlightShopOption(LowCostFareSearch originalSearch, AirfareQuote fareQuote, ReadOnlyCollection<AirVendor> blacklistedCarriers)
            : this(originalSearch, fareQuote, blacklistedCarriers, null)
        {
        }

        public FlightShopOption(LowCostFareSearch originalSearch, AirfareQuote fareQuote, Collection<AirSegment> segments)
            : this(originalSearch, fareQuote, null, segments)
        {
        }

        /// <summary>
        /// Book and rebook start allowed. Given segments win over the fare quote: the quote is
        /// still stored, but its legs are not loaded.
        /// </summary>
        public FlightShopOption(LowCostFareSearch originalSearch, AirfareQuote fareQuote, ReadOnlyCollection<AirVendor> blacklistedCarriers, Collection<AirSegment> segments)
        {
            this.AllowBook = true;
            this.AllowRebook = true;
            this.ItineraryOptions = new Collection<FlightGroupCollection>();
            this.Legs = new Collection<FlightGroupCollection>();

            this.OriginalSearchParameters = originalSearch;
            this.FareQuote = fareQuote;
            this.BlacklistedCarriers = blacklistedCarriers;
            if (segments != null)
            {
                this.LoadItineraryOption(segments);
            }
            else if (fareQuote != null)
            {
                this.LoadLegs(fareQuote.OriginDestinations);
            }
        }

        public LowCostFareSearch OriginalSearchParameters { get; set; }

        public bool IsBestBuyOption { get; set; }

        public ReadOnlyCollection<AirSegment> ExistingItinerary { get; set; }

        public AirfareQuote FareQuote { get; set; }

        public Collection<Airfare> Fares { get; set; }

        /// <summary>
        /// One entry per origin-destination; each entry holds that leg's alternative flight groups.
        /// </summary>
        public Collection<FlightGroupCollection> Legs { get; set; }

        /// <summary>
        /// Each entry is one complete itinerary: one flight group per leg, in leg order.
        /// </summary>
        public Collection<FlightGroupCollection> ItineraryOptions { get; set; }

        public ReadOnlyCollection<AirVendor> BlacklistedCarriers { get; set; }

        public int TargetNumberOfItineraryOptions { get; set; }

        public string Message { get; set; }

        public bool AllowBook { get; set; }

        public bool AllowRebook { get; set; }

        public void SetDefaults()
        {
        }

        public void BuildItineraryOptions()
        {
            //// walk the legs recursively and add every combination of
            //// flight groups to the itinerary options
            this.AddNodeToCombination(0, 0, null);
        }

        /// <summary>
        /// Product of the leg sizes: legs of 3, 2 and 4 groups give 24. No legs give 1, and a leg
        /// with no groups gives 0.
        /// </summary>
        public int GetPossibleNumberOfItinOptions()
        {
            int possibleItinOptions = 1;

            foreach (FlightGroupCollection flightGroupCollection in this.Legs)
            {
                possibleItinOptions *= flightGroupCollection.Count;
            }

            return possibleItinOptions;
        }

        /// <summary>
        /// Lowers per-leg targets, always cutting the currently largest, until their product
        /// reaches maxNumber. Each leg whose target fell is then reduced, and the real product is
        /// returned. With legs of 6 and 2 and a maxNumber of 6, the 6 drops to 5 (product 10), then
        /// 4 (8), then 3 (6), which matches and stops.
        /// </summary>
        public int ReducePossibleItinOptions(int maxNumber)
        {
            //// set the target to reduce to the exact same size
            //// as the existing flight groups
            foreach (FlightGroupCollection flightGroupCollection in this.Legs)
            {
                // Targets start at the current sizes, so a leg is reduced only if its target is
                // lowered below its size.
                flightGroupCollection.TargetToReduceTo = flightGroupCollection.Count;
            }

            //// we shallow copy the list of legs to iterate through
            //// it so we can sort after we've reduced one or more
            //// groups and we go back and get a new max value within
            //// the legs
            List<FlightGroupCollection> fgColByTarget = new List<FlightGroupCollection>(this.Legs);
            fgColByTarget.Sort(this.SortByTarget);
            int totalTargetItins = this.GetTotalTargetItins(fgColByTarget);

            //// while we are exceeding the maximum number of options
            while (totalTargetItins > maxNumber)
            {
                //// reduce the max leg until it equals the leg size of the 2nd max leg
                ////   - reduce the max leg until we have the max number we need to "print", or
                ////     it equals the 2nd max leg"
                FlightGroupCollection maxLeg = fgColByTarget[0];
                // With a single leg its target is simply capped at the maximum.
                if (fgColByTarget.Count == 1)
                {
                    maxLeg.TargetToReduceTo = maxNumber;
                    break;
                }

                FlightGroupCollection secondMaxLeg = fgColByTarget[1];
                // The largest leg may go one below the second-largest before the list is
                // re-sorted. A cut that takes the product under maxNumber is undone.
                while (maxLeg.TargetToReduceTo >= secondMaxLeg.TargetToReduceTo)
                {
                    maxLeg.TargetToReduceTo -= 1;
                    totalTargetItins = this.GetTotalTargetItins(fgColByTarget);
                    if (totalTargetItins == maxNumber)
                    {
                        break;
                    }
                    else if (totalTargetItins < maxNumber)
                    {
                        maxLeg.TargetToReduceTo += 1;
                        break;
                    }
                }

                // Re-sorting in descending order puts the new largest target first; the outer test
                // uses the product computed last.
                fgColByTarget.Sort(this.SortByTarget);
            }

            foreach (FlightGroupCollection fgCol in fgColByTarget)
            {
                if (fgCol.TargetToReduceTo < fgCol.Count)
                {
                    fgCol.ReduceGroups();
                }
            }

            return this.GetPossibleNumberOfItinOptions();
        }

        /// <summary>
        /// Removes options at evenly spaced positions. With 10 options and a target of 5 the
        /// interval is 2, so 1-based positions 2, 4, 6, 8 and 10 go. Math.Round rounds halves to
        /// even, so an interval of 2.5 first deletes position 2.
        /// </summary>
        public void ReduceActualItinOptionsToTarget()
        {
            // When the target is not below the count, the interval is infinite or negative, so no
            // position matches and nothing is removed.
            int numToDelete = this.ItineraryOptions.Count - this.TargetNumberOfItineraryOptions;
            double interval = (double)this.ItineraryOptions.Count / (double)numToDelete;
            double nextDelete = interval;
            int ctr = 0;

            for (int i = 0; i < this.ItineraryOptions.Count; i++)
            {
                // ctr follows the original positions: after a removal, i steps back, so the next
                // pass visits the item that followed the removed one.
                ctr += 1;
                if (ctr == Math.Round(nextDelete))
                {
                    if (this.ItineraryOptions.Count == 1)
                    {
                        break;
                    }

                    this.ItineraryOptions.RemoveAt(i);
                    nextDelete += interval;
                    i--;
                }
            }
        }

        private int GetTotalTargetItins(List<FlightGroupCollection> fgCollection)
        {
            int totalTargetItins = 1;

            foreach (FlightGroupCollection fgCol in fgCollection)
            {
                totalTargetItins *= fgCol.TargetToReduceTo;
            }

            return totalTargetItins;
        }

        /// <summary>
        /// Descending by target, so index 0 holds the largest leg.
        /// </summary>
        private int SortByTarget(FlightGroupCollection group1, FlightGroupCollection group2)
        {
            return group2.TargetToReduceTo.CompareTo(group1.TargetToReduceTo);
        }

        /// <summary>
        /// Depth-first walk over one group per leg. The node chain holds the groups picked so far;
        /// at the last leg it is copied into a new option, and on the way back each node is
        /// unlinked so a sibling can take its place. Legs [A1, A2] and [B1, B2] give A1B1, A1B2,
        /// A2B1 and A2B2. Sibling groups are reached by nested calls, so stack depth grows with
        /// group counts as well as with the number of legs.
        /// </summary>
        private void AddNodeToCombination(int collectionIndex, int groupIndex, LinkedListNode currentNode)
        {
            if (this.Legs.Count <= collectionIndex)
            {
                return;
            }

            FlightGroupCollection flightGroupCollection = this.Legs[collectionIndex];
            // A leg with no groups ends this branch, so no option passes through it.
            if (flightGroupCollection.Count <= groupIndex)
            {
                return;
            }

            FlightGroup flightGroup = flightGroupCollection[groupIndex];
            LinkedListNode newNode = new LinkedListNode(flightGroup);
            if (currentNode != null)
            {
                currentNode.InsertAfter(newNode);
            }

            currentNode = newNode;

            //// if we're not at the last leg (we need to keep going deeper - it's recurssive)
            if (this.Legs.Count > collectionIndex + 1)
            {
                collectionIndex++;
                this.AddNodeToCombination(collectionIndex, 0, currentNode);
                collectionIndex--;
                // Step back to the previous leg's node and unlink this one, so the next sibling
                // attaches at the same place. On the first leg there is no previous node, and the
                // sibling starts a fresh chain.
                currentNode = currentNode.Prev;

                if (currentNode != null)
                {
                    currentNode.Next.Remove();
                }
            }

            //// it was the last leg, save a copy of the linked list list
            else
            {
                // Snapshot the chain into its own collection, because the chain is cut right
                // after.
                List<FlightGroup> flightGroupList = currentNode.GetListOfFlightGroups();
                FlightGroupCollection newColection = new FlightGroupCollection();
                foreach (FlightGroup legGroup in flightGroupList)
                {
                    newColection.Add(legGroup);
                }

                this.ItineraryOptions.Add(newColection);
                currentNode = currentNode.Prev;

                if (currentNode != null)
                {
                    currentNode.Next.Remove();
                }
            }

            //// we still have more to go, keep going until
            //// we've reached the last group of this leg
            if (flightGroupCollection.Count > groupIndex + 1)
            {
                groupIndex++;
                this.AddNodeToCombination(collectionIndex, groupIndex, currentNode);
                groupIndex--;
            }
        }

        /// <summary>
        /// One leg per origin-destination pair and one group per solution, holding that solution's
        /// segments in order.
        /// </summary>
        private void LoadLegs(ReadOnlyCollection<AirOriginDestination> origDestPairs)
        {
            foreach (AirOriginDestination od in origDestPairs)
            {
                FlightGroupCollection fgCol = new FlightGroupCollection();
                this.Legs.Add(fgCol);
                foreach (AirOriginDestinationSolution solution in od.Solutions)
                {
                    FlightGroup fg = new FlightGroup();
                    fgCol.Add(fg);
                    foreach (AirSegment segment in solution.Segments)
                    {
                        fg.Add(segment);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a flat segment list into connecting groups. A segment with no inbound connection
        /// starts a new group, and one with no onward connection closes the group and adds it. S1
        /// connecting to S2, then S3 alone, gives [S1, S2] and [S3], which together form the single
        /// itinerary option.
        /// </summary>
        private void LoadItineraryOption(Collection<AirSegment> segments)
        {
            FlightGroupCollection fgCol = new FlightGroupCollection();
            FlightGroup fg = new FlightGroup();
            foreach (AirSegment segment in segments)
            {
                if (segment.ConnectingFromSegment == null)
                {
                    fg = new FlightGroup();
                }

                fg.Add(segment);
                if (segment.ConnectingToSegment == null)
                {
                    fgCol.Add(fg);
                }
            }

            this.ItineraryOptions.Add(fgCol);
        }
    }
}
