using System.ComponentModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The values are given explicitly, so their order in the source does not matter. Normal is 0
    /// and therefore the default, and its description text is "Billing Address".
    /// </summary>
    public enum AddressType
    {
        ///<summary>
        /// Delivery Address
        ///</summary>
        [Description("Delivery Address")]
        Delivery = 1,

        ///<summary>
        /// Billing Address
        ///</summary>
        [Description("Billing Address")]
        Normal = 0,

        ///<summary>
        /// Customer Address
        ///</summary>
        [Description("Customer Address")]
        Customer = 2,

        ///<summary>
        /// Destination Address
        ///</summary>
        [Description("Destination Address")]
        Destination = 3,

        ///<summary>
        /// Home Address
        ///</summary>
        [Description("Home Address")]
        Home = 4,

        /// <summary>
        /// Business address.
        /// </summary>
        Business = 5,

        /// <summary>
        /// Billing address.
        /// </summary>
        Billing = 6
    }
}
