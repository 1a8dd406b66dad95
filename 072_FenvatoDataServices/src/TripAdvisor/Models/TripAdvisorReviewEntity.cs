/*
 * One review read from JSON, with every field kept as a string. Both image URL properties share a
 * single stored value.
 */
namespace Fenvato.DataServices.TripAdvisor.Models
{
  using Core.Services.Interfaces;

  public class TripAdvisorReviewEntity : ITripAdvisorReview
  {
    public string Id { get; set; }

    public string location_id { get; set; }

    public string published_date { get; set; }

    public string rating { get; set; }

    public string rating_Image_Url { get; set; }

    public string text { get; set; }

    public string title { get; set; }

    /// <summary>
    /// This is another name for rating_Image_Url, so writing either property changes both.
    /// </summary>
    public string ratingImageUrl {
      get
      {
        return this.rating_Image_Url;
      }
      set
      {
        this.rating_Image_Url = value;
      }
    }
  }
}
