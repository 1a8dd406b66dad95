/*
 * Maps a service type name, compared in lower case, to ServiceType: "agent" gives Flight,
 * "carrier" gives Merchandise, "consumer" gives Ticket, and anything else gives Flight.
 */
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Converters
{
    public static class ServiceTypeConverter
    {
        public static ServiceType ToServiceType(string serviceTypeValue)
        {
            if (string.IsNullOrEmpty(serviceTypeValue))
            {
                // The replacement "F" matches no case, so empty input also ends as Flight.
                serviceTypeValue = "F";
            }

            switch (serviceTypeValue.ToLower())
            {
                case "agent":
                    return ServiceType.Flight;
                case "carrier":
                    return ServiceType.Merchandise;
                case "consumer":
                    return ServiceType.Ticket;
                default:
                    return ServiceType.Flight;
            }
        }
    }
}
