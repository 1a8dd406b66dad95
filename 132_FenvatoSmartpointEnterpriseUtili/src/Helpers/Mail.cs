/*
 * Sends one HTML email over SMTP with SSL, relying on the client's default settings for host and,
 * when no sender is given, for the sender.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers
{
    using System.Net.Mail;

    public static class Mail
    {
        public static void Send(string from, string to, string subject, string body)
        {
            var smtp = new SmtpClient();
            MailMessage message;
            if (string.IsNullOrEmpty(from))
            {
                message = new MailMessage();
                // The to string may list several addresses separated by commas.
                message.To.Add(to);
            }
            else
            {
                message = new MailMessage(from, to);
            }

            message.Subject = subject;            
            message.Body = body;
            // The body is always sent as HTML, so plain text loses its line breaks.
            message.IsBodyHtml = true;
            smtp.EnableSsl = true;
            smtp.Send(message);
        }
    }
}
