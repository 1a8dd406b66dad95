namespace Fenvato.Common.Controls.AncillaryServices.DataModel
{
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Data Model to hold embargo data model values
    /// </summary>
    public class Embargo : DataModelBase
    {
        #region Private Vars

        /// <summary>
        /// Private member variable of url command.
        /// </summary>
        private RelayCommand _moreInfoURLCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Embargo class.
        /// </summary>
        public Embargo()
        {
            // The list starts empty so callers can enumerate it without a null check, although the
            // public setter can still replace it.
            this.EmbargoTextInfo = new List<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the origin city code.
        /// </summary>
        /// <value>The origin city code.</value>
        /// <example>ATL</example>
        public string OriginCityCode { get; set; }

        /// <summary>
        /// Gets or sets the destination city code.
        /// </summary>
        /// <value>The destination city code.</value>
        /// <example>LAX</example>
        public string DestinationCityCode { get; set; }

        /// <summary>
        /// Gets or sets the carrier code.
        /// </summary>
        /// <value>The carrier code.</value>
        public string CarrierCode { get; set; }

        /// <summary>
        /// Gets or sets the embargo text information.
        /// </summary>
        /// <value>The information.</value>
        public IList<string> EmbargoTextInfo { get; set; }

        /// <summary>
        /// Gets the more information URL command.
        /// </summary>
        public RelayCommand MoreInfoURLCommand { get { return this._moreInfoURLCommand ?? (this._moreInfoURLCommand = new RelayCommand(this.ExecuteMoreInfoURLCommand)); } }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; set; }

        #endregion

        #region Command Methods

        /// <summary>
        /// Executes opening browser to a link.
        /// </summary>
        /// <param name="parameter">The URL to open.</param>
        private void ExecuteMoreInfoURLCommand(object parameter)
        {
            // The link comes from the command parameter, not the Url property. A parameter that is
            // not a string becomes null, and nothing opens.
            var url = parameter as string;
            Uri uri;
            // Only absolute http and https links are opened. Relative links and other schemes are
            // ignored silently.
            if (!string.IsNullOrEmpty(url)
                && Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                // Process.Start hands the URL to the shell, which opens the system's default
                // browser.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri));
            }
        }

        #endregion
    }
}
