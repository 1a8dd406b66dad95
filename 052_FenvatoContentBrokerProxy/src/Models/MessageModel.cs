/*
 * A message with a link, a text and an error string.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class MessageModel
    {
        public string Url { get; set; }
        public string Text { get; set; }
        public string InformationError { get; set; }

        /// <summary>
        /// All three start as empty strings, so readers need no null checks unless a caller later
        /// sets null.
        /// </summary>
        public MessageModel()
        {
            Url = string.Empty;
            Text = string.Empty;
            InformationError = string.Empty;
        }
    }
}
