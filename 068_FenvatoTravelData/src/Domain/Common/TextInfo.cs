/*
 * Holds a title and a list of text messages capped at 400 through ValidationHelper. The list and
 * its read-only view are set up lazily, on the first read of TextMessages or the first add.
 * Additions report a failed capacity check by returning a message rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    public class TextInfo
    {
        #region fields

        private ReadOnlyCollection<string> _readOnlyTextMessages;

        private List<string> _underlyingTextMessages;

        #endregion

        #region construction

        /// <summary>
        /// Leaves Title null and the message list unset until first access.
        /// </summary>
        public TextInfo()
        {
        }

        public TextInfo(string title, ICollection<string> textMessages)
        {
            Verify.ArgumentIsNotNull("textMessages", textMessages);

            Title = title;
            // The returned validation message is discarded, so a batch over the cap leaves the
            // object with its title but none of the messages, and no exception is raised.
            AddTextMessage(textMessages);
        }

        #endregion

        #region public properties

        public string Title { get; set; }

        public ReadOnlyCollection<string> TextMessages
        {
            get
            {
                // Passes both backing fields by ref so the helper can set them up together before
                // the view is returned.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages, ref _readOnlyTextMessages);
                return _readOnlyTextMessages;
            }
        }

        #endregion

        #region private properties

        private List<string> UnderlyingTextMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextMessages, ref _readOnlyTextMessages);
                return _underlyingTextMessages;
            }
        }

        #endregion

        #region public methods

        public string AddTextMessage(string textMessage)
        {
            Verify.ArgumentIsNotNullOrEmpty("textMessage", textMessage);

            // Checks whether there is room for one more message. Only a null or empty result lets
            // the add go ahead.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextMessages, string.Empty, "Text Message", 1, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTextMessages.Add(textMessage);
            }

            return validationMessage;
        }
        /// <summary>
        /// The batch is accepted or rejected as a whole by its Count, and its strings are not
        /// checked individually.
        /// </summary>
        public string AddTextMessage(ICollection<string> textMessages)
        {
            Verify.ArgumentIsNotNull("textMessages", textMessages);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextMessages, string.Empty, "Text Message", textMessages.Count, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingTextMessages.AddRange(textMessages);
            }

            return validationMessage;
        }

        #endregion
    }
}
