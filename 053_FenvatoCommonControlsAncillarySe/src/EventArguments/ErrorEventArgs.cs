namespace Fenvato.Common.Controls.AncillaryServices.EventArguments
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// The data model object used to encapsulate error event information.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets the validation error.
        /// </summary>
        public ValidationError Error { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ErrorEventArgs class.
        /// </summary>
        /// <param name="error">The validation error.</param>
        public ErrorEventArgs(ValidationError error)
        {
            // The error is stored as given; null is not rejected, so handlers must allow for a
            // null Error.
            Error = error;
        }
        #endregion
    }
}
