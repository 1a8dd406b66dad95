namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    public interface IFareItem
    {
        /// <summary>
        /// Referenced fare
        /// </summary>
        Fare Fare { get; }
        
        /// <summary>
        /// Fare multiplier
        /// </summary>
        int Quantity { get; }   

        /// <summary>
        /// Whether the element has been chosen to form part of the offer or not
        /// </summary>
        bool Optional { get; }

        /// <summary>
        /// Identifies this fare item as a unique fare item within the offer. This identifier must remain
        /// constant if a Fare Item is added or removed from an offer. (RCH 2.14.5.3.7.4)
        /// </summary>
        string UID { get; }
    }
}
