namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// A string comming from a GDS that can include Unicode characters and is language dependent
    /// (RCH 2.8 ServiceType)
    /// </summary>
    public interface IFreeText
    {
        /// <summary>
        /// The free text that is supplied from the GDS
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// The language of the value. Follows the ISO 639-1 standard.
        /// </summary>
        string Lang { get; set; }
    }
}
