/*
 * Bindable state behind IHotelDescriptionDisplayModel for the hotel description and its keywords.
 * Both collections start empty rather than null. Their setters notify on every assignment, even of
 * the same instance, but adding to or removing from them raises no notification, so bindings
 * refresh only when a new collection is assigned.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Models
{
    /// <summary>
    /// The hotel description shown in the details: the keywords it is indexed by, the keywords
    /// already looked at, and the part of the description on show.
    /// </summary>
    public class HotelDescriptionDisplayModel : PropertyChangedBase, IHotelDescriptionDisplayModel
    {
        private List<DescriptionKeywordDisplayModel> keywordIndex = new List<DescriptionKeywordDisplayModel>();
        private Dictionary<string, List<string>> visitedKeywords = new Dictionary<string, List<string>>();
        private bool descriptionIsShown;
        private string currentDescription;

        public List<DescriptionKeywordDisplayModel> KeywordIndex
        {
            get { return keywordIndex; }
            set
            {
                keywordIndex = value;
                NotifyOfPropertyChange(nameof(KeywordIndex));
            }
        }

        public Dictionary<string, List<string>> VisitedKeywords
        {
            get { return visitedKeywords; }
            set
            {
                visitedKeywords = value;
                NotifyOfPropertyChange(nameof(VisitedKeywords));
            }
        }

        public bool DescriptionIsShown
        {
            get { return descriptionIsShown; }
            set
            {
                // The bool and string setters return early on an equal value, so reassigning the
                // same value raises no notification. For strings, == compares the text by ordinal
                // value.
                if (descriptionIsShown == value) return;
                descriptionIsShown = value;
                NotifyOfPropertyChange(nameof(DescriptionIsShown));
            }
        }

        public string CurrentDescription
        {
            get { return currentDescription; }
            set
            {
                if (currentDescription == value) return;
                currentDescription = value;
                NotifyOfPropertyChange(nameof(CurrentDescription));
            }
        }
    }
}
