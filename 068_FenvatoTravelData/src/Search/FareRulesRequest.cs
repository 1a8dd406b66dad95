namespace Fenvato.TravelData.Search
{
    using System;

    /// <summary>Provides methods and properties for abstracting fare rule parameters from Fenvato's booking engine.</summary>
    public class FareRulesRequest
    {      
        /// <summary>Action code of the fare rule search.</summary>
        public string ActionCode { get; set; }

        /// <summary>Initializes a new instance of the FareRulesRequest class.</summary>
        public FareRulesRequest()
        {
            // Starts as an empty string rather than null, so an unset category list reads as no
            // categories.
            this.Categories = string.Empty;
        }

        /// <summary>Gets or sets the origin of the fare.</summary>
        public IataLocation Origin { get; set; }

        /// <summary>Gets or sets the destination of the fare.</summary>
        public IataLocation Destination { get; set; }

        /// <summary>Gets or sets the departure date of the fare.</summary>
        public DateTime DepartureDate { get; set; }

        /// <summary>Gets or sets the fare basis code of the fare.</summary>
        public string FareBasis { get; set; }
            
        /// <summary>Gets or sets the carrier code of the fare.</summary>
        public AirVendor CarrierCode { get; set; }

        /// <summary>Gets or sets the operating carrier of the fare.</summary>
        public AirVendor OperatingCarrierCode { get; set; }

        /// <summary>Gets or sets whether to include all rules paragraphs in the search.</summary>
        public bool AllParagraphRequested { get; set; }

        /// <summary>
        /// Gets or sets whether to display the summary rule instead of detailed rule description.
        /// </summary>
        public bool SummaryRuleDisplayRequested { get; set; }

        /// <summary>Gets or sets the rule categories to display.</summary>
        /// <remarks>Provide a space-separated list of category numbers.</remarks>
        public string Categories { get; set; }
             
        /// <summary>Gets or sets rule set line number for fare rule searches.</summary>
        public string LineNumber { get; set; }

        /// <summary>Tells the booking engine what to do after it has retrieved the fare rule response.</summary>
        public LastCommandForFareRule CommandType { get; set; } 
    }
}
