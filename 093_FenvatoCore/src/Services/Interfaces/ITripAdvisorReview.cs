/*
 * Review record whose fields are all strings, including rating and published date, so numeric and
 * date values arrive unparsed.
 */
namespace Fenvato.Core.Services.Interfaces
{
    public interface ITripAdvisorReview
    {
        string Id { get; set; }
        string location_id { get; set; }
        string published_date { get; set; }
        string rating { get; set; }
        string ratingImageUrl { get; set; }
        string text { get; set; }
        string title { get; set; }
    }
}
