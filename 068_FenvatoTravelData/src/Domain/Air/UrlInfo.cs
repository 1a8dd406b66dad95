using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents Url Information
    /// </summary>
    public class UrlInfo
    {
        #region Declaration
        private ReadOnlyCollection<string> _readOnlyTextMessages;
        private List<string> _underlyingTextMessages;
        private ReadOnlyCollection<string> _readOnlyUrls;
        private List<string> _underlyingUrls;
        #endregion Declaration

        #region Property

        /// <summary>
        /// Gets the underlying TextMessages for set operations
        /// </summary>
        private List<string> UnderlyingTextMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages, ref _readOnlyTextMessages);
                return _underlyingTextMessages;
            }
        }

        /// <summary>
        /// Gets the underlying Urls for set operations
        /// </summary>
        private List<string> UnderlyingUrls
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingUrls, ref _readOnlyUrls);
                return _underlyingUrls;
            }
        }
        #endregion Property

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlInfo"/> class.
        /// </summary>
        public UrlInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlInfo"/> class.
        /// </summary>
        /// <param name="textMessages">Collection of text messages</param>
        /// <param name="urls">Collection of urls.</param>
        public UrlInfo(ICollection<string> textMessages, ICollection<string> urls)
        {
            // Both arguments are verified as not null before this point, so the null checks below
            // always take their true branch.
            Verify.ArgumentIsNotNull("textMessages", textMessages);
            Verify.ArgumentIsNotNull("Urls", urls);

            if (textMessages !=  null)
            {
                // Adding goes through the capped Add methods. A returned message about exceeding
                // 400 is not checked, and in that case the items are silently left out.
                this.AddTextMessage(textMessages);
            }

            if (urls != null)
            {
                this.AddUrl(urls);
            }
        }

        /// <summary>
        /// Gets the text messages.
        /// </summary>
        /// <value>
        /// The text messages.
        /// </value>
        public ReadOnlyCollection<string> TextMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages, ref _readOnlyTextMessages);
                return _readOnlyTextMessages;
            }
        }

        /// <summary>
        /// Gets the urls.
        /// </summary>
        /// <value>
        /// The urls.
        /// </value>
        public ReadOnlyCollection<string> Urls
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingUrls, ref _readOnlyUrls);
                return _readOnlyUrls;
            }
        }
        #region Method

        /// <summary>
        /// Adds the text message.
        /// </summary>
        /// <param name="textMessage">string, representing textMessage<see cref="System.String"/>.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddTextMessage(string textMessage)
        {
            // Null or empty entries are rejected here. The collection overload below does not
            // check its individual elements.
            Verify.ArgumentIsNotNullOrEmpty("textMessage", textMessage);

            string returnMessage = ValidationHelper.ValidateMaximumInCollection<string>(this.UnderlyingTextMessages, String.Empty, "Text Message", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingTextMessages.Add(textMessage);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of text messages.
        /// </summary>
        /// <param name="textMessages">collection of string text message.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddTextMessage(ICollection<string> textMessages)
        {
            Verify.ArgumentIsNotNull("textMessages", textMessages);

            string returnMessage = ValidationHelper.ValidateMaximumInCollection<string>(this.UnderlyingTextMessages, String.Empty, "Text Message", textMessages.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingTextMessages.AddRange(textMessages);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds the url.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddUrl(string url)
        {
            Verify.ArgumentIsNotNullOrEmpty("url", url);

            string returnMessage = ValidationHelper.ValidateMaximumInCollection<string>(this.UnderlyingUrls, String.Empty, "url", 1, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingUrls.Add(url);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of urls.
        /// </summary>
        /// <param name="urls">The urls.</param>
        /// <returns>String, representing the result of the operation.</returns>
        public string AddUrl(ICollection<string> urls)
        {
            Verify.ArgumentIsNotNull("urls", urls);

            // The label passed for the message is "Text Message", so the text of a limit error for
            // URLs names text messages.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection<string>(this.UnderlyingUrls, String.Empty, "Text Message", urls.Count, 400);
            if (string.IsNullOrEmpty(returnMessage))
            {
                this.UnderlyingUrls.AddRange(urls);
            }

            return returnMessage;
        }
        #endregion Method
    }
}
