/*
 * A location's rating and review count, read from JSON. Either one is null when the response
 * leaves it out.
 */
namespace Fenvato.DataServices.TripAdvisor.Models
{
	using Core.Services.Interfaces;
	using Newtonsoft.Json;

	public class TripAdvisorData : ITripAdvisorData
	{
		public double? rating
		{
			get;
			set;
		}

		public int? num_reviews
		{
			get;
			set;
		}
	}
}
