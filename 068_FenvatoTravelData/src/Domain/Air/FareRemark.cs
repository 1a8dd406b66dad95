/*
 * Holds a named fare remark with lists of text messages and URLs, each capped at 400 entries.
 * There is no constructor, so Key and Name stay null until code in the same assembly sets them.
 * Each list pairs a private List with a public ReadOnlyCollection, and both are passed by ref to
 * CommonHelper on every access. Items enter only through the Add methods, which return
 * ValidationHelper's message and add nothing when it is non-empty.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData.Helpers;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Fenvato.TravelData.Domain.Air
{
    public class FareRemark
    {
		#region Private Fields
		
		/// <summary>
		/// Left out of runtime serialization. Every read passes this field to the helper first, so
		/// a null left behind reaches the helper before any caller gets it.
		/// </summary>
		[NonSerialized]
		private ReadOnlyCollection<string> _readOnlyTextMessages;
		private List<string> _underlyingTextMessages;
		private List<string> UnderlyingTextMessages
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages, ref _readOnlyTextMessages);
				return _underlyingTextMessages;
			}
		}

		[NonSerialized]
		private ReadOnlyCollection<string> _readOnlyUrls;
		private List<string> _underlyingUrls;
		private List<string> UnderlyingUrls
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingUrls, ref _readOnlyUrls);
				return _underlyingUrls;
			}
		}
		#endregion

		#region Public Properties
		public string Key { get; internal set; }
		
		public string Name { get; internal set; }
		
		public ReadOnlyCollection<string> TextMessages
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages, ref _readOnlyTextMessages);
				return _readOnlyTextMessages;
			}
		}
		
		public ReadOnlyCollection<string> Urls
		{
			get
			{
				CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingUrls, ref _readOnlyUrls);
				return _readOnlyUrls;
			}
		}
		#endregion
		#region Public Methods
		
		/// <summary>
		/// Rejects null or empty text, then adds one message only if the helper returns null or
		/// empty for a request of 1 against the cap.
		/// </summary>
		public string AddTextMessage(string textMessage)
		{
			Verify.ArgumentIsNotNullOrEmpty("textMessage", textMessage);
			
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextMessages, string.Empty, "Text Message", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingTextMessages.Add(textMessage);
			}

			return result;
		}

		
		public string AddTextMessage(ICollection<string> textMessages)
		{
			// Only the collection is checked for null. Its strings are added as they are, and
			// either all of them go in or none do.
			Verify.ArgumentIsNotNull("textMessages", textMessages);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextMessages, string.Empty, "Text Message", textMessages.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingTextMessages.AddRange(textMessages);
			}

			return result;
		}
		
		public string AddUrl(string url)
		{
			Verify.ArgumentIsNotNullOrEmpty("url", url);
			
			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingUrls, string.Empty, "Url", 1, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingUrls.Add(url);
			}

			return result;
		}

		
		public string AddUrl(ICollection<string> urls)
		{
			Verify.ArgumentIsNotNull("urls", urls);

			string result = ValidationHelper.ValidateMaximumInCollection(UnderlyingUrls, string.Empty, "Url", urls.Count, 400);
			if (string.IsNullOrEmpty(result))
			{
				UnderlyingUrls.AddRange(urls);
			}

			return result;
		}
		#endregion

	}
}
