/*
 * Client that returns TripAdvisor reviews for a location string as a list.
 */
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.Core.Services.Interfaces
{
    public interface ITripAdvisorClient
    {
        System.Collections.Generic.List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location);
    }
}
