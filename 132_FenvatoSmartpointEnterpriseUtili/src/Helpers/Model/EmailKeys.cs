/*
 * An email address paired with a display name, for senders and recipients.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Model
{
    public class EmailKeys
    {
        public string Address { get; set; }

        public string Name { get; set; }
    }
}
