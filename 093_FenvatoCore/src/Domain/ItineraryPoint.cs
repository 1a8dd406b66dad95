namespace Fenvato.Core.Domain
{
	public class ItineraryPoint
	{
		public ItineraryPoint(double latitude, double longitude, string description = "")
		{
			Coordinates = new GeoCoordinates(latitude, longitude);
			Description = description;
		}

		public GeoCoordinates Coordinates { get; }

		/// <summary>
		/// Place description. For example, Airport Ohare (ORD), City Chicago (CHI).
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Blank or null text is ignored, so the existing description is kept.
		/// </summary>
		public void UpdateDescription(string newDescription)
		{
			if (string.IsNullOrWhiteSpace(newDescription))
			{
				return;
			}
			Description = newDescription;
		}
	}
}
