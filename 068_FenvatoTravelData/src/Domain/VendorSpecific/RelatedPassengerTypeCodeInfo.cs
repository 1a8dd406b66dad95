using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information relevant to a particular type code defined by the current selling service source,
    /// that is related to the main passenger type code.
    /// </summary>
    public class RelatedPassengerTypeCodeInfo
    {
        /// <summary>
        /// Initializes a <see cref="RelatedPassengerTypeCodeInfo"/> instance.
        /// </summary>
        /// <param name="type">
        /// Defines the particular passenger type code.
        /// </param>
        /// <param name="isRequired">
        /// Indicates whether an instance of this related passenger type code is required to be
        /// associated with an instance of the main passenger type code. If 'true', an instance of
        /// this passenger type code is required to be associated with an instance of the main passenger
        /// type code; otherwise, it is optional to include this related passenger type code.
        /// </param>
        public RelatedPassengerTypeCodeInfo(PassengerType type, bool isRequired)
        {
            // This constructor leaves LimitType and UpperLimit null, which is distinct from
            // LimitType.Unlimited.
            Type = type;
            IsRequired = isRequired;
        }

        /// <summary>
        /// Initializes a <see cref="RelatedPassengerTypeCodeInfo"/> instance.
        /// </summary>
        /// <param name="type">
        /// Defines the particular passenger type code.
        /// </param>
        /// <param name="isRequired">
        /// Indicates whether an instance of this related passenger type code is required to be
        /// associated with an instance of the main passenger type code. If 'true', an instance of
        /// this passenger type code is required to be associated with an instance of the main passenger
        /// type code; otherwise, it is optional to include this related passenger type code.
        /// </param>
        /// <param name="limitType">
        /// Defines how the value of the upper limit, present in the UpperLimit property, is interpreted.
        /// </param>
        /// <param name="upperLimit">
        /// Identifies the limit of how many of the related passenger type codes may be associated with
        /// an instance of the main passenger type code. This limit is interpreted based on the LimitType
        /// property; if LimitType is LimitType.Unlimited, then the limit is not evaluated.
        /// </param>
        public RelatedPassengerTypeCodeInfo(PassengerType type, bool isRequired, LimitType limitType, double upperLimit)
        {
            Type = type;
            IsRequired = isRequired;
            // The limit and its interpretation are set together, so a non-null UpperLimit always
            // has a LimitType; the double is stored unchecked, including negative or fractional
            // values.
            LimitType = limitType;
            UpperLimit = upperLimit;
        }

        /// <summary>
        /// Defines the particular type of passenger.
        /// </summary>
        public PassengerType Type { get; private set; }

        /// <summary>
        /// Indicates how the value of the upper limit, present in the UpperLimit property, is interpreted.
        /// </summary>
        public LimitType? LimitType { get; private set; }

        /// <summary>
        /// Indicates whether an instance of this related passenger type code is required to be
        /// associated with an instance of the main passenger type code. If 'true', then an instance of
        /// this passenger type code is required to be associated with an instance of the main passenger
        /// type code; otherwise, it is optional to include this related passenger type code.
        /// </summary>
        public bool IsRequired { get; private set; }

        /// <summary>
        /// Identifies the upper limit of how many of the related passenger type codes may be associated with
        /// an instance of the main passenger type code. This limit is interpreted based on the LimitType
        /// property; if LimitType is LimitType.Unlimited, then the limit is not evaluated.
        /// </summary>
        public double? UpperLimit { get; private set; }
    }
}
