using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData {
    /// <summary>
    /// Defines the base class for all responses
    /// </summary>
    public class BaseResponse {
		#region Construction

        /// <summary>
        /// Initializes a new instance of the BaseResponse class with default values
        /// </summary>
        public BaseResponse() {
            // Defaults to success with no code, so a response only reports failure when something
            // explicitly sets these; callers can compare against string.Empty instead of checking
            // for null.
            ErrorCode = string.Empty;
            Successful = true;
            // Both lists start empty rather than null so the read-only getters never throw and
            // callers can always enumerate the messages.
            ErrorMessageList = new List<string>();
            InformationMessageList = new List<string>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        public ReadOnlyCollection<string> ErrorMessages { 
			get {
                // Wraps the live list rather than copying it, so messages added after the call
                // still show up, while callers outside the assembly cannot add or remove any.
                return ErrorMessageList.AsReadOnly();
			} 
		}

        /// <summary>
        /// Gets the information messages.
        /// </summary>
        /// <value>The information messages.</value>
        public ReadOnlyCollection<string> InformationMessages 
		{
			get 
			{
                return InformationMessageList.AsReadOnly();
			}
		}
        /// <summary>
        /// Indicates whether the request was successful or not
        /// </summary>
        public bool Successful { get; internal set; } 

		/// <summary>
        /// Gets the error code set on the response
		/// </summary>
        /// <remarks>May return string.Empty if no error code is supplied</remarks>
		/// <value>The error code.</value>
		public string ErrorCode { get; internal set; }

		#endregion

        #region Internal Properties

        /// <summary>
        /// Holds the error messages until they are requested
        /// </summary>
        /// <value>The error message list.</value>
        internal List<string> ErrorMessageList { get; set; }

        /// <summary>
        /// Holds the information messages until they are request
        /// </summary>
        /// <value>The information message list.</value>
        internal List<string> InformationMessageList { get; set; }
        #endregion
    }
}
