using System.Dynamic;

namespace Fenvato.Smartpoint.Controls.Calendar
{
    /// <summary>
    /// A single "something" that we might want to auto complete from.
    /// 
    /// This has the ability to "override" ToString so that we can have
    /// an object whose ToString value does not equal the display string
    /// in the autocomplete list.
    /// </summary>
    public class AutoCompleteEntry
    {
        private string displayString;
        private string[] keywordStrings;

        /// <summary>
        /// With no keywords, params passes an empty array, not null, so GetKeywordStrings returns
        /// it empty. The display-name fallback applies only when null is passed explicitly.
        /// </summary>
        public AutoCompleteEntry(string name, params string[] keywords)
        {
            displayString = name;
            keywordStrings = keywords;
        }

        /// <summary>
        /// Will display as autocomplete entry if no keywords are provided, also contains this value.
        /// </summary>
        public string DisplayName
        {
            get { return displayString; }
            set { displayString = value; }
        }

        /// <summary>
        /// Will return display string if no list was supplied upon construction.
        /// </summary>
        /// <returns></returns>
        public string[] GetKeywordStrings()
        {
            // The fallback is stored on first call. Changing DisplayName afterwards does not
            // update the keywords.
            if (keywordStrings == null)
            {
                keywordStrings = new[] {displayString};
            }
            return keywordStrings;
        }

        public override string ToString()
        {
            return displayString;
        }
    }
}
