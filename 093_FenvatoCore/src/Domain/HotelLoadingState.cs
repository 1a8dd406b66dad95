namespace Fenvato.Core.Domain
{
    /// <summary>
    /// What has been loaded for a hotel so far.
    /// </summary>
    public class HotelLoadingState
    {
        public bool DetailsLoaded { get; set; }
    }
}
