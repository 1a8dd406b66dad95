/*
 * Holds four string-matching mode keys, each value equal to its field name.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public class BlockedEntriesActions
    {
        public const string BeginsWith = "BeginsWith";
        public const string Contains = "Contains";
        public const string Equals = "Equals";
        public const string EndsWith = "EndsWith";
    }
}
