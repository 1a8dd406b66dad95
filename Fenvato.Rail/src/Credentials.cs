namespace Fenvato.Rail.RCS.Credentials
{
    /// <summary>
    /// The credentials a request to the rail content service is sent with.
    /// </summary>
    public class Credentials
    {
    }
}
