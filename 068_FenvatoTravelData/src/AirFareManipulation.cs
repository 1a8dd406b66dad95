using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the information required for fare manipulation.
    /// </summary>
    public class AirFareManipulation
    {
        /// <summary>
        /// Starts as an empty list and sits alongside the single FareNumber. The two are not kept
        /// in sync here.
        /// </summary>
        public List<string> FareNumbers { get; set; } = new List<string>();
        /// <summary>
        /// Initializes a new instance of the <see cref="AirFareManipulation"/> class.
        /// </summary>
        public AirFareManipulation()
        {
            // Only SegmentsRelatedInfo is created up front. FareList, InformationMessages,
            // Passengers and Pfcs stay null until their Add method is first called, so readers
            // must check for null.
            this.SegmentsRelatedInfo = new Collection<AirFiledFareSegment>();
        }

        /// <summary>
        /// Gets or sets the fare construction text.
        /// </summary>
        /// <value>The fare construction text.</value>
        public string FareConstructText { get; set; }

        /// <summary>
        /// Gets the collection of <see cref="Airfare"/>.
        /// </summary>
        /// <value>The fare list.</value>
        public Collection<Airfare> FareList { get; private set; }

        /// <summary>
        /// Gets or sets the number of the filed fare.
        /// </summary>
        /// <value>The number of the filed fare.</value>
        public int FareNumber { get; set; }

        /// <summary>
        /// Gets a value indicating whether this request is for cancelling an existing stored fare modification.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the request was to cancel stored fare modifications; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancelStoredFareMods { get; set; }

        /// <summary>
        /// Gets the collection of <see cref="InformationMessage"/>.
        /// </summary>
        /// <value>The information messages.</value>
        public Collection<InformationMessage> InformationMessages { get; private set; }

        /// <summary>
        /// Gets the passengers collection.
        /// </summary>
        /// <value>The passengers.</value>
        public Collection<Person> Passengers { get; private set; }

        /// <summary>
        /// Gets or sets the planting carrier.
        /// </summary>
        /// <value>The planting carrier.</value>
        public string PlantingCarrier { get; set; }

        /// <summary>
        /// Gets the collection of <see cref="AirFiledFareSegment"/>.
        /// </summary>
        /// <value>The segments.</value>
        public Collection<AirFiledFareSegment> SegmentsRelatedInfo { get; private set; }

        /// <summary>
        /// Gets or sets the unique key.
        /// </summary>
        /// <value>The unique key.</value>
        public string UniqueKey { get; set; }

        /// <summary>
        /// Gets or sets the commission amount.
        /// </summary>
        /// <value>The commission amount.</value>
        public double CommissionAmount { get; set; }

        /// <summary>
        /// Gets a boolean indicating whether <see cref="CommissionPercentage"/> has been specified.
        /// </summary>
        /// <value><c>true</c> if <see cref="CommissionPercentage"/> has been specified; otherwise, <c>false</c>.</value>
        public bool CommissionPercentageSpecified { get; set; }

        /// <summary>
        /// Gets or sets the commission percentage.
        /// </summary>
        /// <value>The commission percentage.</value>
        public double CommissionPercentage { get; set; }

        /// <summary>
        /// Gets the comission value. Could be either an amount, or a percentage, 
        /// as specified by the <code>CommissionIsPercent</code> field.
        /// </summary>
        /// <value>The comission value.</value>
        public string CommissionValue { get; set; }

        /// <summary>
        /// Gets the first endorsement.
        /// </summary>
        /// <value>The endorsement1.</value>
        public string Endorsement1 { get; set; }

        /// <summary>
        /// Gets the second endorsement.
        /// </summary>
        /// <value>The endorsement2.</value>
        public string Endorsement2 { get; set; }

        /// <summary>
        /// Gets the third endorsement.
        /// </summary>
        /// <value>The endorsement3.</value>
        public string Endorsement3 { get; set; }

        /// <summary>
        /// Gets the tour code used for this fare quote.
        /// </summary>
        /// <value>The tour code.</value>
        public string TourCode { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Assign PFC of the airFare.
        /// </summary>
        /// <value>The Fenvato.TravelData.TicketPFC</value>
        public Collection<TicketPFC> Pfcs { get; set; }

        /// <summary>
        /// Gets a value indicating whether a Pfc is Applicable for the fare.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [Pfc applies]; otherwise, <c>false</c>.
        /// </value>
        public bool PfcApplies { get; set; }

        /// <summary>
        /// Gets or sets the indicator for ticketed / untickected fare.
        /// </summary>
        /// <value>The fare construction indicator.</value>
        public string TicketFareType { get; set; }

        /// <summary>
        /// Gets or sets the indicator for fare construction indicator.
        /// </summary>
        /// <value>The fare construction indicator.</value>
        public string FareConstructInd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a fare manipulation request is for canceling the ticket number or no.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if is ticket numbers mods; otherwise, <c>false</c>.
        /// </value>
        public bool IsTicketNumbersMods { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a fare manipulation request is for filed fare modification or no.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if is filed fare details mods; otherwise, <c>false</c>.
        /// </value>
        public bool IsFiledFareDetailsMods { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a fare manipulation request is for Ticketing modification or no.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if is Ticketing mods; otherwise, <c>false</c>.
        /// </value>
        public bool IsTicketingMods { get; set; }

        /// <summary>
        /// Quote number of the fare manipulation
        /// </summary>
        /// <value>The Fare Quote number</value>
        public int QuoteNumber { get; set; }

        /// <summary>
        /// Ticket Designator of the ticket in format
        /// Valid: BF2,AF1,SC1(ETR:0;&lt;Cabin&gt;&lt;FareStatus&gt;;&lt;SegmentNumber&gt;)
        /// Invalid: SC1(ETR:0)
        /// </summary>
        public string TicketDesignator { get; set; }

        /// <summary>
        /// Adds a fare to the collection of fares.
        /// </summary>
        /// <param name="airfare">A <see cref="Airfare"/> instance representing the fare to be added.</param>
        /// <exception cref="T:System.ArgumentException">Thrown when <code>airfare</code> is null.</exception>
        public void AddFare(Airfare airfare)
        {

            // Validate the supplied parameter
            if (airfare == null)
                throw new ArgumentException("airfare");


            // Create the fare collection if necessary
            if (this.FareList == null)
                this.FareList = new Collection<Airfare>();

            // Duplicates are not detected. The same fare added twice appears twice.
            this.FareList.Add(airfare);

        }

        /// <summary>
        /// Adds an information message to the collection of messages.
        /// </summary>
        /// <param name="informationMessage">The <see cref="InformationMessage"/> instance to be added.</param>
        /// <exception cref="T:System.ArgumentException">Thrown when <code>informationMessage</code> is null.</exception>
        public void AddInformationMessage(InformationMessage informationMessage)
        {

            // Validate the supplied parameter
            if (informationMessage == null)
                throw new ArgumentException("informationMessage");


            // Create the message collection if necessary
            if (this.InformationMessages == null)
                this.InformationMessages = new Collection<InformationMessage>();

            // The collection exists only after the first message, so a request with no messages
            // exposes null instead of an empty collection.
            this.InformationMessages.Add(informationMessage);

        }

        /// <summary>
        /// Adds a <see cref="Person"/> to the collection of passengers.
        /// </summary>
        /// <param name="passenger">A <see cref="Person"/> instance representing the passenger to be added.</param>
        /// <exception cref="T:System.ArgumentException">Thrown when <code>passenger</code> is null.</exception>
        public void AddPassenger(Person passenger)
        {

            // Validate the supplied parameter
            if (passenger == null)
                throw new ArgumentException("passenger");


            // Create the passner collection if necessary
            if (this.Passengers == null)
                this.Passengers = new Collection<Person>();

            // Passengers remains null when no passenger is added.
            this.Passengers.Add(passenger);

        }

        /// <summary>
        /// Adds a <see cref="AirFiledFareSegment"/> to segments collection.
        /// </summary>
        /// <param name="segmentRelatedInfo">The SegmentRelatedInfo.</param>
        /// <exception cref="T:System.ArgumentException">Thrown when <code>SegmentRelatedInfo</code> is null.</exception>
        public void AddSegmentRelatedInfo(AirFiledFareSegment segmentRelatedInfo)
        {

            // Validate the supplied parameter
            if (segmentRelatedInfo == null)
                throw new ArgumentException("segmentRelatedInfo");


            // Create the segment collection if necessary
            if (this.SegmentsRelatedInfo == null)
                this.SegmentsRelatedInfo = new Collection<AirFiledFareSegment>();

            // The null check above is only a fallback, since the constructor already creates this
            // collection.
            this.SegmentsRelatedInfo.Add(segmentRelatedInfo);

        }

        /// <summary>
        /// Ads the PFC of  airfare
        /// </summary>
        /// <param name="TicketPfc">The Fenvato.TravelData.TicketPFC.</param>
        /// <exception cref="ArgumentException"></exception>
        public void AddPFC(TicketPFC TicketPfc)
        {
            // Differs from Airfare.AddPfc only in naming. The collection is likewise created
            // lazily.
            if (TicketPfc == null)
                throw new ArgumentException("TicketPfc");
            if (Pfcs == null)
            {
                Pfcs = new Collection<TicketPFC>();
            }
            Pfcs.Add(TicketPfc);
        }

    }
}
