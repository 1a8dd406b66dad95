/*
 * Fetches a location's reviews and summary data from the TripAdvisor partner API. Each method puts
 * the location into a URL template, runs a GET request through a new RestSharp client, and reads
 * the response body with Newtonsoft.Json. Any exception raised while fetching or parsing is
 * wrapped in a TripAdvisorException that names the location.
 */
namespace Fenvato.DataServices.TripAdvisor
{
  using System;
  using Core;
  using Core.Domain;
  using Core.Interfaces.Hub;
  using Core.Services.Interfaces;
  using Models;
  using Newtonsoft.Json;
  using RestSharp;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  public class TripAdvisorClient : ITripAdvisorProvider
  {
    private const string TripAdvisorApiFullDetailsUri = "http://api.tripadvisor.com/api/partner/2.0/location/{0}?key=YOUR_TRIPADVISOR_API_KEY";
    private const string TripAdvisorApiReviewsUri = "http://api.tripadvisor.com/api/partner/2.0/location/{0}/reviews?key=YOUR_TRIPADVISOR_API_KEY";

    public List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location)
    {
      try{
        // The location goes into the path as given. For example, "123" gives a path ending in
        // /location/123/reviews.
        var url = string.Format(TripAdvisorApiReviewsUri, location);
        var reviews = JsonConvert.DeserializeObject<TripAdvisorReviewData>(
               new RestClient
               {
                   Encoding = Encoding.UTF8,
                   BaseUrl = new Uri(url)
               }
               .Execute(new RestRequest())
               .Content)
               .Data
               .OfType<ITripAdvisorReview>()
               .ToList();
        reviews?.ForEach(t =>
                         {
                           // Switches image links from SVG to PNG, so ".../4.5.svg" becomes
                           // ".../4.5.png". A null link stays null.
                           t.ratingImageUrl = t.ratingImageUrl?.Replace(".svg", ".png");
                         });
        return reviews;
      }
      catch (Exception exception)
      {
        throw new TripAdvisorException("Failed to get last reviews for location = " + location + ". See inner exception.",
        exception);
      }
    }

    public ITripAdvisorData GetTripAdvisorDataByLocation(string location)
    {
      try
      {
        var url = string.Format(TripAdvisorApiFullDetailsUri, location);
        
        return JsonConvert.DeserializeObject<TripAdvisorData>(
               new RestClient
               {
                     Encoding = Encoding.UTF8,
                     BaseUrl = new Uri(url)
               }
               .Execute(new RestRequest())
               .Content);
      }
      catch (Exception exception)
      {
        throw new TripAdvisorException("Failed to get last reviews for location = " + location + ". See inner exception.",
        exception);
      }
    }

    /// <summary>
    /// This value is fixed and marks this client as the TripAdvisor provider.
    /// </summary>
    public ProviderType ProviderType { get; } = ProviderType.TripAdvisor;
  }
}
