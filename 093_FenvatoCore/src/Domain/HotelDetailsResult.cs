using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain.HotelDetails
{
    /// <summary>
    /// The outcome of loading hotel details: the hotels by identifier, or a failure message.
    /// </summary>
    public class HotelDetailsResult
    {
        public HotelDetailsResult(IDictionary<IHotelIdentifier, HotelInfo> details, bool success, string failureMessage = null)
        {
            Details = details;
            Success = success;
            FailureMessage = failureMessage;
        }

        public IDictionary<IHotelIdentifier, HotelInfo> Details { get; }
        public bool Success { get; }
        public string FailureMessage { get; }
    }
}
