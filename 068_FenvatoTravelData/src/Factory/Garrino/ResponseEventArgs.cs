namespace Fenvato.TravelData.Factory.Garrino
{
    using System;

    /// <summary>ResponseEventArgs</summary>
    public class ResponseEventArgs : EventArgs
    {
        #region Properties

        /// <summary>Gets or sets the request text.</summary>
        public string RequestText { get; set; }

        /// <summary>Gets or sets the response text.</summary>
        public string ResponseText { get; set; }

        /// <summary>Gets or sets the time reached.</summary>
        public DateTime TimeReached { get; set; }

        #endregion
    }
}
