using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for SimilarNamesScreen.xaml
    /// </summary>
    public partial class SimilarNamesScreen : SmartParagraph
    {
        /// <summary>
        /// Initializes a new instance of the SimilarNamesScreen class.
        /// </summary>
        /// <param name="search">CarAvailabilitySearch object</param>
        /// <param name="response">CarAvailabilityResponse object</param>
        /// <param name="insertAfter">Line to insert</param>
        public SimilarNamesScreen(CarAvailabilitySearch search, CarAvailabilityResponse response, int? insertAfter)
        {
            this.InitializeComponent();
            this.Search = search;
            this.Response = response;
            this.InsertAfter = insertAfter;
            this.AddLines();
        }

        /// <summary>
        /// Gets Response
        /// </summary>
        public CarAvailabilityResponse Response { get; private set; }

        /// <summary>
        /// Gets Search
        /// </summary>
        public CarAvailabilitySearch Search { get; private set; }

        /// <summary>
        /// Gets or sets InsertAfter
        /// </summary>
        public int? InsertAfter { get; set; }

        /// <summary>
        /// Add each line in results
        /// </summary>
        private void AddLines()
        {
            // Numbering starts at 1 to match the line numbers the agent sees; an empty Places list
            // adds no lines.
            int iLineCounter = 1;

            foreach (Place place in Response.Places)
            {
                var sNL = new SimilarNamesLine(iLineCounter, place, Search, InsertAfter);
                this.SimilarNames.Inlines.Add(sNL);
                iLineCounter++;
            }
        }
    }
}
