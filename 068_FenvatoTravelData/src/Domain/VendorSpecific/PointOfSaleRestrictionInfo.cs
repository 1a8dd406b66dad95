using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains restrictions related to the current point of sale.
    /// </summary>
    public class PointOfSaleRestrictionInfo
    {
        /// <summary>
        /// Initializes an instance of <see cref="PointOfSaleRestrictionInfo" /> .
        /// </summary>
        /// <param name="authenticated">
        /// Defines the type of restriction the vendor enforces on authenticated sales. 
        /// - For example, if the vendor allows only authenticated bookings and the Pricing Tier has granted rights 
        ///     to book both authenticated and unauthenticated, this would be a full restriction, because the unauthenticated 
        ///     sales contradict the vendor's requirement.
        /// - Another option is that the vendor allows unauthenticated bookings and the Pricing Tier has granted rights 
        ///     only to book authenticated fares. This would not be a restriction, because the agency still can use the vendor to book authenticated sales.
        /// </param>
        /// <param name="corporateFocused">
        /// Defines the type of restriction the selling service source enforces on corporate focused sales. 
        /// </param>
        /// <param name="leisureFocused">
        /// Defines the type of restriction the selling service source enforces on leisure focused sales. 
        /// </param>
        /// <param name="onlineOpen">
        /// Defines the type of restriction the selling service source enforces on online sales. 
        /// - Online open means that the vendor allows bookings done through online websites. Required=True.
        /// </param>
        public PointOfSaleRestrictionInfo(RestrictionType authenticated, RestrictionType corporateFocused, RestrictionType leisureFocused, RestrictionType onlineOpen)
        {
            // The four restrictions are stored as given, and none of them is checked against the
            // others.
            Authenticated = authenticated;
            CorporateFocused = corporateFocused;
            LeisureFocused = leisureFocused;
            OnlineOpen = onlineOpen;
        }

        /// <summary>
        /// Defines the type of restriction the vendor enforces on authenticated sales. 
        /// - For example, if the vendor allows only authenticated bookings and the Pricing Tier has granted rights
        ///     to book both authenticated and unauthenticated, this would be a full restriction, because the unauthenticated
        ///     sales contradict the vendor's requirement.
        /// - Another option is that the vendor allows unauthenticated bookings and the Pricing Tier has granted rights only to 
        ///     book authenticated fares. This would not be a restriction, because the agency still can use the vendor to book 
        ///     authenticated sales.
        /// </summary>
        public RestrictionType Authenticated { get; private set; }

        /// <summary>
        /// Defines the type of restriction the selling service source enforces on corporate focused sales. 
        /// </summary>
        public RestrictionType CorporateFocused { get; private set; }

        /// <summary>
        /// Defines the type of restriction the selling service source enforces on leisure focused sales. 
        /// </summary>
        public RestrictionType LeisureFocused { get; private set; }

        /// <summary>
        /// Defines the type of restriction the selling service source enforces on online sales. 
        /// - Online open means that the vendor allows bookings done through online websites. Required=True.
        /// </summary>
        public RestrictionType OnlineOpen { get; private set; }
    }
}
