using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelIndexScreen.xaml
    /// </summary>
    public partial class HotelIndexScreen : SmartParagraph
    {
        #region Constructors
        /// <summary>
        /// HotelIndexScreen Constructor method
        /// </summary>
        /// <param name="response">Hotel Response information with a list of hotel properties</param>
        public HotelIndexScreen(HotelResponse response)
        {
            this.InitializeComponent();

            this.Padding = new Thickness(0, 0, 0, 0);
            this.Margin = new Thickness(0);

            this.Response = response;
            // Uses the response-level unit, unlike the availability screen which reads the first
            // property's unit.
            this.DistaceUnits.Text = Common.GetFullDistanceUnit(this.Response.DistanceUnit);

            // Set the data context to this
            this.DataContext = this;

            // Headlines are loaded before the lines so the advertising span sits at the top of
            // HotelLines.
            LoadHeadlines(response);
            AddLines(response);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the response for the list of hotels
        /// </summary>
        public HotelResponse Response { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create the lines that represent the hotels from the response
        /// </summary>
        /// <param name="response">List of hotels available.</param>
        private void AddLines(HotelResponse response)
        {
            // Initialize the counter
            int counter = 1;

            // Loop through each property found in the response
            foreach (HotelProperty property in response.Properties)
            {
                // Create a new line 
                HotelIndexLine line = new HotelIndexLine(property, counter);
                // Numbering starts at 1 and follows the response order; this screen has no paging,
                // so numbers never carry over.
                this.HotelLines.Inlines.Add(line);
                counter++;
            }
        }

        /// <summary>
        /// Load the headlines for the screen
        /// </summary>
        /// <param name="hotelResponse">Hotel response information to search for headlines</param>
        private void LoadHeadlines(HotelResponse hotelResponse)
        {
            //first try to remove the advertised headlines already added
            this.HotelLines.Inlines.Remove(this.AdvertisingLines);

            //second clear old results (e.g. back/more links)
            this.AdvertisingLines.Inlines.Clear();

            //if the results has no headlines return out of this method, nothing else to do
            if (hotelResponse.AdvertisingHeadlines.Count == 0)
            {
                // The advertising span stays removed when there are no headlines, so no empty
                // heading appears.
                return;
            }

            //if there is at least one advertising headline then add the headline title before adding the headlines
            this.HotelLines.Inlines.Add(this.AdvertisingLines);

            //add a new hotel headline for each advertising headline on the reponse
            AdvertisingSection headlines = new AdvertisingSection(hotelResponse.AdvertisingHeadlines);
            this.AdvertisingLines.Inlines.Add(headlines);
        }

        #endregion
    }
}
