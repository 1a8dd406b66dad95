using System;

namespace Fenvato.DataServices.GeoLocation
{
    /// <summary>
    /// Represents error that occurred during the operation.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class GeoLocationServiceException : Exception
    {
        /// <summary>
        /// Thrown for failures in geolocation lookups.
        /// </summary>
        public GeoLocationServiceException(string message) : base(message)
        { }

        /// <summary>
        /// Keeps the underlying error so its cause and stack survive.
        /// </summary>
        public GeoLocationServiceException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
