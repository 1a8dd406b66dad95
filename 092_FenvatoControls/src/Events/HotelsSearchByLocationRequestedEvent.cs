/*
 * Requests a hotel search by location, given either as a DescriptiveLocation or as free text,
 * together with the search type and a similar-names flag.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events
{
    public class HotelsSearchByLocationRequestedEvent : IControlEvent
    {
        /// <summary>
        /// Fills only Location and leaves LocationText null.
        /// </summary>
        public HotelsSearchByLocationRequestedEvent(DescriptiveLocation location, SearchTypes searchType, bool isSimilarNamesSearch = false)
        {
            Location = location;
            SearchType = searchType;
            IsSimilarNamesSearch = isSimilarNamesSearch;
        }

        /// <summary>
        /// Fills only LocationText and leaves Location null, so handlers must check which of the
        /// two properties is set.
        /// </summary>
        public HotelsSearchByLocationRequestedEvent(string locationText, SearchTypes searchType, bool isSimilarNamesSearch = false)
        {
            LocationText = locationText;
            SearchType = searchType;
            IsSimilarNamesSearch = isSimilarNamesSearch;
        }

        public DescriptiveLocation Location { get; private set; }

        public string LocationText { get; private set; }

        /// <summary>Gets or sets a value indicating whether is similar names search.</summary>
        public bool IsSimilarNamesSearch { get; private set; }

        public SearchTypes SearchType { get; private set; }
    }
}
