using Fenvato.Rail.RCH;
using Fenvato.Rail.RCS.Credentials;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request
{
  /// <summary>
  /// Interface IRequestIBookTicketingDTO
  /// </summary>
  public interface IRequestIBookTicketingDTO
  {
    /// <summary>
    /// Gets or sets the request.
    /// </summary>
    /// <value>The request.</value>
    RailBookAPIRequestRailBookRQ Request { get; set; }

    /// <summary>
    /// Gets or sets the security context token.
    /// </summary>
    /// <value>The security context token.</value>
    string SecurityContextToken { get; set; }

    /// <summary>
    /// Gets or sets the session token.
    /// </summary>
    /// <value>The session token.</value>
    string SessionToken { get; set; }

    /// <summary>
    /// Gets or sets the RCS credentials.
    /// </summary>
    /// <value>The RCS credentials.</value>
    Credentials RCSCredentials { get; set; }
  }
}
