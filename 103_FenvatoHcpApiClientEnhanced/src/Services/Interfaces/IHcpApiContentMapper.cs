/*
 * Contract for turning raw API responses into lists of HotelInfo, with one method for each kind of
 * response.
 */
using RestSharp;
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Hcp.ApiClientEnhanced.Services.Interfaces
{
    public interface IHcpApiContentMapper
    {
        List<HotelInfo> GetListHotelDetails(IRestResponse response);
        List<HotelInfo> GetListHotels(IRestResponse response);
    }
}
