/*
 * Maps a passenger type code string to a PassengerType through a case-sensitive switch: "ADT",
 * "CNN" and "INF" give Adult, Child and Infant, and any other value, including lowercase or null,
 * stays Unknown.
 */
using Fenvato.TravelData;
namespace Fenvato.ContentBrokerProxy.Helpers
{
    static public class ExtensionMethods
    {
        internal static PassengerType GetPassengerType(this string ptc)
        {
            PassengerType passengerType = PassengerType.Unknown;
            switch (ptc)
            {
                case "ADT":
                    passengerType = PassengerType.Adult;
                    break;
                case "CNN":
                    passengerType = PassengerType.Child;
                    break;
                case "INF":
                    passengerType = PassengerType.Infant;
                    break;
            }
            return passengerType;
        }
    }
}
