/*
 * Exception that sorts provider error strings into SmartpointExceptionType buckets by matching
 * known prefixes, and keeps one text per bucket in Messages. Both constructors funnel into the
 * list form. That form builds the dictionary before classifying, so Messages is never null.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Core.Exceptions
{
	public class SmartpointException : Exception
	{
		private const string InvalidParametersIndicator = "NO PROPERTIES FOUND OR AVAILABLE FOR THIS REQUEST";
		private const string NoPropertiesFoundMeetingCriteria = "NO PROPERTIES FOUND MEETING SPECIFIED CRITERIA";
		private const string NoPropertiesFoundRefineSearchSmartPointError = "NO HOTEL PROPERTIES FOUND - REFINE SEARCH INPUT";
		private const string ReferencePointNotFoundSmartPointError = "REFERENCE POINT NOT FOUND";
		private const string PostalCodeWithTravelScreenPrefsError = "POSTAL CODE SEARCH NOT ALLOWED WITH TRAVELSCREEN PREFERENCES";

		public SmartpointException(string message) : this(new List<string> { message })
		{
		}

		/// <summary>
		/// No text is passed to the base exception, so callers read the messages from Messages
		/// rather than Message.
		/// </summary>
		public SmartpointException(List<string> messages)
		{
			Messages = new Dictionary<SmartpointExceptionType, string>();

			SetExceptionMessages(messages);
		}

		public Dictionary<SmartpointExceptionType, string> Messages { get; }

		private void SetExceptionMessages(List<string> messages)
		{
			// A null list leaves Messages empty; a null entry inside the list throws when
			// StartsWith is called on it.
			if (messages == null)
				return;

			foreach (var exceptionMessage in messages)
			{
				SmartpointExceptionType smartpointExceptionType = SmartpointExceptionType.Unknown;

				if (exceptionMessage.StartsWith(InvalidParametersIndicator))
				{
					smartpointExceptionType = SmartpointExceptionType.InvalidParameters;
				}
				else if (exceptionMessage.StartsWith(ReferencePointNotFoundSmartPointError))
				{
					smartpointExceptionType = SmartpointExceptionType.ReferencePointNotFound;
				}
				else if (exceptionMessage.StartsWith(NoPropertiesFoundRefineSearchSmartPointError))
				{
					smartpointExceptionType = SmartpointExceptionType.RefineSearchInput;
				}
				else if (exceptionMessage.StartsWith(NoPropertiesFoundMeetingCriteria))
				{
					smartpointExceptionType = SmartpointExceptionType.NoPropertiesMeetingCriteria;
				}
				else if (exceptionMessage.StartsWith(PostalCodeWithTravelScreenPrefsError))
				{
					smartpointExceptionType = SmartpointExceptionType.PostalCodeWithTravelScreenPrefs;
				}

				// Indexer assignment overwrites, so the last message of each type wins. For
				// example, with ["REFERENCE POINT NOT FOUND X", "A", "B"], ReferencePointNotFound
				// keeps the first entry and Unknown keeps "B".
				Messages[smartpointExceptionType] = exceptionMessage;
			}
		}
	}
}
