/*
 * Transportation filter settings: chosen transport types, a priority order and a switch that
 * applies the filter. The option list starts empty.
 */
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
	public class TransportationParameters : ITransportationParameters
	{
		public TransportationParameters()
		{
			TransportationOptions = new List<TransportationType>();
		}

		public List<TransportationType> TransportationOptions { get; set; }

		public int TransportationPriorityOrder { get; set; }

		public bool ApplyTransportationFilter { get; set; }
	}
}
