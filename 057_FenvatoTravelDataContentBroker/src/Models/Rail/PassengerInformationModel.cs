namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Model for obtain information about the passengers
    /// </summary>
    [Serializable]
    public class PassengerInformationModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the discount cards.
        /// </summary>
        /// <value>
        /// The discount cards.
        /// </value>
        public List<DiscountCardModel> DiscountCards { get; set; }

        /// <summary>
        /// Gets or sets the loyalty cards.
        /// </summary>
        /// <value>
        /// The loyalty cards.
        /// </value>
        public List<DiscountCardModel> LoyaltyCards { get; set; }

        /// <summary>
        /// Gets or sets the corporate cards.
        /// </summary>
        /// <value>
        /// The corporate cards.
        /// </value>
        public List<DiscountCardModel> CorporateCards { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the agency email.
        /// </summary>
        /// <value>
        /// The agency email.
        /// </value>
        public string AgencyEmail { get; set; }

        /// <summary>
        /// Gets or sets the name of the given.
        /// </summary>
        /// <value>
        /// The name of the given.
        /// </value>
        public string GivenName { get; set; }

        /// <summary>
        /// Gets or sets the name prefix.
        /// </summary>
        /// <value>
        /// The name prefix.
        /// </value>
        public string NamePrefix { get; set; }

        /// <summary>
        /// Gets or sets the surname.
        /// </summary>
        /// <value>
        /// The surname.
        /// </value>
        public string Surname { get; set; }

        /// <summary>
        /// Gets or sets the name of the middle.
        /// </summary>
        /// <value>
        /// The name of the middle.
        /// </value>
        public string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>
        /// The ticket number.
        /// </value>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the ticket key.
        /// </summary>
        /// <value>
        /// The ticket key.
        /// </value>
        public string TicketKey { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        /// <value>
        /// The date of birth.
        /// </value>
        public string DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the PTC.
        /// </summary>
        /// <value>
        /// The PTC.
        /// </value>
        public string PTC { get; set; }

        /// <summary>
        /// Gets or sets the passenger number.
        /// </summary>
        /// <value>
        /// The passenger number.
        /// </value>
        public int PassengerNumber { get; set; }
    }
}
