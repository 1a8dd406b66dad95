using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response
{
  /// <summary>
  /// Interface ICancelResponse
  /// </summary>
  public interface ICancelResponse
  {
    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    /// <value>The status.</value>
    string Status { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance has warnings.
    /// </summary>
    /// <value><c>true</c> if this instance has warnings; otherwise, <c>false</c>.</value>
    bool HasWarnings { get; }

    /// <summary>
    /// Gets a value indicating whether this instance has errors.
    /// </summary>
    /// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
    bool HasErrors { get; }

    /// <summary>
    /// Gets the comments.
    /// </summary>
    /// <value>The comments.</value>
    List<string> Comments { get; }

    /// <summary>
    /// Gets a value indicating whether this instance has comments.
    /// </summary>
    /// <value><c>true</c> if this instance has comments; otherwise, <c>false</c>.</value>
    bool HasComments { get; }

    /// <summary>
    /// Gets or sets the cancel information.
    /// </summary>
    /// <value>The cancel information.</value>
    CancelInfo CancelInfo { get; set; }

    /// <summary>
    /// Gets or sets the fares.
    /// </summary>
    /// <value>The fares.</value>
    IEnumerable<Fare> Fares { get; set; }

    /// <summary>
    /// Gets or sets the offers.
    /// </summary>
    /// <value>The offers.</value>
    IEnumerable<Offer> Offers { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier.
    /// </summary>
    /// <value>The unique identifier.</value>
    IEnumerable<UniqueId> UniqueId { get; set; }
  }
}
