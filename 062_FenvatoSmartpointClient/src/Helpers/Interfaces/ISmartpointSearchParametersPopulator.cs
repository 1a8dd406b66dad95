using Fenvato.Core.Interfaces;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Helpers.Interfaces
{
	/// <summary>
	/// Defines an interface for classes that populate <see cref="ISearchParameters"/> 
	/// from a Smartpoint <see cref="HotelSearch"/> object.
	/// </summary>
	public interface ISmartpointSearchParametersPopulator
	{
		/// <summary>
		/// Maps a desktop HotelSearch onto the domain's search parameters.
		/// </summary>
		ISearchParameters PopulateSearchParameters(HotelSearch search);
	}
}
