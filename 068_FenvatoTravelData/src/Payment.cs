using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains information needed to forward Air tickets to Non-Corporate (VIP) Customers.
    /// </summary>
    public sealed class Payment
    {
        #region Constructors

        /// <summary>
        /// Initialises a new instance of the Payment class.
        /// </summary>
        public Payment()
        {
            // Created up front, so AddressLines is never null after construction unless the
            // internal setter replaces it. Callers can add lines without a null check.
            AddressLines = new Collection<string>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Credit Card used for payment.
        /// </summary>
        public CreditCard CreditCard {get; set;}

        /// <summary>
        /// Receipient of ticketed documents.
        /// </summary>
        public string AddressName { get; set; }

        /// <summary>
        /// The Address Lines of the address of the delivery location.
        /// </summary>
        public Collection<string> AddressLines { get; internal set; }

        /// <summary>
        /// City to be used for ticket delivery address.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// State to be used for ticket delivery address.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Postal code to be used for ticket delivery address.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Country to be used for ticket delivery address.
        /// </summary>
        public string Country { get; set; }

        #endregion Properties
    }
}
