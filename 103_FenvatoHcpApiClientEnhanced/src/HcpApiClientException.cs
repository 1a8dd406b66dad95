/*
 * Exception for failed HCP API responses. The status constructor stores the error text both as the
 * base message and as StatusMessage, while the message-only constructor leaves StatusCode at 0 and
 * StatusMessage null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Fenvato.Core.Interfaces;

namespace Fenvato.Hcp.ApiClientEnhanced
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class HcpApiClientException : Exception, IHotelErrorDetails
    {
        public string[] NotParsedChainCodes { get; set; }

        public HcpApiClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public HcpApiClientException(int statusCode, string errorMessage, Exception innerException)
            : base(errorMessage, innerException)
        {
            StatusCode = statusCode;
            StatusMessage = errorMessage;
        }

        public int StatusCode { get; set; }

        public string StatusMessage { get; set; }
    }
}
