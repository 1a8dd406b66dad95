namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    /// <summary>
    /// One customer loyalty program associated with a traveler in the trip.
    /// </summary>
    public interface ICustLoyalty: IOperationModel
    {
        /// <summary>
        /// Customer Loyalty code
        /// </summary>
        DiscountCardCode ProgramID { get; }

        /// <summary>
        /// A code has been assigned by travel supplier as identification of the travel program.
        /// </summary>
        string MembershipID { get; }
    }
}
