using System;

namespace Fenvato.Uapi.Exceptions
{
    /// <summary>
    /// Custom exception related to the Universal API Clients.
    /// </summary>
    [Serializable]
    public class HotelSuperShopperException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the HotelSuperShopperException class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner Exception.</param>
        public HotelSuperShopperException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
