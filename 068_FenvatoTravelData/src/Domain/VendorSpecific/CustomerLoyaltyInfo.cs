using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents customer loyalty information
    /// </summary>
    /// <remarks>
    /// CustomerLoyaltyInfo is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class CustomerLoyaltyInfo
    {
        private const int _maximumCustomerLoyaltyPrograms = 400;

        /// <summary>
        /// Create a new customer loyalty object
        /// </summary>
        /// <param name="customerLoyaltySupported">Determines if customer loyalty is required</param>
        public CustomerLoyaltyInfo(bool customerLoyaltySupported)
        {
            // This constructor leaves the program list empty; it is created lazily on first
            // access.
            CustomerLoyaltySupported = customerLoyaltySupported;
        }

        /// <summary>
        /// Create a new customer loyalty object
        /// </summary>
        /// <param name="customerLoyaltySupported">Determines if customer loyalty is required</param>
        /// <param name="loyaltyPrograms">Information about the customer loyalty program</param>
        public CustomerLoyaltyInfo(bool customerLoyaltySupported, ICollection<CustomerLoyaltyProgram> loyaltyPrograms)
        {
            Verify.ArgumentIsNotNull<ICollection<CustomerLoyaltyProgram>>("loyaltyPrograms", loyaltyPrograms);

            CustomerLoyaltySupported = customerLoyaltySupported;
            // The returned error is ignored, so more than 400 programs in the constructor leaves
            // the list empty without an exception.
            AddCustomerLoyaltyProgram(loyaltyPrograms);
        }

        private List<CustomerLoyaltyProgram> _underlyingCustomerLoyaltyPrograms;
        private List<CustomerLoyaltyProgram> UnderlyingCustomerLoyaltyPrograms
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCustomerLoyaltyPrograms, ref _readOnlyCustomerLoyaltyPrograms);
                return _underlyingCustomerLoyaltyPrograms;
            }
        }

        private ReadOnlyCollection<CustomerLoyaltyProgram> _readOnlyCustomerLoyaltyPrograms;

        /// <summary>
        /// Information about the customer loyalty programs
        /// </summary>
        /// <remarks>
        /// Read only when retrieved from the provider
        /// </remarks>
        public ReadOnlyCollection<CustomerLoyaltyProgram> CustomerLoyaltyPrograms
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCustomerLoyaltyPrograms, ref _readOnlyCustomerLoyaltyPrograms);
                return _readOnlyCustomerLoyaltyPrograms;
            }
        }

        /// <summary>
        /// Indicates whether customer loyalty is supported by an adapter        
        /// </summary>
        /// <remarks>
        /// Read-only when retrieved from the provider        
        /// </remarks>
        public bool CustomerLoyaltySupported { get; private set; }

        /// <summary>
        /// Add a customer loyalty program to the object
        /// </summary>
        /// <param name="loyaltyProgram">A customer loyalty program to add</param>
        /// <returns>an error message, or empty if no error</returns>
        public string AddCustomerLoyaltyProgram(CustomerLoyaltyProgram loyaltyProgram)
        {
            Verify.ArgumentIsNotNull<CustomerLoyaltyProgram>("loyaltyProgram", loyaltyProgram);

            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingCustomerLoyaltyPrograms, string.Empty, "CustomerLoyaltyProgram", 1, _maximumCustomerLoyaltyPrograms);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingCustomerLoyaltyPrograms.Add(loyaltyProgram);
            }

            return result;
        }

        /// <summary>
        /// Add a collection of customer loyalty programs to the object
        /// </summary>
        /// <param name="loyaltyPrograms">A collection of customer loyalty programs to add</param>
        /// <returns>an error message, or empty if no error</returns>
        public string AddCustomerLoyaltyProgram(ICollection<CustomerLoyaltyProgram> loyaltyPrograms)
        {
            Verify.ArgumentIsNotNull<ICollection<CustomerLoyaltyProgram>>("loyaltyPrograms", loyaltyPrograms);

            // All or nothing: the batch is added only if the total stays within the limit; null
            // items inside the batch are not checked.
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingCustomerLoyaltyPrograms, string.Empty, "CustomerLoyaltyProgram", loyaltyPrograms.Count, _maximumCustomerLoyaltyPrograms);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingCustomerLoyaltyPrograms.AddRange(loyaltyPrograms);
            }

            return result;
        }
    }
}
