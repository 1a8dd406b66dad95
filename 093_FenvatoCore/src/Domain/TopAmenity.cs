using Fenvato.Core.Helpers;

namespace Fenvato.Core.Domain
{
	public struct TopAmenity
	{
		public TopAmenity(bool available, AmenityPlacement placement)
		{
			HasAmenity = available;
			AmenityPlacement = placement;
		}

		/// <summary>
		/// Shows if this amenity is available or not
		/// </summary>
		public bool HasAmenity { get; set; }

		/// <summary>
		/// This property returns instance of structure TopAmenityPlacement.
		/// It means Amenitie's placement.
		/// </summary>
		public AmenityPlacement AmenityPlacement { get; set; }

		/// <summary>
		/// The original case is kept and no plural is added.
		/// </summary>
		public string AmenityPlacementDescription => AmenityPlacement.ToDescriptionString(false, true);
	}
}
