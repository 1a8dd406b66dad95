using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Air;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a message returned by the fare manipulation operation.
    /// </summary>
    public class AirFareManipulationResponse
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="AirFareManipulationResponse"/> class.
        /// </summary>
        internal AirFareManipulationResponse()
        {
            // Starts as successful. Whoever fills the response must clear this flag explicitly
            // when recording errors.
            this.Successful = true;
            // The lists start empty so that FiledFares and ErrorMessages never return null.
            // AirFiledFare is left null.
            this.FiledFaresList = new List<int>();
            this.ErrorMessageList = new List<string>();
            this.ETickets = new List<TicketData>();


        }



        /// <summary>
        /// Gets the filed fares.
        /// </summary>
        /// <value>The filed fares.</value>
        public ReadOnlyCollection<int> FiledFares
        {

            // A read-only view over the internal list. Entries added afterwards still show through
            // it.
            get { return this.FiledFaresList.AsReadOnly(); }

        }


        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        public ReadOnlyCollection<string> ErrorMessages
        {

            // Reflects ErrorMessageList live. An empty list does not by itself mean that
            // Successful is true.
            get { return this.ErrorMessageList.AsReadOnly(); }

        }

        /// <summary>
        /// Gets a value indicating whether the request was successful or not.
        /// </summary>
        /// <value><c>true</c> if successful; otherwise, <c>false</c>.</value>
        public bool Successful { get; internal set; }

        /// <summary>
        ///  Gets the rows of file fares
        ///  </summary>
        internal List<int> FiledFaresList { get; set; }

        /// <summary>
        ///  Gets the list of error messages.
        /// </summary>
        internal List<string> ErrorMessageList { get; set; }

        /// <summary>
        /// Gets the electronic tickets.
        /// </summary>
        public List<TicketData> ETickets { get; set; }

        /// <summary>
        ///  Gets the list of Air Filed Fare Quotes.
        /// </summary>
        public List<AirFiledFareQuote> AirFiledFare { get; set; }
    }
}
