/*
 * Wraps a reviews response. The list of reviews sits under the JSON key "data".
 */
namespace Fenvato.DataServices.TripAdvisor.Models
{
	using Newtonsoft.Json;
	using System.Collections.Generic;

	public class TripAdvisorReviewData
	{
		[JsonProperty(PropertyName = "data")]
		public List<TripAdvisorReviewEntity> Data
		{
			get;
			set;
		}
	}

}
