using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents a participant in the travel data service
    /// </summary>
    /// <remarks>
    /// Adapter is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class Adapter
    {
        private const int _maximumAirlineInfoCodes = 400;

        /// <summary>
        /// Create a new adapter
        /// </summary>
        /// <param name="airlineInfo">The related airline code that defines the affected airlines</param>
        /// <param name="code">The unique code that identifies the adapter</param>
        /// <param name="displayName">The human-readable display name for the adapter</param>
        /// <param name="type">Type of adapter</param>
        public Adapter(AirlineInfo airlineInfo, string code, string displayName, AdapterType type)
            : this(new Collection<AirlineInfo>(), code, displayName, type, null, null)
        {
            // The chained constructor has already run with an empty list, so this check and add
            // happen after validation of code and displayName.
            Verify.ArgumentIsNotNull<AirlineInfo>("airlineInfo", airlineInfo);
            AddAirlineInfo(airlineInfo);
        }

        /// <summary>
        /// Create a new adapter
        /// </summary>
        /// <param name="airlineInfos">The list of airline codes related to this adapter that define the affected airlines</param>
        /// <param name="code">The unique code that identifies the adapter</param>
        /// <param name="displayName">The human-readable display name for the adapter</param>
        /// <param name="type">Type of adapter</param>
        public Adapter(ICollection<AirlineInfo> airlineInfos, string code, string displayName, AdapterType type)
            : this(airlineInfos, code, displayName, type, null, null)
        {
        }

        /// <summary>
        /// Create a new adapter
        /// </summary>
        /// <param name="airlineInfos">The list of airline codes related to this adapter that define the affected airlines</param>
        /// <param name="code">The unique code that identifies the adapter</param>
        /// <param name="displayName">The human-readable display name for the adapter</param>
        /// <param name="type">Type of adapter</param>
        /// <param name="provisioningInfo">Provisioning information related to this adapter</param>
        /// <param name="transactionInfo">Transaction information related to this adapter</param>
        public Adapter(ICollection<AirlineInfo> airlineInfos, string code, string displayName, AdapterType type, ProvisioningInfo provisioningInfo, TransactionInfo transactionInfo)
        {
            Verify.ArgumentIsNotNull<ICollection<AirlineInfo>>("airlineInfos", airlineInfos);
            Verify.ArgumentIsNotNullOrEmpty("code", code);
            Verify.ArgumentIsNotNullOrEmpty("displayName", displayName);

            // Validation failure is turned into an exception here, so a constructed adapter always
            // satisfies the count limit and the single primary airline rule.
            var result = AddAirlineInfo(airlineInfos);
            if (!string.IsNullOrEmpty(result))
            {
                throw new ArgumentException(result);
            }

            Code = code;
            DisplayName = displayName;
            Type = type;

            ProvisioningInfo = provisioningInfo;
            TransactionInfo = transactionInfo;

            // Product is fixed for every adapter and has no setter outside the class.
            Product = "ACH";
        }

        /// <summary>
        /// The unique code that identifies the adapter
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// The human-readable display name for the adapter
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// The product that the adapter is intended for
        /// </summary>
        public string Product { get; private set; }

        /// <summary>
        /// Type of adapter
        /// </summary>
        public AdapterType Type { get; private set; }

        // Support two settings, one with a backing list, and one with a read-only list. Any call to get returns the read-only list
        private List<AirlineInfo> _underlyingAirlineInfos;
        /// <summary>
        /// Both the list and its read-only view are created lazily on first access; the read-only
        /// view wraps this list, so adds through it are visible in AirlineInfos.
        /// </summary>
        private List<AirlineInfo> UnderlyingAirlineInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirlineInfos, ref _readOnlyAirlineInfos);
                return _underlyingAirlineInfos;
            }
        }

        private ReadOnlyCollection<AirlineInfo> _readOnlyAirlineInfos;
        public ReadOnlyCollection<AirlineInfo> AirlineInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirlineInfos, ref _readOnlyAirlineInfos);
                return _readOnlyAirlineInfos;
            }
        }

        /// <summary>
        /// Provisioning information related to this adapter
        /// </summary>
        public ProvisioningInfo ProvisioningInfo { get; internal set; }

        /// <summary>
        /// Transaction information related to this adapter
        /// </summary>
        public TransactionInfo TransactionInfo { get; internal set; }

        /// <summary>
        /// Add an airline code to the adapter
        /// </summary>
        /// <param name="airlineInfo">airline code to add to the adapter</param>
        /// <returns>an error message if a violation in the underlying airline codes is detected, otherwise no error message</returns>
        public string AddAirlineInfo(AirlineInfo airlineInfo)
        {
            Verify.ArgumentIsNotNull<AirlineInfo>("airlineInfo", airlineInfo);

            // The limit check runs before the primary check, so a full adapter reports the count
            // error even when the airline would also break the primary rule.
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirlineInfos, string.Empty, "AirlineInfo", 1, _maximumAirlineInfoCodes);
            if (string.IsNullOrEmpty(result))
            {
                result = ValidateCanAddAirline(airlineInfo);
                if (string.IsNullOrEmpty(result))
                {
                    UnderlyingAirlineInfos.Add(airlineInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Add a collection of airline codes to the adapter
        /// </summary>
        /// <param name="airlineInfos">a collection of airline codes to add to the adapter</param>
        /// <returns>an error message if a violation in the underlying airline codes is detected, otherwise no error message</returns>
        public string AddAirlineInfo(ICollection<AirlineInfo> airlineInfos)
        {
            Verify.ArgumentIsNotNull("airlineInfos", airlineInfos);

            // The whole batch is counted up front: with 399 airlines stored, a batch of 2 is
            // rejected entirely rather than partly added.
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirlineInfos, string.Empty, "AirlineInfo", airlineInfos.Count, _maximumAirlineInfoCodes);
            if (string.IsNullOrEmpty(result))
            {
                // Each item is checked against airlines already stored and against earlier items
                // in the same batch, so at most one primary airline is kept.
                AirlineInfo batchPrimary = null;
                foreach (var airlineInfo in airlineInfos)
                {
                    result = ValidateCanAddAirline(airlineInfo);
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                    if (airlineInfo.IsPrimary)
                    {
                        if (batchPrimary != null)
                        {
                            return string.Format("Cannot add airlineInfo with code '{0}' that is indicated to be the primary airline because another airlineInfo with code '{1}' is already in the adapter and marked as the primary airline.", airlineInfo.Code, batchPrimary.Code);
                        }
                        batchPrimary = airlineInfo;
                    }
                }
                // Nothing is added until every item passes, so a failure leaves the list
                // unchanged.
                UnderlyingAirlineInfos.AddRange(airlineInfos);
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when the airline may be added, otherwise the error message.
        /// </summary>
        private string ValidateCanAddAirline(AirlineInfo airlineInfo)
        {
            // Ensure there isn't already a premary airline defined
            if (airlineInfo.IsPrimary)
            {
                var existingPrimaryAirline = GetPrimaryAirline();
                if (!string.IsNullOrEmpty(existingPrimaryAirline))
                {
                    return string.Format("Cannot add airlineInfo with code '{0}' that is indicated to be the primary airline because another airlineInfo with code '{1}' is already in the adapter and marked as the primary airline.", airlineInfo.Code, existingPrimaryAirline);
                }
            }

            return string.Empty;
        }

        private string GetPrimaryAirline()
        {
            // Returns the first primary airline's code; the add methods keep at most one primary.
            var primaryAirline = AirlineInfos.Cast<AirlineInfo>().Where(airline => airline.IsPrimary).FirstOrDefault();
            if (primaryAirline != null)
            {
                return primaryAirline.Code;
            }
            return string.Empty;
        }
    }
}
