/*
 * Converts between PassengerType and three-letter passenger codes; ToPassengerType also accepts
 * the aliases "AD" for adults and "CNN" for children. ToCode writes "ADT" for Adult,
 * PassengerTypeCode, Unknown and any unlisted value, so all of those parse back as Adult.
 */
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public class PassengerTypeConverter
    {
        #region CONSTANTS

        private const string _adultCodeAD = "AD";
        private const string _adultCode = "ADT";
        private const string _childCode = "CHD";
        private const string _infantCode = "INF";
        private const string _seniorCode = "SRC";
        private const string _InclusiveTourTypeCode = "ITX";
        private const string _accChild = "CNN";

        #endregion

        #region METHODS

        /// <summary>
        /// The output is always one of "ADT", "CHD", "INF", "SRC" or "ITX"; the aliases are never
        /// written.
        /// </summary>
        public static string ToCode(PassengerType passengerType)
        {
            switch (passengerType)
            {
                case PassengerType.Adult:
                    return _adultCode;

                case PassengerType.Child:
                    return _childCode;

                case PassengerType.Infant:
                    return _infantCode;

                case PassengerType.Senior:
                    return _seniorCode;
                case PassengerType.PassengerTypeCode:
                    return _adultCode;
                case PassengerType.InclusiveTourType:
                    return _InclusiveTourTypeCode;
                case PassengerType.Unknown:
                    return _adultCode;
                default:
                    return _adultCode;
            }
        }

        public static PassengerType ToPassengerType(string passengerTypeCode)
        {
            // Matching is exact and case-sensitive, and null matches no case, so "adt", null and
            // "" all give Unknown.
            switch (passengerTypeCode)
            {
                case _adultCodeAD:
                case _adultCode:
                    return PassengerType.Adult;

                case _childCode:
                case _accChild:
                    return PassengerType.Child;

                case _infantCode:
                    return PassengerType.Infant;

                case _seniorCode:
                    return PassengerType.Senior;

                case _InclusiveTourTypeCode:
                    return PassengerType.InclusiveTourType;

                // Unknown is returned instead of an error, and it re-encodes as "ADT", so an
                // unrecognized code becomes an adult on a round trip.
                default:
                    return PassengerType.Unknown;
            }
        }

        #endregion
    }
}
