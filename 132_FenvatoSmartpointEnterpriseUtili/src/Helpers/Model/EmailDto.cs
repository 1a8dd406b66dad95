/*
 * Request body that MailRestService serializes to JSON. The constructor creates From and
 * ToContacts, so callers can fill them in without null checks.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Model
{
    public class EmailDto
    {
        public EmailDto()
        {
            From = new EmailKeys();
            ToContacts = new List<EmailKeys>();
        }

        public EmailKeys From { get; set; }

        public List<EmailKeys> ToContacts { get; set; }

        public string SendingApplication { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string BodyType { get; set; }
    }
}
