using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response
{
  /// <summary>
  /// Interface IBaseResponse
  /// </summary>
  public interface IBaseResponse
  {
    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    /// <value>The status.</value>
    string Status { get; set; }

    /// <summary>
    /// Gets or sets the errors.
    /// </summary>
    /// <value>The errors.</value>
    List<string> Errors { get; set; }

    /// <summary>
    /// Gets or sets the warnings.
    /// </summary>
    /// <value>The warnings.</value>
    List<string> Warnings { get; set; }
  }
}
