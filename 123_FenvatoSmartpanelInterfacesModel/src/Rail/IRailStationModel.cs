/*
 * Describes a rail station with its codes, location data, an IATACity link with validity flag, the
 * RailVendors list and a vendor-to-station-code dictionary. Lookup methods return codes and
 * descriptions per vendor, and GetStationDescription takes a list of available vendor codes. Only
 * VendorCode is settable.
 */
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface IRailStationModel
    {
        string StationCode { get; }

        string VendorCode { get; set; }

        bool IsMultiVendor { get; }

        bool IATACityValid { get; }

        string StationDescription { get; }

        string GetStationDescription(List<string> availableVendorCodes);

        bool ExistsVendorCode(string vendor);

        string GetFirstVendorCode();

        string GetFirstVendorDescription();

        string GetStationCodeByVendor(string vendor);

        string Code { get; }

        string Name { get; }

        IataLocation IATACity { get; }

        bool CityIndicator { get; }

        string CountryCode { get; }

        string StateCode { get; }

        string TimeZone { get; }

        double Latitude { get; }

        double Longitude { get; }

        string Address { get; }

        IEnumerable<RailVendor> RailVendors { get; }

        Dictionary<string, string> VendorStationCodes { get; }

        bool IsTrainlineStation { get; }
    }
}
