/*
 * Holds a booking reply as a status string, the raw response text and a list of error messages
 * that starts null.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class BookResponseModel
    {
        public string Status { get; set; }
        public string Response { get; set; }
        public List<ErrorMessageModel> Error { get; set; }
    }
}
