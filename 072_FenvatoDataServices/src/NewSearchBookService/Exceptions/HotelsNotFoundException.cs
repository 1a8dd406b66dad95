/*
 * Exception built from a search response's error messages that records whether one of them is the
 * fixed no-properties text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.DataServices.NewSearchBookService.Exceptions
{
	public class HotelsNotFoundException : Exception
	{
		private const string NoHotelsFoundExceptionMessage = "NO HOTEL PROPERTIES FOUND - REFINE SEARCH INPUT";

		public IEnumerable<string> ResponseErrorMessages { get; private set; }

		public bool HasSimilarPlaces { get; set; }

		public bool NoHotelsFound { get; private set; }

		public HotelsNotFoundException(IEnumerable<string> searchResponseErrorMessages)
		{
			if (searchResponseErrorMessages != null)
			{
				// Exact, case-sensitive match; any other wording leaves NoHotelsFound false.
				NoHotelsFound = searchResponseErrorMessages.Any((string s) => s == "NO HOTEL PROPERTIES FOUND - REFINE SEARCH INPUT");
				ResponseErrorMessages = searchResponseErrorMessages;
			}
			else
			{
				// With null input the list holds only the no-properties text, yet NoHotelsFound
				// stays false.
				ResponseErrorMessages = new List<string> { "NO HOTEL PROPERTIES FOUND - REFINE SEARCH INPUT" };
			}
		}
	}
}
