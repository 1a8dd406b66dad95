/*
 * Gathers baggage rules as three separate lists of BaggageAllowanceInfo (checked baggage, carry-on
 * and embargo), plus a maximum weight and piece count that are set only inside the assembly. Each
 * list is a private List paired with a public ReadOnlyCollection through a shared helper, so
 * outside code changes a list only through the Add methods. The Add methods pass a limit of 400
 * and return the validator's error text. Construction takes either one checked-baggage entry or a
 * non-empty collection of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    public class BaggageAllowance
    {
        /// <summary>
        /// Three field pairs: the List receives additions and the ReadOnlyCollection is what the
        /// public getters hand out.
        /// </summary>
        private ReadOnlyCollection<BaggageAllowanceInfo> _readOnlyBaggageAllowanceInfos;
        private List<BaggageAllowanceInfo> _underlyingBaggageAllowanceInfos;
        private ReadOnlyCollection<BaggageAllowanceInfo> _readOnlyCarryOnAllowanceInfos;
        private List<BaggageAllowanceInfo> _underlyingCarryOnAllowanceInfos;
        private ReadOnlyCollection<BaggageAllowanceInfo> _readOnlyEmbargoInfos;
        private List<BaggageAllowanceInfo> _underlyingEmbargoInfos;

        private List<BaggageAllowanceInfo> UnderlyingBaggageAllowanceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggageAllowanceInfos, ref _readOnlyBaggageAllowanceInfos);
                return _underlyingBaggageAllowanceInfos;
            }
        }

        private List<BaggageAllowanceInfo> UnderlyingCarryOnAllowanceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCarryOnAllowanceInfos, ref _readOnlyCarryOnAllowanceInfos);
                return _underlyingCarryOnAllowanceInfos;
            }
        }

        private List<BaggageAllowanceInfo> UnderlyingEmbargoInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEmbargoInfos, ref _readOnlyEmbargoInfos);
                return _underlyingEmbargoInfos;
            }
        }

        /// <summary>
        /// Adds straight to the private list, without the count check used by AddBaggageInfo.
        /// </summary>
        public BaggageAllowance(BaggageAllowanceInfo baggageAllowanceInfo)
        {
            Verify.ArgumentIsNotNull("baggageAllowanceInfo", baggageAllowanceInfo);
            UnderlyingBaggageAllowanceInfos.Add(baggageAllowanceInfo);
        }

        /// <summary>
        /// An empty collection throws ArgumentException, so an instance cannot be built from zero
        /// entries this way. The items are then passed to the batch AddBaggageInfo.
        /// </summary>
        public BaggageAllowance(ICollection<BaggageAllowanceInfo> baggageAllowanceInfos)
        {
            Verify.ArgumentIsNotNull("baggageAllowanceInfos", baggageAllowanceInfos);
            if (baggageAllowanceInfos.Count == 0)
            {
                throw new ArgumentException("Cannot create an instance of the BaggageAllowance class without at least one BaggageAllowanceInfo object.");
            }

            AddBaggageInfo(baggageAllowanceInfos);
        }

        public ReadOnlyCollection<BaggageAllowanceInfo> BaggageAllowanceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggageAllowanceInfos, ref _readOnlyBaggageAllowanceInfos);
                return _readOnlyBaggageAllowanceInfos;
            }
        }

        public ReadOnlyCollection<BaggageAllowanceInfo> CarryOnAllowanceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCarryOnAllowanceInfos, ref _readOnlyCarryOnAllowanceInfos);
                return _readOnlyCarryOnAllowanceInfos;
            }
        }

        public ReadOnlyCollection<BaggageAllowanceInfo> EmbargoInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingEmbargoInfos, ref _readOnlyEmbargoInfos);
                return _readOnlyEmbargoInfos;
            }
        }

        /// <summary>
        /// Set only from within the assembly; nothing in this class computes them from the info
        /// lists.
        /// </summary>
        public Weight MaxWeight { get; internal set; }
        public int? NumberOfPieces { get; internal set; }

        /// <summary>
        /// Single add: null is rejected, then the count check runs with 1 adding and a limit of
        /// 400. The item is stored only on a null or empty result, and that result is returned.
        /// </summary>
        public string AddBaggageInfo(BaggageAllowanceInfo baggageAllowanceInfo)
        {
            Verify.ArgumentIsNotNull("baggageAllowanceInfo", baggageAllowanceInfo);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageAllowanceInfos, string.Empty, "BaggageAllowanceInfo", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingBaggageAllowanceInfos.Add(baggageAllowanceInfo);
            }

            return error;
        }

        /// <summary>
        /// Batch add: the whole count is checked at once (5 items passes 5), and AddRange runs only
        /// on success, so the batch is stored entirely or not at all. Items inside the batch are
        /// not null-checked.
        /// </summary>
        public string AddBaggageInfo(ICollection<BaggageAllowanceInfo> baggageAllowanceInfos)
        {
            Verify.ArgumentIsNotNull("baggageAllowanceInfos", baggageAllowanceInfos);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageAllowanceInfos, string.Empty, "BaggageAllowanceInfo", baggageAllowanceInfos.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingBaggageAllowanceInfos.AddRange(baggageAllowanceInfos);
            }

            return error;
        }

        /// <summary>
        /// Carry-on entries follow the same flow against their own list, with the "Carry-On" label
        /// passed to the validator and a limit of 400.
        /// </summary>
        public string AddCarryonAllowanceInfo(BaggageAllowanceInfo carryOnAllowanceInfo)
        {
            Verify.ArgumentIsNotNull("carryOnAllowanceInfo", carryOnAllowanceInfo);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingCarryOnAllowanceInfos, "Carry-On", "BaggageAllowanceInfo", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingCarryOnAllowanceInfos.Add(carryOnAllowanceInfo);
            }

            return error;
        }

        /// <summary>
        /// Batch carry-on add: one count check for the whole batch, then a single AddRange, so
        /// either all items are stored or none are.
        /// </summary>
        public string AddCarryonAllowanceInfo(ICollection<BaggageAllowanceInfo> carryOnAllowanceInfos)
        {
            Verify.ArgumentIsNotNull("carryOnAllowanceInfos", carryOnAllowanceInfos);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingCarryOnAllowanceInfos, "Carry-On", "BaggageAllowanceInfo", carryOnAllowanceInfos.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingCarryOnAllowanceInfos.AddRange(carryOnAllowanceInfos);
            }

            return error;
        }

        /// <summary>
        /// Embargo entries are counted against their own list with the same limit of 400 and the
        /// same label arguments as the carry-on methods.
        /// </summary>
        public string AddEmbargoInfo(BaggageAllowanceInfo embargoInfo)
        {
            Verify.ArgumentIsNotNull("EmbargoInfo", embargoInfo);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingEmbargoInfos, "Carry-On", "BaggageAllowanceInfo", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingEmbargoInfos.Add(embargoInfo);
            }

            return error;
        }

        /// <summary>
        /// Batch embargo add: the batch count is checked once, and AddRange stores every item or
        /// none.
        /// </summary>
        public string AddEmbargoInfo(ICollection<BaggageAllowanceInfo> embargoInfos)
        {
            Verify.ArgumentIsNotNull("EmbargoInfos", embargoInfos);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingEmbargoInfos, "Carry-On", "BaggageAllowanceInfo", embargoInfos.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingEmbargoInfos.AddRange(embargoInfos);
            }

            return error;
        }
    }
}
