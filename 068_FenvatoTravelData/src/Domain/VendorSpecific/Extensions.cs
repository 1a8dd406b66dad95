using System.Collections.Generic;
using System.Linq;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Extensions for classes defined in the domain vendor specific namespace
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns the passenger type information by passenger type
        /// </summary>
        /// <param name="passengerTypeCodeInfos">The collection of passenger types to extract from</param>
        /// <param name="passengerType">The passenger type to find</param>     
        /// <returns>The passenger type code info if found, otherwise null</returns>
        public static PassengerTypeCodeInfo GetByPassengerTypeCode(this ICollection<PassengerTypeCodeInfo> passengerTypeCodeInfos, PassengerType passengerType)
        {
            // SingleOrDefault throws if two entries share the passenger type, and returns null
            // when none match.
            return passengerTypeCodeInfos.Cast<PassengerTypeCodeInfo>().Where(passengerTypeCodeInfo => passengerTypeCodeInfo.Type == passengerType).SingleOrDefault();
        }
    }
}
