/*
 * Describes a command trigger and builds the regex pattern that matches its entry text.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public class Trigger
    {
        public bool StartsWith { get; set; }
        public string Entry { get; set; }
        public string Event { get; set; }
        public bool ClearResponseIfPnr { get; set; }
        public string NotFollowedBy { get; set; }

        public string GetRegex()
        {
            // Entry is inserted unescaped, so its regex characters keep their meaning; Entry AB
            // with StartsWith gives (AB.*).
            string regex = "(" + Entry;
            if (StartsWith) { regex += ".*"; }
            regex += ")";
            return regex;
        }
    }
}
