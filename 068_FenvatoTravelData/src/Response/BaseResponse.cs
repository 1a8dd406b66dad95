using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// Base for response types: it holds the messages returned by the host and the timing and trace
    /// data for the request.
    /// </summary>
    public abstract class BaseResponse
    {
        private ReadOnlyCollection<ResultMessage> _readOnlyResponseMessages;
        private List<ResultMessage> _underlyingResponseMessages;

        private List<ResultMessage> UnderlyingResponseMessages
        {
            get
            {
                // Lazy initialization creates the list and its read-only view together, so
                // ResponseMessages is never null and callers receive an empty collection when
                // there are no messages.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResponseMessages,
                                                                           ref _readOnlyResponseMessages);
                return _underlyingResponseMessages;
            }
        }

        /// <summary>
        /// Gets the collection of messages returned in the response.
        /// </summary>
        /// <value>
        /// A collection of messages returned in the response. 
        /// </value>
        public ReadOnlyCollection<ResultMessage> ResponseMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResponseMessages,
                                                                           ref _readOnlyResponseMessages);
                return _readOnlyResponseMessages;
            }
        }

        // Trace/Diagnostic information

        /// <summary>
        /// Gets the time (in UTC) when the request was started.
        /// </summary>
        public DateTime? StartTime { get; internal set; }

        /// <summary>
        /// Gets the time (in UTC) when the response was received.
        /// </summary>
        public DateTime? EndTime { get; internal set; }

        /// <summary>
        /// Gets the time it took for the request to run from initiation to completion.
        /// This is equal to the <see cref="EndTime"/> minus the <see cref="StartTime"/>.
        /// </summary>
        public TimeSpan? ResponseTime { get; internal set; }

        /// <summary>
        /// Gets the trace id from the request wrapper (header info) which Fenvato sent back in the response.
        /// </summary>
        public string TraceId { get; internal set; }

        /// <summary>
        /// Adds sthe specified response message to the collection of response messages.
        /// </summary>
        /// <param name="responseMessage">A response message.</param>
        /// <returns>String empty if responseMessage successfully added to the collection of errors; 
        /// string containing the error message if the response message cannot be added to the collection of errors.</returns>
        public string AddResponseMessage(ResultMessage responseMessage)
        {
            // Capped at 400 messages. The check runs before the add; when it fails, the returned
            // text describes the error and the message is dropped.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingResponseMessages,
                                                                                  string.Empty,
                                                                                  "ResultMessage", 1, 400);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingResponseMessages.Add(responseMessage);
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Adds the specified response messages to the collection of response messages.
        /// </summary>
        /// <param name="responseMessages">A response messages.</param>
        /// <returns>String empty if responseMessages successfully added to the collection of errors; 
        /// string containing the error message if the response messages cannot be added to the collection of errors.</returns>
        public string AddResponseMessage(ICollection<ResultMessage> responseMessages)
        {
            // The batch is accepted or rejected as a whole based on its Count. The argument is not
            // checked for null, so a null collection fails when Count is read, throwing
            // NullReferenceException rather than ArgumentNullException.
            string strErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingResponseMessages,
                                                                                  string.Empty,
                                                                                  "ResultMessage",
                                                                                  responseMessages.Count, 400);

            if (string.IsNullOrEmpty(strErrorMessage))
            {
                UnderlyingResponseMessages.AddRange(responseMessages);
            }

            return strErrorMessage;
        }
    }
}
