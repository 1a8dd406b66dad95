/*
 * Bundles the support details of a vendor-specific transaction: currency, loyalty, fare,
 * fulfillment, itinerary, passenger and passenger-title information, plus the list of available
 * service types. The seven detail objects are fixed by the constructor and have private setters.
 * Only the available-service list can grow afterwards, through Add methods that check a limit of
 * 400 and return a message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    public class TransactionInfo
    {
        /// <summary>
        /// Every argument is null-checked before any is stored, so a null anywhere throws and no
        /// partly filled instance is built. The service types are added last, through the same
        /// limit-checked path that callers use.
        /// </summary>
        public TransactionInfo(
            CurrencySupportInfo currencySupportInfo,
            CustomerLoyaltyInfo customerLoyaltyInfo,
            FareSupportInfo fareSupportInfo,
            FulfillmentSupportInfo fulfillmentSupportInfo,
            ItineraryInfo itineraryInfo,
            PassengerSupportInfo passengerSupportInfo,
            PassengerTitleInfo passengerTitleInfo,
            ICollection<AdapterServiceType> adapterServiceTypes)
        {
            Verify.ArgumentIsNotNull("currencySupportInfo", currencySupportInfo);
            Verify.ArgumentIsNotNull("customerLoyaltyInfo", customerLoyaltyInfo);
            Verify.ArgumentIsNotNull("fareSupportInfo", fareSupportInfo);
            Verify.ArgumentIsNotNull("fulfillmentSupportInfo", fulfillmentSupportInfo);
            Verify.ArgumentIsNotNull("itineraryInfo", itineraryInfo);
            Verify.ArgumentIsNotNull("passengerSupportInfo", passengerSupportInfo);
            Verify.ArgumentIsNotNull("passengerTitleInfo", passengerTitleInfo);
            Verify.ArgumentIsNotNull("adapterServiceTypes", adapterServiceTypes);

            this.CurrencySupportInfo = currencySupportInfo;
            this.CustomerLoyaltyInfo = customerLoyaltyInfo;
            this.FareSupportInfo = fareSupportInfo;
            this.FulfillmentSupportInfo = fulfillmentSupportInfo;
            this.ItineraryInfo = itineraryInfo;
            this.PassengerSupportInfo = passengerSupportInfo;
            this.PassengerTitleInfo = passengerTitleInfo;
            // Goes through AddAvailableService, so the initial list obeys the same limit of 400 as
            // later additions. An empty collection leaves the list empty.
            AddAvailableService(adapterServiceTypes);
        }

        #region Public Properties

        /// <summary>
        /// Calls the helper with both backing fields by ref and returns the read-only view of the
        /// service types.
        /// </summary>
        public ReadOnlyCollection<AdapterServiceType> AvailableServices
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAvailableServiceFunctions, ref this._readOnlyAvailableServiceFunctions); return this._readOnlyAvailableServiceFunctions; }
        }

        public CurrencySupportInfo CurrencySupportInfo { get; private set; }

        public CustomerLoyaltyInfo CustomerLoyaltyInfo { get; private set; }

        public FareSupportInfo FareSupportInfo { get; private set; }

        public FulfillmentSupportInfo FulfillmentSupportInfo { get; private set; }

        public ItineraryInfo ItineraryInfo { get; private set; }

        public PassengerSupportInfo PassengerSupportInfo { get; private set; }

        public PassengerTitleInfo PassengerTitleInfo { get; private set; }

        #endregion

        #region Private Properties

        private List<AdapterServiceType> UnderlyingAvailableServiceFunctions
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAvailableServiceFunctions, ref this._readOnlyAvailableServiceFunctions); return this._underlyingAvailableServiceFunctions; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks whether one more service type fits under 400 and appends it only if the helper
        /// returns a null or empty message. That message is returned to the caller.
        /// </summary>
        public string AddAvailableService(AdapterServiceType serviceType)
        {
            Verify.ArgumentIsNotNull("serviceType", serviceType);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAvailableServiceFunctions, string.Empty, "AvailableServiceFunction", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAvailableServiceFunctions.Add(serviceType);
            }

            return errorMessage;
        }

        /// <summary>
        /// Batch form: a null collection throws and an empty one passes. The whole batch's Count is
        /// checked at once, so AddRange adds every type or none. Types already in the list are not
        /// filtered out.
        /// </summary>
        public string AddAvailableService(ICollection<AdapterServiceType> serviceTypes)
        {
            Verify.ArgumentIsNotNull("serviceTypes", serviceTypes);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAvailableServiceFunctions, string.Empty, "AvailableServiceFunction", serviceTypes.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAvailableServiceFunctions.AddRange(serviceTypes);
            }

            return errorMessage;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// List/view pair behind AvailableServices, written only through the private getter that
        /// the Add methods use.
        /// </summary>
        private ReadOnlyCollection<AdapterServiceType> _readOnlyAvailableServiceFunctions;
        private List<AdapterServiceType> _underlyingAvailableServiceFunctions;

        #endregion
    }
}
