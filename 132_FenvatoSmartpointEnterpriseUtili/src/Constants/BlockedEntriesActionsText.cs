/*
 * Holds display text for the same four matching modes, with a space between the words of two-word
 * names.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public class BlockedEntriesActionsText
    {
        public const string BeginsWith = "Begins With";
        public const string Contains = "Contains";
        public const string Equals = "Equals";
        public const string EndsWith = "Ends With";
    }
}
