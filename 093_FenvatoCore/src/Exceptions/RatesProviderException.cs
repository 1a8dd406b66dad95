/*
 * Exception for failed rate loading; the parameterless and inner-only constructors supply the
 * fixed text "Rates loading failed".
 */
using System;

namespace Fenvato.Core.Exceptions
{
	public class RatesProviderException : Exception
	{
		public RatesProviderException(string message) : base(message)
		{ }

		public RatesProviderException(string message, Exception innerException) : base(message, innerException)
		{ }

		public RatesProviderException() : base("Rates loading failed")
		{ }

		public RatesProviderException(Exception innerException) : base("Rates loading failed", innerException)
		{ }
	}
}
