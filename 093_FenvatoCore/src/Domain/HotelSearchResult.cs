using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
	public class HotelSearchResult
	{
		/// <summary>
		/// List of similar cities if search was not succeeded.
		/// </summary>
		public List<PlaceInfo> SimilarPlaces { get; set; }

		/// <summary>
		/// List of hotels after search.
		/// </summary>
		public List<HotelInfo> Hotels { get; set; }

		/// <summary>
		/// In case if search criteria are contradictory this message has non-empty string value. It shows which search condition is ignored.
		/// </summary>
		public string SearchLimitations { get; set; }

		/// <summary>
		/// Only WarningMessages is created on demand; the other lists stay null unless set.
		/// </summary>
		public bool IsNewSearch { get; set; }

		/// <summary>
		/// List of Rate access codes for which hotel results were found
		/// </summary>
		public List<string> RateAccessCodesWithHotels { get; set; }

		/// <summary>
		/// List of Rate access codes for which hotel results were not found (These can be used in next result searches)
		/// </summary>
		public List<string> RateAccessCodesWithoutHotels { get; set; }

		/// <summary>
		/// The list of error messages which may occur during search. Display this message to a travel agent.
		/// </summary>
		public List<string> WarningMessages { get; private set; }

		/// <summary>
		/// Selected travel screen preferences type that was used for search
		/// </summary>
		public TravelScreenPreferencesType? TravelScreenPreferenceType { get; set; }

		/// <summary>
		/// Advertising headlines the search provider returned with the hotels
		/// </summary>
		public List<string> AdvertisingHeadlines { get; set; }


		/// <summary>
		/// Creates the list the first time it is needed, so WarningMessages stays null until a
		/// message is added.
		/// </summary>
		public void AddFailureMessage(string message)
		{
			if (WarningMessages == null)
			{
				WarningMessages = new List<string>();
			}
			WarningMessages.Add(message);
		}
	}
}
