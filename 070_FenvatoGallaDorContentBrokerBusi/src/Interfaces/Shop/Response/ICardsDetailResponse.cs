using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Response
{
  /// <summary>
  /// Interface ICardsDetailResponse
  /// </summary>
  public interface ICardsDetailResponse
  {
    /// <summary>
    /// Gets or sets the vendor.
    /// </summary>
    /// <value>The vendor.</value>
    CardVendor Vendor { get; set; }

    /// <summary>
    /// Gets or sets the origin.
    /// </summary>
    /// <value>The origin.</value>
    CardOrigin Origin { get; set; }

    /// <summary>
    /// Gets or sets the destination.
    /// </summary>
    /// <value>The destination.</value>
    CardDestination Destination { get; set; }

    /// <summary>
    /// Gets or sets from.
    /// </summary>
    /// <value>From.</value>
    string ValidFrom { get; set; }

    /// <summary>
    /// Gets or sets to.
    /// </summary>
    /// <value>To.</value>
    string ExpirationDate { get; set; }

    /// <summary>
    /// Gets or sets the equipment.
    /// </summary>
    /// <value>The equipment.</value>
    string Equipment { get; set; }

    /// <summary>
    /// Gets or sets the class code.
    /// </summary>
    /// <value>The class code.</value>
    ClassCode ClassCode { get; set; }

    /// <summary>
    /// Gets or sets the name of the company short.
    /// </summary>
    /// <value>The name of the company short.</value>
    string CompanyShortName { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>The type.</value>
    CardType Type { get; set; }

    /// <summary>
    /// Gets or sets the reference number.
    /// </summary>
    /// <value>The reference number.</value>
    string ReferenceNumber { get; set; }
  }
}
