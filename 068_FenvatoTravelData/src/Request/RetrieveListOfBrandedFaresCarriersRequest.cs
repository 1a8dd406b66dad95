namespace Fenvato.TravelData.Request
{
    using System;

    /// <summary>
    /// Request for the list of carriers that offer branded fares as of a given date.
    /// </summary>
    public class RetrieveListOfBrandedFaresCarriersRequest : BaseRequest
    {
        #region Constructors and Destructor

        /// <summary>
        /// Branded fares carriers list request information.
        /// </summary>
        /// <param name="dateTime">The date of the request.</param>
        public RetrieveListOfBrandedFaresCarriersRequest(DateTime dateTime)
        {
            // The value is stored as given, with no check on its Kind or range.
            this.DateTime = dateTime;
        }

        #endregion Constructors and Destructor

        #region Public Properties

        public DateTime DateTime { get; set; }

        #endregion
    }
}
