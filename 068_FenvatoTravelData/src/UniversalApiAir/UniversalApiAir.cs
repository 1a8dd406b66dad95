using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Xml.Serialization;

namespace Fenvato.TravelData.UniversalApiAir
{

    /// <summary>
    /// DocumentSelect
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
    public class DocumentSelect
    {

        private BackOfficeHandOff backOfficeHandOffField;
        private Itinerary itineraryField;
        private bool issueTicketOnlyField;
        private bool issueTicketOnlyFieldSpecified;
        private bool issueElectronicTicketField;
        private bool issueElectronicTicketFieldSpecified;

        [XmlElement(Order = 0)]
        public BackOfficeHandOff BackOfficeHandOff
        {
            get { return backOfficeHandOffField; }
            set
            {
                backOfficeHandOffField = value;
            }
        }
        [XmlElement(Order = 1)]
        public Itinerary Itinerary
        {
            get { return itineraryField; }
            set
            {
                itineraryField = value;
            }
        }
        /// <summary>
        /// Required only for the Europe region and optional for all other regions.
        /// IssueTicketOnly=true: Create an order for a point of sale to issue the ticket.
        /// IssueTicketOnly=false or omitted: Issue an E-Ticket.
        /// </summary>
        [XmlAttribute()]
        public bool IssueTicketOnly
        {
            get { return issueTicketOnlyField; }
            set
            {
                issueTicketOnlyField = value;
            }
        }
        [XmlIgnore()]
        public bool IssueTicketOnlySpecified
        {
            get { return issueTicketOnlyFieldSpecified; }
            set
            {
                issueTicketOnlyFieldSpecified = value;
            }
        }
        /// <summary>
        /// Optional attribute that overrides the system default set by profile functionality. Determines whether new reservations are created as paper tickets or electronic tickets.
        /// True - Reservation is created for Electronic Ticket.
        /// False - Reservation is created for normal Paper Ticket.
        /// Not included with the request - Uses Profile Defaults or System Defaults.
        /// </summary>
        [XmlAttribute()]
        public bool IssueElectronicTicket
        {
            get { return issueElectronicTicketField; }
            set
            {
                issueElectronicTicketField = value;
            }
        }
        [XmlIgnore()]
        public bool IssueElectronicTicketSpecified
        {
            get { return issueElectronicTicketFieldSpecified; }
            set
            {
                issueElectronicTicketFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Initiates a transaction to a back office system to send the reservation to a ticket printer.
    /// This element must have an accompanying itinerary section with at least one air segment specifying the price.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
    public class BackOfficeHandOff
    {

        private typeBackOffice typeField;
        private string locationField;
        private string pseudoCityCodeField;

        /// <summary>
        /// Type="GDS": Allows you to set the back office to an external ticket office.
        /// Type="MAN": Allows you to manually issue tickets.
        /// </summary>
        [XmlAttribute()]
        public typeBackOffice Type
        {
            get { return typeField; }
            set
            {
                typeField = value;
            }
        }
        /// <summary>
        /// Location: The location where the printer is located.
        /// </summary>
        [XmlAttribute()]
        public string Location
        {
            get { return locationField; }
            set
            {
                locationField = value;
            }
        }
        /// <summary>
        /// PseudoCityCode: Specify the related back office name.
        /// </summary>
        [XmlAttribute()]
        public string PseudoCityCode
        {
            get { return pseudoCityCodeField; }
            set
            {
                pseudoCityCodeField = value;
            }
        }
    }

    /// <summary>
    /// Itinerary
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
    public class Itinerary
    {

        private typeItinerary typeField;
        private bool typeFieldSpecified;
        private typeItineraryOption optionField;
        private bool optionFieldSpecified;
        private bool separateIndicatorField;
        private bool separateIndicatorFieldSpecified;

        /// <summary>
        /// Determines the segment data for the voucher.
        /// EXX: Voucher Valid for Electronic Tickets only.
        /// MXX: Voucher Valid for Manual Tickets only.
        /// </summary>
        [XmlAttribute()]
        public typeItinerary Type
        {
            get { return typeField; }
            set
            {
                typeField = value;
            }
        }
        /// <summary>
        /// Identifies whether the Type field has been specified.
        /// </summary>
        [XmlIgnore()]
        public bool TypeSpecified
        {
            get { return typeFieldSpecified; }
            set
            {
                typeFieldSpecified = value;
            }
        }
        /// <summary>
        /// Optional. Specifies the itinerary option for another agency or back office system.
        /// </summary>
        [XmlAttribute()]
        public typeItineraryOption Option
        {
            get { return optionField; }
            set
            {
                optionField = value;
            }
        }
        /// <summary>
        /// Identifies whether the Option field has been specified.
        /// </summary>
        [XmlIgnore()]
        public bool OptionSpecified
        {
            get { return optionFieldSpecified; }
            set
            {
                optionFieldSpecified = value;
            }
        }
        /// <summary>
        /// Flag to determine if the payment card is to be
        /// applied to multiple tickets.
        /// When SeparateIndicator is true = One payment card per ticket
        /// When SeparateIndicator is false = One payment card for all tickets.
        /// </summary>
        [XmlAttribute()]
        public bool SeparateIndicator
        {
            get { return separateIndicatorField; }
            set
            {
                separateIndicatorField = value;
            }
        }
        /// <summary>
        /// Identifies whether the SeparateIndicator field has been specified.
        /// </summary>
        [XmlIgnore()]
        public bool SeparateIndicatorSpecified
        {
            get { return separateIndicatorFieldSpecified; }
            set
            {
                separateIndicatorFieldSpecified = value;
            }
        }
    }
}
