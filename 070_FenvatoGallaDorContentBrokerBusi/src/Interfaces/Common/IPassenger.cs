/*
 * Read-only contract for a passenger: age, passenger type code, name, contact details as
 * operation-value models, address, discount cards, loyalty programmes and seat preferences; only
 * Gender and SeatPreferences can be set through it.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;
    using Fenvato.Rail.RCH;

    /// <summary>
    /// A traveler summarizing its age and type of passenger.
    /// </summary>
    public interface IPassenger : IResource
    {
        uint Age { get; }

        /// <summary>
        /// Tells whether Operation carries a meaningful value, so a default ActionType can be told
        /// apart from an unset one.
        /// </summary>
        bool OperationSpecified { get; }
        
        ActionType Operation { get; }
    

        PassengerName PersonName { get; }

        OperationValueModel DateOfBirth { get; }

        OperationValueModel Email { get; }
        
        OperationValueModel AgencyEmail { get; }

        TelephoneInfo Telephone { get; }

        AddressInfo Address { get; }

        IList<DiscountCard> DiscountCards { get; }

        IList<CustLoyalty> CustLoyalty { get; }

        string Gender { get; set; }

        string PTC { get; }

        IList<SeatPreference> SeatPreferences { get; set; }
    }
}
