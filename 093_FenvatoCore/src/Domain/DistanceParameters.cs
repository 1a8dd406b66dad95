/*
 * Distance filter settings: a minimum and maximum, a kilometers flag, a direction string and a
 * priority order.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
	public class DistanceParameters : IDistanceParameters
	{
		public int MinDistance { get; set; }

		public int MaxDistance { get; set; }

		public bool UseKilometers { get; set; }

		public string DistanceDirection { get; set; }

		public int DistancePriorityOrder { get; set; }
	}
}
