using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;
using Verify = Fenvato.TravelData.Helpers.Verify;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information relevant to a particular type code defined by the current selling service source.
    /// </summary>
    public class PassengerTypeCodeInfo
    {
        private ReadOnlyCollection<RelatedPassengerTypeCodeInfo> _readOnlyRelatedPassengerTypeCodeInfos;
        private List<RelatedPassengerTypeCodeInfo> _underlyingRelatedPassengerTypeCodeInfos;

        private List<RelatedPassengerTypeCodeInfo> UnderlyingRelatedPassengerTypeCodeInfos
        {
            // The related types list is created lazily and stays empty until
            // AddRelatedPassengerTypeCodeInfo succeeds.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRelatedPassengerTypeCodeInfos, ref _readOnlyRelatedPassengerTypeCodeInfos); return _underlyingRelatedPassengerTypeCodeInfos; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PassengerTypeCodeInfo" /> class.
        /// </summary>
        /// <param name="type">
        /// Defines the particular passenger type code.
        /// </param>
        /// <param name="maximum">
        /// Maximum number allowed of passengers of this passenger type code.
        /// </param>
        public PassengerTypeCodeInfo(PassengerType type, int maximum)
        {
            // Maximum is stored without range checks; the age limits stay null until the Set
            // methods are called.
            Type = type;
            Maximum = maximum;
        }
     

        /// <summary>
        /// Defines the particular type of passenger.
        /// </summary>
        public PassengerType Type { get; private set; }

        /// <summary>
        /// Defines the maximum number of passengers allowed overall for this passenger type code. 
        /// For example, if adults defines a maximum of"9" and infants a maximum of "2", adults and
        /// infants can total 9 for any given itinerary.
        /// </summary>
        public int Maximum { get; private set; }

        /// <summary>
        /// Returns the age or date of birth requirement type applied to the PassengerTypeCodeInfo.
        /// </summary>
        public AgeOrDateOfBirthRequirementType? AgeOrDateOfBirthRequirementType { get; internal set; }

        /// <summary>
        /// Defines the lower age requirement. As defined by LowerAgeTimeUnit when LowerAgeLimit is greater than 0,
        /// the value must be greater than or equal to LowerAgeLimit.
        /// </summary>
        public int? LowerAgeLimit { get; private set; }

        /// <summary>
        /// Returns the time unit for the lower age requirement (LowerAgeLimit), when specified.
        /// </summary>
        public TimeUnitType? LowerAgeTimeUnit { get; private set; }

        /// <summary>
        /// Read-only collection of related passenger types.
        /// </summary>
        public ReadOnlyCollection<RelatedPassengerTypeCodeInfo> RelatedPassengerTypes
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRelatedPassengerTypeCodeInfos, ref _readOnlyRelatedPassengerTypeCodeInfos); return _readOnlyRelatedPassengerTypeCodeInfos; }
        }

        /// <summary>
        /// Defines the upper age requirement. It is specified in terms of the number of days, weeks, months, or years, the given person is deemed to be of that type on the defined day.
        /// </summary>
        /// <remarks>As defined by UpperAgeTimeUnit when UpperAgeLimit is greater than 0,
        /// the value must be less than UpperAgeLimit</remarks>
        public int? UpperAgeLimit { get; private set; }

        /// <summary>
        /// Returns the time unit for the upper age requirement (UpperAgeLimit), when specified.
        /// </summary>
        public TimeUnitType? UpperAgeTimeUnit { get; private set; }


        /// <summary>
        /// This sets the lower age limit and the time unit for the lower age limit used while calculating the Age enumeration.
        /// </summary>
        /// <remarks> 
        /// It is specified in terms of the number of days, weeks, months, or years, the given person is deemed to be of that type on the defined day.
        /// As defined by TimeUnitType when LowerAgeLimit is greater than 0, the value must be greater than or equal to LowerAgeLimit.
        /// </remarks>
        /// <param name="lowerAgeLimit"></param>
        /// <param name="timeUnitType"></param>
        public void SetLowerAgeLimit(int lowerAgeLimit, TimeUnitType timeUnitType)
        {
            // The limit and its unit are always set together, so a non-null LowerAgeLimit always
            // has a unit; negative values are not rejected.
            LowerAgeLimit = lowerAgeLimit;
            LowerAgeTimeUnit = timeUnitType;
        }

        /// <summary>
        /// Sets the UpperAgeLimit and the time unit for the upper age limit. 
        /// </summary>
        /// <remarks>
        /// It is specified in terms of the number of days, weeks, months, or years, the given person is deemed to be of that type on the defined day.
        /// As defined by UpperAgeTimeUnit when UpperAgeLimit is greater than 0, the value must be less than UpperAgeLimit
        /// </remarks>
        /// <param name="upperAgeLimit"></param>
        /// <param name="timeUnitType"></param>
        public void SetUpperAgeLimit(int upperAgeLimit, TimeUnitType timeUnitType)
        {
            // Nothing here checks the upper limit against the lower one, so an upper limit below
            // the lower limit is stored as given.
            UpperAgeLimit = upperAgeLimit;
            UpperAgeTimeUnit = timeUnitType;
        }

        /// <summary>
        /// Adds a <see cref="RelatedPassengerTypeCodeInfo" /> associated with the particular passenger type code as related passengers for the
        /// current selling service source.
        /// </summary>
        /// <param name="relatedPassenger">
        /// Instance of <see cref="RelatedPassengerTypeCodeInfo" /> containing containing information relevant to a particular related passenger type code.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of related passenger type codes. If string.Empty, 
        /// the number of related passenger type codes is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddRelatedPassengerTypeCodeInfo(RelatedPassengerTypeCodeInfo relatedPassenger)
        {
            Verify.ArgumentIsNotNull("relatedPassenger", relatedPassenger);

            // This uses the same all-or-nothing count check with a cap of 400 as the other
            // collections in this area.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingRelatedPassengerTypeCodeInfos, string.Empty, "RelatedPassengerTypeCodeInfo",
                                                                                1, 400);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingRelatedPassengerTypeCodeInfos.Add(relatedPassenger);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of <see cref="RelatedPassengerTypeCodeInfo" /> associated with the particular passenger type code as
        /// related passengers for the current selling service source.
        /// </summary>
        /// <param name="relatedPassengers">
        /// Collection of <see cref="RelatedPassengerTypeCodeInfo" /> containing information relevant to multiple related passenger type code.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of related passenger type codes. If string.Empty, 
        /// the number of related passenger type codes is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddRelatedPassengerTypeCodeInfo(ICollection<RelatedPassengerTypeCodeInfo> relatedPassengers)
        {
            Verify.ArgumentIsNotNull("relatedPassengers", relatedPassengers);

            // The full count of the incoming collection is checked before AddRange, so a batch
            // that would pass 400 is not added at all.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingRelatedPassengerTypeCodeInfos, string.Empty, "RelatedPassengerTypeCodeInfo",
                                                                                relatedPassengers.Count, 400);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingRelatedPassengerTypeCodeInfos.AddRange(relatedPassengers);
            }

            return returnMessage;
        }
    }
}
