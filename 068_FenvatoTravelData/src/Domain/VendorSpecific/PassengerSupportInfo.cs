using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Verify = Fenvato.TravelData.Helpers.Verify;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information related to passenger validation and management to aid in the Book processing for particular vendors.
    /// </summary>
    public class PassengerSupportInfo
    {
        private ReadOnlyCollection<PassengerTypeCodeInfo> _readOnlyPassengerTypeCodeInfos;
        private List<PassengerTypeCodeInfo> _underlyingPassengerTypeCodeInfos;

        private List<PassengerTypeCodeInfo> UnderlyingPassengerTypeCodeInfos
        {
            // The list is created on first access, so the constructors can add to it without
            // creating it first.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengerTypeCodeInfos, ref _readOnlyPassengerTypeCodeInfos); return _underlyingPassengerTypeCodeInfos; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PassengerSupportInfo" /> class.
        /// </summary>
        /// <param name="maximumPassengers">
        /// Defines the maximum number of passengers allowed overall within the booking. For example, if a
        /// reservation can have no more no more than 9 passengers this value would be set to "9".
        /// </param>
        /// <param name="passenger">
        /// Instance of <see cref="PassengerTypeCodeInfo" /> containing information relevant to a particular passenger type code.
        /// </param>
        public PassengerSupportInfo(int maximumPassengers, PassengerTypeCodeInfo passenger)
        {
            Verify.ArgumentIsNotNull("passenger", passenger);

            MaximumPassengers = maximumPassengers;
            // This adds directly and skips the count check; with an empty list and a cap of 400,
            // one item cannot fail it anyway.
            UnderlyingPassengerTypeCodeInfos.Add(passenger);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PassengerSupportInfo" /> class.
        /// </summary>
        /// <param name="maximumPassengers">
        /// Defines the maximum number of passengers allowed overall within the booking. For example, if a
        /// reservation can have no more no more than 9 passengers this value would be set to "9".
        /// </param>
        /// <param name="passengers">
        /// Collection of <see cref="PassengerTypeCodeInfo" /> containing information relevant to multiple passenger type code.
        /// </param>
        public PassengerSupportInfo(int maximumPassengers, ICollection<PassengerTypeCodeInfo> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);

            MaximumPassengers = maximumPassengers;
            // The validation message is discarded, so a collection above 400 leaves PassengerTypes
            // empty without an error; MaximumPassengers is not checked against the type maximums.
            AddPassengerTypeCodeInfo(passengers);
        }

        /// <summary>
        /// Defines whether exceptions exist for the generic validation rules.  For example, if the maximum number
        /// of passengers of a particular type is three and an exception exists allowing that passenger type to have
        /// up to 9 instances. If exceptions exist, the selling service source should be used for validation.
        /// </summary>
        public bool? ExceptionsExist { get; internal set; }

        /// <summary>
        /// Defines the maximum number of passengers allowed overall within the booking. For example, if a
        /// reservation can have no more no more than 9 passengers this value would be set to "9".
        /// </summary>
        public int MaximumPassengers { get; private set; }

        /// <summary>
        /// Defines the maximum number of passenger type codes allowed in an itinerary.
        /// </summary>
        public int? MaximumPassengerTypeCodesInItinerary { get; internal set; }

        /// <summary>
        /// Specifies the one or more passenger type codes defined by the selling service source.
        /// </summary>
        public ReadOnlyCollection<PassengerTypeCodeInfo> PassengerTypes
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengerTypeCodeInfos, ref _readOnlyPassengerTypeCodeInfos); return _readOnlyPassengerTypeCodeInfos; }
        }

        /// <summary>
        /// Adds a <see cref="PassengerTypeCodeInfo" /> defining a passenger type code.
        /// </summary>
        /// <param name="passenger">
        /// Passenger <see cref="PassengerTypeCodeInfo" /> containing information relevant to a particular passenger type code.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of passenger type codes. If string.Empty, 
        /// the number of passenger type codes is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddPassengerTypeCodeInfo(PassengerTypeCodeInfo passenger)
        {
            Verify.ArgumentIsNotNull("passenger", passenger);

            // Type codes are not checked for duplicates, so the same PassengerType can appear more
            // than once.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengerTypeCodeInfos, string.Empty, "PassengerTypeCodeInfo",
                                                                                1, 400);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingPassengerTypeCodeInfos.Add(passenger);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of <see cref="PassengerTypeCodeInfo" /> types defining each distinct passenger type code.
        /// </summary>
        /// <param name="passengers">
        /// Collection of passenger <see cref="PassengerTypeCodeInfo" />, each of which contain information relevant to a particular passenger type code.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of passenger type codes. If string.Empty, 
        /// the number of passenger type codes is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddPassengerTypeCodeInfo(ICollection<PassengerTypeCodeInfo> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);

            // The check covers the count of type codes only, not MaximumPassengers or the per-type
            // Maximum values.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengerTypeCodeInfos, string.Empty, "PassengerTypeCodeInfo",
                                                                                passengers.Count, 400);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingPassengerTypeCodeInfos.AddRange(passengers);
            }

            return returnMessage;
        }
    }
}
