namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Response
{
  /// <summary>
  /// Interface ICardType
  /// </summary>
  public interface ICardType
  {
    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    /// <value>The code.</value>
    string Code { get; set; }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    string Description { get; set; }
  }
}
