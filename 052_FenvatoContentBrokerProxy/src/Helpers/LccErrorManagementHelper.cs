/*
 * Turns raw supplier error text into a fixed user message by testing it against substrings in
 * order. LccSupplierErrorManagement always returns some message and falls back to a generic one.
 * LccSupplierExceptionManagement returns an empty string unless a code matches, and reports a
 * match through its out flag.
 */
using System;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public class LccErrorManagementHelper
    {
        /// <summary>
        /// Branches are tested top to bottom and the first match wins, so their order matters. Most
        /// checks uppercase the input, which makes them case-insensitive, and a null errorResponse
        /// throws on the first ToUpper call. Example: "Timeout, unknown error" gets the timeout
        /// message, never the unknown one.
        /// </summary>
        public string LccSupplierErrorManagement(string errorResponse)
        {
            var finalError = string.Empty;

            if (errorResponse.ToUpper().Contains("TIMEOUT"))
            {
                finalError = "A TIMEOUT FROM SUPPLIER HAS OCCURRED, NO DATA FROM THE SERVICE. \n\r PLEASE TRY AGAIN.";
            }
            else if (errorResponse.ToUpper().Contains("THE CURRENT SESSION HAS EXPIRED"))
            {
                finalError = "THE CURRENT SESSION HAS EXPIRED. \n\r PLEASE, SEARCH AGAIN TO RESTART THE SESSION.";
            }
            else if (errorResponse.ToUpper().Contains("UNKNOWN") && !errorResponse.ToUpper().Contains("ROUTING ID"))
            {
                finalError = "A UNKNOWN SUPPLIER ERROR HAS OCCURRED, NO DATA FROM THE SERVICE. \n\r PLEASE TRY AGAIN.";
            }
            else if(errorResponse.ToUpper().Contains("ROUTING ID"))
            {
                finalError = "SESSION EXPIRED ON SUPPLIER SIDE, NO DATA FROM THE SERVICE. \n\r PLEASE RESEND THE FS REQUEST, AND TRY AGAIN.";
            }
            else if(errorResponse.ToUpper().Contains("TEMPORARY UNAVAILABLE"))
            {
                finalError = "THE SUPPLIER SYSTEM IS TEMPORARY UNAVAILABLE, NO DATA FROM THE SERVICE. \n\r PLEASE TRY AGAIN.";
            }
            else if (errorResponse.Contains("PSM_GD98"))
            {
                finalError = "THE PROVIDER SYSTEM IS BUSY, NO DATA FROM THE SERVICE. \n\r PLEASE TRY AGAIN LATER.";
            }
            
            else if (errorResponse.ToUpper().Contains("INFANT") && errorResponse.ToUpper().Contains("CARRY"))
            {
                finalError = "INFANTS CAN NOT CARRY LUGGAGE.";
            }
            else if (errorResponse.ToUpper().Contains("PROVIDER ERROR"))
            {
                finalError = errorResponse;
            }
            else if (errorResponse.ToUpper().Contains("BILLING") || errorResponse.ToUpper().Contains("CONTACT"))
            {
                finalError = errorResponse.ToUpper();
            }
            else
            {
                finalError = "NO DATA FROM THE LCC SERVICE, AN ERROR MAY HAVE OCURRED. PLEASE TRY AGAIN. ERR=UNK";
            }
            return finalError;
       }
        /// <summary>
        /// found is set false first and set true only by a matching branch, so a caller can test it
        /// instead of checking for an empty result. The "B-" codes and "ProcessTerms" are matched
        /// case-sensitively, and only TIMED OUT and CANCELED ignore case.
        /// </summary>
        public string LccSupplierExceptionManagement(string errorResponse, out bool found)
        {
            var finalError = string.Empty;
            found = false;
            if (errorResponse.Contains("B-10"))
            {
                found = true;
                finalError = "THE DATABASE IS CURRENTLY BUSY, PLEASE TRY AGAIN AFTER A FEW SECONDS";
            }
            else
            if (errorResponse.Contains("B-01") || errorResponse.Contains("B-02"))
            {
                found = true;
                finalError = "THE DATABASE IS CURRENTLY UNAVAILABLE, PLEASE TRY AGAIN AFTER A FEW SECONDS";
            }
            else
            if (errorResponse.Contains("ProcessTerms") && errorResponse.ToUpper().Contains("TIMED OUT"))
            {
                found = true;
                finalError = "THE SUPPLIER SYSTEM IS BUSY, PLEASE TRY AGAIN AFTER A FEW SECONDS";
            }
            else
            if (errorResponse.Contains("ProcessTerms") && errorResponse.ToUpper().Contains("CANCELED"))
            {
                found = true;
                finalError = "THE REQUEST HAS FAILED DUE TO CONNECTION PROBLEMS, PLEASE TRY AGAIN AFTER A FEW SECONDS";
            }

            return finalError;
        }
    }
}
