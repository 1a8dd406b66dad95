/*
 * Fetches TripAdvisor reviews through the base access class, wraps each entity in a
 * TripAdvisorReview, and rewrites its rating image link from .svg to .png.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Services.Interfaces;
using Fenvato.SmartpointClient.Models.TripAdvisor;
using Fenvato.TripAdvisor.JsonClient;

namespace Fenvato.SmartpointClient.Services
{
    public class TripAdvisorClient : TripAdvisorAccess, ITripAdvisorClient
    {
        /// <summary>
        /// Get reviews using location.
        /// </summary>
        /// <param name="location">HotelCode.</param>
        public List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location)
        {
            var entities = base.GetReviewsTripAdvisorByLocation(location);
            // A null result from the base call stays null through both steps and is returned as
            // null.
            var tripAdvisors = entities?.Select(t => new TripAdvisorReview(t)).ToList<ITripAdvisorReview>();

            tripAdvisors?.ForEach(t =>
            {
                // Every ".svg" occurrence in the link is replaced, not just a trailing extension.
                t.ratingImageUrl = t.ratingImageUrl.Replace(".svg", ".png");
            });

            return tripAdvisors;
        }
    }
}
