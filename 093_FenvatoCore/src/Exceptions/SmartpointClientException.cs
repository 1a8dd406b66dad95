/*
 * Client-layer exception. IsHotelSearch stays false unless the constructor that takes the flag, or
 * the setter, changes it.
 */
using System;

namespace Fenvato.Core.Exceptions
{
	public class SmartpointClientException : Exception
	{
		public SmartpointClientException(string message) : base(message)
		{ }

		public SmartpointClientException(string message, Exception innerException) : base(message, innerException)
		{ }

		public SmartpointClientException(string message, bool isHotelSearch) : this(message)
		{
			IsHotelSearch = isHotelSearch;
		}

		public bool IsHotelSearch { get; set; }
	}
}
