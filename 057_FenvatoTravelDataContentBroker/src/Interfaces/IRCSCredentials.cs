namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    /// <summary>
    /// Credentials for the rail content service.
    /// </summary>
    public interface IRCSCredentials : IBaseCredentials
    {
    }
}
