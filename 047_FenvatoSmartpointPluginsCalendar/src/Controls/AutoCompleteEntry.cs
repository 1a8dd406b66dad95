/*
 * Holds one autocomplete item: the text shown to the user and the keywords it can be found by.
 */
namespace Fenvato.Smartpoint.Plugins.CalendarViewer.Controls
{
    public class AutoCompleteEntry
    {
        private string[] keywordStrings;
        private string displayString;

        public AutoCompleteEntry(string name, params string[] keywords)
        {
            this.displayString = name;
            this.keywordStrings = keywords;
        }

        public string[] KeywordStrings
        {
            get
            {
                // Falls back to the display name only when null was passed explicitly. Calling the
                // constructor with no keywords gives an empty array, not null.
                if (this.keywordStrings == null)
                {
                    this.keywordStrings = new string[] { this.displayString };
                }

                return this.keywordStrings;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayString;
            }

            set
            {
                this.displayString = value;
            }
        }

        public override string ToString()
        {
            return this.displayString;
        }
    }
}
