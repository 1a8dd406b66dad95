using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.RCS
{
  /// <summary>
  /// Interface IRequestBookingModel
  /// </summary>
  public interface IRequestBookingModel : IBaseRequest
  {
    /// <summary>
    /// Gets or sets the confirmation number.
    /// </summary>
    /// <value>The confirmation number.</value>
    string ConfirmationNumber { get; set; }
  }
}
