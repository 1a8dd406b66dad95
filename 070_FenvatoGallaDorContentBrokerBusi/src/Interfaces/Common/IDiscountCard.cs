namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    public interface IDiscountCard
    {
        /// <summary>
        /// Card code (generally9
        /// </summary>
        DiscountCardCode Code { get; }

        /// <summary>
        /// Reference to discount card on search (generally)
        /// </summary>
        string Reference { get; }
    }
}
