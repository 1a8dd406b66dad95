/*
 * Exception for rate-rule loading failures that carries a list of individual error strings.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Core.Exceptions
{
	public class RateRulesLoadingException : Exception
	{
		public RateRulesLoadingException(string message) : base(message)
		{
			RateRulesLoadingExceptions = new List<string>();
		}

		public RateRulesLoadingException(string message, Exception innerException) : base(message, innerException)
		{
			RateRulesLoadingExceptions = new List<string>();
		}

		/// <summary>
		/// Chains to the message-only constructor, which sets an empty list, then replaces that
		/// list with the argument, so passing null leaves the property null.
		/// </summary>
		public RateRulesLoadingException(string message, List<string> rateRulesLoadingExceptions) : this(message)
		{
			RateRulesLoadingExceptions = rateRulesLoadingExceptions;
		}

		public List<string> RateRulesLoadingExceptions { get; private set; }
	}
}
