using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Fenvato.Core.Helpers
{
	/// <summary>
	/// The Guard class checks whether the provided value is Null.
	/// </summary>
	/// <remarks>
	/// To add custom validation to the 'value' 'object', add an extension method to this class.
	/// </remarks>
	public static class Guard
	{
		/// <summary>
		/// Validates a configurable solution parameter
		/// </summary>
		/// <param name="argument">Configurable parameter</param>
		/// <param name="argumentName">Name of configurable parameter for error message</param>
		public static void ArgumentNull(object argument, string argumentName)
		{
			// Only null is rejected; empty strings and default values pass.
			if (argument == null)
				throw new ArgumentNullException(argumentName);
		}

		/// <summary>
		/// Validates a parameter against null or empty list
		/// </summary>
		/// <param name="argument">Parameter</param>
		/// <param name="argumentName">Name of parameter</param>
		public static void ArgumentNullOrEmpty<T>(IEnumerable<T> argument, string argumentName)
		{
			// An empty collection is reported with the same ArgumentNullException type as null.
			if (argument == null || !argument.Any())
				throw new ArgumentNullException(argumentName, "Collection argument is null or empty");
		}

		/// <summary>
		/// Validates a parameter against null or whitespace values
		/// </summary>
		/// <param name="argument">Parameter</param>
		/// <param name="argumentName">Name of parameter</param>
		public static void ArgumentNullOrWhitespace(string argument, string argumentName)
		{
			if (string.IsNullOrWhiteSpace(argument))
				throw new ArgumentNullException(argumentName, "String argument is null or whitespace");
		}

		/// <summary>
		/// Throws new ArgumentException if the specified condition is true.
		/// </summary>
		/// <param name="condition">Condition expression for argument.</param>
		/// <param name="argumentName">Argument name.</param>
		/// <param name="errorMessage">Error message to display if the check fails.</param>
		public static void ThrowIf(Expression<Func<bool>> condition, string argumentName, string errorMessage)
		{
			// A null condition counts as failed and throws; otherwise the expression is compiled
			// on every call.
			if (condition?.Compile().Invoke() ?? true)
			{
				throw new ArgumentException(errorMessage, argumentName);
			}
		}
	}
}
