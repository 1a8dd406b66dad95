using System;

namespace Fenvato.BackendService.Models.Response
{
    /// <summary>
    /// A notification for the users of some client versions, as the service returns it.
    /// </summary>
    public class NotificationMessageResponse
    {
        public int Type { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string FromVersion { get; set; }
        public string ToVersion { get; set; }
        public string Message { get; set; }
    }
}
