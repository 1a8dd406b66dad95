namespace Fenvato.TravelData.Request
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Domain.VendorSpecific;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Request to the air adapter for provisioning and transaction information, optionally narrowed
    /// by adapter filters. Unlike the other requests here, it does not derive from BaseRequest.
    /// </summary>
    public class AchAdapterRequest
    {
        #region Private Constants

        /// <summary>
        /// Cap on the number of adapter filters.
        /// </summary>
        private const int _maximumObjectLimit = 400;

        #endregion Private Constants

        #region Private Properties

        // Instance
        private ReadOnlyCollection<AdapterFilter> _readOnlyAdapterFilters;

        private List<AdapterFilter> _underlyingAdapterFilters;

        private List<AdapterFilter> UnderlyingAdapterFilters
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AdapterFilter>(ref _underlyingAdapterFilters, ref _readOnlyAdapterFilters);
                return _underlyingAdapterFilters;
            }
        }

        #endregion Private Properties

        #region Constructors and Destructor

        /// <summary>
        /// With the parameterless constructor, both include flags are false and there are no
        /// filters.
        /// </summary>
        public AchAdapterRequest()
        {
        }

        /// <summary>
        /// <para>
        /// Creates an Air Adapter Request without an AdapterFilter.
        /// </para>
        /// <para>
        /// The AddAdapterFilter() method may be used to add AdapterFilters entries.
        /// Some GDS's may require a filter when information is requested
        /// from the Air Adapter.  Failure to specify a filter in that case may
        /// result in an error.
        /// </para>
        /// </summary>
        /// <param name="includeProvisioningInfo">True to request provisioning information
        /// be returned. Provisioning information describes what information
        /// is present in a provider such as Elsavan using an Air Provider System Code (APS).
        /// </param>
        /// <param name="includeTransactionInfo">True to request transaction information
        /// be returned. Transaction information contains information about
        /// the latest updates in the request GDS.
        /// </param>
        /// <remarks>
        /// <para>
        /// Provisioning information may contain information about the airlines
        /// that a provider is prepared to accept for Air Transactions.  There
        /// are three what are known as provisioning states:
        /// </para>
        /// <para>
        /// 1. Participating - Fulfills GDS pre-requisites that support booking
        /// and issuing.
        /// 2. Nonparticipating - Is effectively not supported.
        /// 3. Accredited - Only supports ticketing.
        /// </para>
        /// <para>
        /// Transaction information may contain information about the latest
        /// reservation changes.
        /// </para>
        /// <para>
        /// When the Online Reservation Department GDS is being accessed,
        /// if neither provisioning nor transaction information is requested,
        /// a list of valid filters will be provided when no adapter filters are
        /// provided.
        /// </para>
        /// </remarks>
        public AchAdapterRequest(bool includeProvisioningInfo,
            bool includeTransactionInfo)
            : this(includeProvisioningInfo, includeTransactionInfo, (AdapterFilter)null)
        {
        }

        /// <summary>
        /// Creates an Air Adapter request to retrieve information.
        /// </summary>
        /// <param name="includeProvisioningInfo">True to request provisioning information
        /// be returned. Provisioning information describes what information
        /// is present in a provider such as Elsavan using an Air Provider System Code (APS).
        /// </param>
        /// <param name="includeTransactionInfo">True to request transaction information
        /// be returned. Transaction information contains information about
        /// the latest updates in the request GDS.
        /// </param>
        /// <param name="adapterFilter">AdapterFilter that contains the Air Provider System (APS)
        /// Code value.
        /// </param>
        /// <remarks>
        /// <para>
        /// Provisioning information may contain information about the airlines
        /// that a provider is prepared to accept for Air Transactions.  There
        /// are three what are known as provisioning states:
        /// </para>
        /// <para>
        /// 1. Participating - Fulfills GDS pre-requisites that support booking
        /// and issuing.
        /// 2. Nonparticipating - Is effectively not supported.
        /// 3. Accredited - Only supports ticketing.
        /// </para>
        /// <para>
        /// Transaction information may contain information about the latest
        /// reservation changes.
        /// </para>
        /// <para>
        /// When the Online Reservation Department GDS is being accessed,
        /// if neither provisioning nor transaction information is requested,
        /// a list of valid filters will be provided when no adapter filters are
        /// provided.
        /// </para>
        /// </remarks>
        public AchAdapterRequest(bool includeProvisioningInfo,
            bool includeTransactionInfo, AdapterFilter adapterFilter)
        {
            this.IncludeProvisioningInfo = includeProvisioningInfo;
            this.IncludeTransactionInfo = includeTransactionInfo;

            // A null filter means no filter, so the chained two-flag constructor ends up here with
            // an empty list.
            if (adapterFilter != null)
            {
                this.UnderlyingAdapterFilters.Add(adapterFilter);
            }
        }

        public AchAdapterRequest(bool includeProvisioningInfo,
            bool includeTransactionInfo, ICollection<AdapterFilter> adapterFilters)
        {
            this.IncludeProvisioningInfo = includeProvisioningInfo;
            this.IncludeTransactionInfo = includeTransactionInfo;

            // A null collection is treated the same as an empty one, unlike AddAdapterFilter,
            // which rejects null. If the batch exceeds 400, the returned error is ignored and no
            // filters are kept.
            if (adapterFilters != null)
            {
                this.AddAdapterFilter(adapterFilters);
            }
        }

        #endregion Constructors and Destructor

        #region Public Methods and Operators

        /// <summary>
        /// <para>
        /// AdapterFilters.
        /// </para>
        /// <note>
        /// Currently the ONLY AdapterFilter collection that is supported
        /// is the APS ("Air Provider System") collection.
        /// </note>
        /// </summary>
        public ReadOnlyCollection<AdapterFilter> AdapterFilters
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AdapterFilter>(ref _underlyingAdapterFilters, ref _readOnlyAdapterFilters);

                return _readOnlyAdapterFilters;
            }
        }

        public bool IncludeProvisioningInfo { get; internal set; }

        public bool IncludeTransactionInfo { get; internal set; }

        /// <summary>
        /// A filter that will be applied to the request.
        /// </summary>
        /// <param name="adapterFilter">Filter that will be added.</param>
        public string AddAdapterFilter(AdapterFilter adapterFilter)
        {
            Verify.ArgumentIsNotNull("adapterFilter", adapterFilter);

            // The check adds 1 to the current count against the 400 cap. If it fails, the filter
            // is not added and the message is returned.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAdapterFilters,
                string.Empty, "AdapterFilter", 1, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingAdapterFilters.Add(adapterFilter);
            }

            return errors;
        }

        /// <summary>
        /// Filters that will be applied to the request.
        /// </summary>
        /// <param name="adapterFilters">Filter that will be added.</param>
        public string AddAdapterFilter(ICollection<AdapterFilter> adapterFilters)
        {
            Verify.ArgumentIsNotNull("adapterFilters", adapterFilters);

            // The whole batch either fits under 400 together with the existing filters or is
            // rejected entirely.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAdapterFilters,
                string.Empty, "AdapterFilter", adapterFilters.Count, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingAdapterFilters.AddRange(adapterFilters);
            }

            return errors;
        }

        #endregion Methods
    }
}
