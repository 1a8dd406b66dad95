/*
 * Holds a capped list of Adapter objects and exposes it only as a read-only view, with AddAdapter
 * as the only way to add entries. The private list property and the public Adapters property both
 * pass the two backing fields by reference to the same CommonHelper call before returning one of
 * them, so the list and its view are always reached through one path. Each AddAdapter overload
 * checks its argument, asks ValidationHelper about the incoming count against the cap, and appends
 * only when the returned message is null or empty; the message is returned either way.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.VendorSpecific;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Response
{
    public class AchAdapterResponse
    {
        /// <summary>
        /// Cap passed to ValidationHelper by both AddAdapter overloads, so changing it here changes
        /// both.
        /// </summary>
        private const int _maximumAdapters = 100;
        private ReadOnlyCollection<Adapter> _readOnlyAdapters;
        private List<Adapter> _underlyingAdapters;

        private List<Adapter> UnderlyingAdapters
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAdapters, ref _readOnlyAdapters);
                return _underlyingAdapters;
            }
        }

        public ReadOnlyCollection<Adapter> Adapters
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAdapters, ref _readOnlyAdapters);
                return _readOnlyAdapters;
            }
        }

        public string AddAdapter(Adapter adapter)
        {
            Verify.ArgumentIsNotNull("adapter", adapter);

            // The incoming count here is 1 and the cap 100; a null or empty result is the only
            // case in which the adapter is appended.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAdapters, string.Empty, "Adapter", 1, _maximumAdapters);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAdapters.Add(adapter);
            }

            return validationMessage;
        }

        public string AddAdapter(ICollection<Adapter> adapters)
        {
            Verify.ArgumentIsNotNull("adapters", adapters);

            // One check covers the whole batch by its Count, so the batch goes in entirely or not
            // at all.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAdapters, string.Empty, "Adapter", adapters.Count, _maximumAdapters);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAdapters.AddRange(adapters);
            }

            return validationMessage;
        }
    }
}
