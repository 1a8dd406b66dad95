namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// The search a content provider shops for (IContentProvider.Shop).
    /// </summary>
    public class SearchParams
    {
    }
}
