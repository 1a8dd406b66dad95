/*
 * Provider that returns TripAdvisor reviews and summary rating data for a location string.
 */
using System.Collections.Generic;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface ITripAdvisorProvider : IProvider
    {
        List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location);
        ITripAdvisorData GetTripAdvisorDataByLocation(string location);

    }
}
