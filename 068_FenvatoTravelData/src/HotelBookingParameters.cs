using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A collection of values that refine hotel availabilities and makes it easier to create a booking.
    /// </summary>
    public class HotelBookingParameters
    {
        /// <summary>
        /// Initializes a new instance of <see cref="HotelBookingParameters"/> class.
        /// </summary>
        public HotelBookingParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="HotelBookingParameters"/> class.
        /// </summary>
        /// <param name="availabilitySearch">A availability search object containing values useful for a hotel booking.</param>
        public HotelBookingParameters(Search.HotelSearch availabilitySearch)
        {
            if (availabilitySearch == null)
            {
                // The search is required here. The parameterless constructor leaves every value at
                // its default.
                throw new ArgumentNullException("availabilitySearch");
            }

            NumberOfAdultRollaways = availabilitySearch.NumberOfAdultRollaways;
            NumberOfChildRollaways = availabilitySearch.NumberOfChildRollaways;
            NumberOfCribs = availabilitySearch.NumberOfCribs;
            NumberOfRooms = availabilitySearch.NumberOfRooms;

            // Only the first frequent guest identifier is carried over, and the others are
            // dropped.
            if (availabilitySearch.FrequentGuestIdentifiers.Count > 0)
            {
                // The whole collection is copied to an array just to read its first entry.
                FrequentGuest = System.Linq.Enumerable.ToArray(availabilitySearch.FrequentGuestIdentifiers)[0];
            }

            // ExtraAdults, ExtraChildren and the guest details are not taken from the search, so
            // they stay at zero or null.
            CorporateDiscountNumber = availabilitySearch.CorporateDiscountNumber;
        }

        /// <summary>
        /// Gets or sets the credit card used for the booking guarantee.
        /// </summary>
        /// <value>
        /// The credit card used for guarantee.
        /// </value>
        public CreditCard CreditCardForGuarantee { get; set; }

        /// <summary>
        /// Gets or sets the guarantee text.
        /// </summary>
        /// <value>
        /// The guarantee text.
        /// </value>
        public string GuaranteeText { get; set; }

        /// <summary>
        /// Gets or sets the credit card used for deposit payment.
        /// </summary>
        /// <value>
        /// The credit card used for deposit payment.
        /// </value>
        public CreditCard CreditCardForDeposit { get; set; }

        /// <summary>
        /// Gets or sets the deposit text.
        /// </summary>
        /// <value>
        /// The deposit text.
        /// </value>
        public string DepositText { get; set; }

        /// <summary>
        /// Gets or sets the special service requests such as "WF" for wheel chair access.
        /// </summary>
        /// <value>
        /// The special service request.
        /// </value>
        public string SpecialServiceRequest { get; set; }

        /// <summary>
        /// Gets or sets the frequent flyer used for noting a booking for benefits purposes.
        /// </summary>
        /// <value>
        /// The frequent flyer.
        /// </value>
        public FrequentFlyer FrequentFlyer { get; set; }

        /// <summary>
        /// Gets or sets the frequent guest identifers.
        /// </summary>
        /// <value>
        /// The frequent guest identifers.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "guest", Justification = "The property represents a Hotel Frequent Guest object")]
        public FrequentHotelGuest FrequentGuest { get; set; }

        /// <summary>
        /// Gets or sets the inside sell frequent guest identifers.
        /// </summary>
        /// <value>
        /// The inside sell frequent guest identifers.
        /// </value>
        public string InsideSellFrequentGuestNumber { get; set; }

        /// <summary>
        /// Gets or sets the corporate discount number.
        /// </summary>
        /// <value>
        /// The corporate discount number.
        /// </value>
        public string CorporateDiscountNumber { get; set; }

        /// <summary>
        /// Gets or sets the number of rooms to book.
        /// </summary>
        /// <value>
        /// The number of rooms.
        /// </value>
        public int NumberOfRooms { get; set; }

        /// <summary>
        /// Gets or sets the number of extra adults. This value count against the <see cref="HotelSearch.MaximumAdultsPerRoom"/>.
        /// </summary>
        /// <value>
        /// The extra adults.
        /// </value>
        public int ExtraAdults { get; set; }

        /// <summary>
        /// Gets or sets the number of extra children. This value count against the <see cref="HotelSearch.MaximumChildrenPerRoom"/> and <see cref="HotelSearch.SayguestBedAfterAge">saygeust age</see>.
        /// </summary>
        /// <value>
        /// The extra children.
        /// </value>
        public int ExtraChildren { get; set; }

        /// <summary>
        /// Gets or sets the number of adult roll aways allowed. This value count against the <see cref="HotelSearch.MaximumAdultsPerRoom"/> and hotel's roll away inventory.
        /// </summary>
        /// <value>
        /// The number of adult roll aways .
        /// </value>
        public int NumberOfAdultRollaways { get; set; }

        /// <summary>
        /// Gets or sets the number of child roll aways allowed. This value count against the <see cref="HotelSearch.MaximumChildrenPerRoom"/> hotel's roll away inventory and <see cref="HotelSearch.SayguestBedAfterAge">saygeust age</see>.
        /// </summary>
        /// <value>
        /// The number of child roll aways.
        /// </value>
        public int NumberOfChildRollaways { get; set; }

        /// <summary>
        /// Gets or sets the number of cribs allowed. This value count against the <see cref="HotelSearch.MaximumCribsPerRoom"/> hotel's crib inventory and <see cref="HotelSearch.SaycribAfterAge"/>.
        /// </summary>
        /// <value>
        /// The number of cribs.
        /// </value>
        public int NumberOfCribs { get; set; }

        /// <summary>
        /// Gets or sets the first name of the person booking the room.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name of the person booking the room.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the customer address.
        /// </summary>
        /// <value>
        /// The customer address.
        /// </value>
        public string CustomerAddress { get; set; }

        /// <summary>
        /// Gets or sets the tour number.
        /// </summary>
        /// <value>
        /// The tour number.
        /// </value>
        public string TourNumber { get; set; }

        /// <summary>
        /// Gets or sets the confirmation number.
        /// </summary>
        /// <value>
        /// The confirmation number.
        /// </value>
        public string ConfirmationNumber { get; set; }

        /// <summary>
        /// Gets or sets the segment number.
        /// </summary>
        /// <value>
        /// The segment number.
        /// </value>
        public int? SegmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        /// <value>
        /// The remarks.
        /// </value>
        public IEnumerable<string> Remarks { get; set; }
        
        /// <summary>
        /// Gets or sets the booking source.
        /// </summary>
        /// <value>
        /// The booking source.
        /// </value>
        public string BookingSource { get; set; }

        /// <summary>
        /// Gets or sets the booking reason.
        /// </summary>
        /// <value>
        /// The booking reason.
        /// </value>
        public string BookingReason { get; set; }

        /// <summary>
        /// Gets or sets the credit card for advance payment.
        /// </summary>
        /// <value>
        /// The credit card for advance payment.
        /// </value>
        public CreditCard CreditCardForAdvancePayment { get; set; }

        /// <summary>
        /// Gets or sets the direct bill information.
        /// </summary>
        /// <value>
        /// The direct bill information.
        /// </value>
        public string DirectBillInformation { get; set; }

        /// <summary>
        /// Gets or sets the free form text.
        /// </summary>
        /// <value>
        /// The free form text.
        /// </value>
        public string FreeFormText { get; set; }

        /// <summary>
        /// Gets or sets the type of the conferma payment.
        /// </summary>
        /// <value>
        /// The type of the conferma payment.
        /// </value>
        public ConfermaPayment ConfermaPaymentType { get; set; }

        /// <summary>
        /// Gets or sets the identification number.
        /// </summary>
        /// <value>
        /// The identification number.
        /// </value>
        public string IdentificationNumber { get; set; }

        /// <summary>
        /// Gets or sets the rate quote indicator.
        /// </summary>
        /// <value>
        /// The rate quote indicator.
        /// </value>
        public string RateQuoteIndicator { get; set; }

        /// <summary>
        /// Gets or sets the Garrino Commission.
        /// </summary>
        /// <value>
        /// The Garrino Commission.
        /// </value>
        public string GarrinoCommission { get; set; }

        /// <summary>
        /// Gets or sets the Garrino Meal Plan.
        /// </summary>
        /// <value>
        /// The Garrino Meal Plan.
        /// </value>
        public string GarrinoMealPlan { get; set; }

        /// <summary>
        /// Gets or sets the Garrino Special Print.
        /// </summary>
        /// <value>
        /// The Garrino Special Print.
        /// </value>
        public string GarrinoSpecialPrint { get; set; }

        /// <summary>
        /// Gets or sets the Garrino Written Confirmation.
        /// </summary>
        /// <value>
        /// The Garrino Written Confirmation.
        /// </value>
        public bool GarrinoWrittenConfirmation { get; set; }

        /// <summary>
        /// Gets or sets the Number of Children.
        /// </summary>
        /// <value>
        /// The Number of Children.
        /// </value>
        public string NumberOfChildren { get; set; }

        /// <summary>
        /// Gets or sets the Child Ages.
        /// </summary>
        /// <value>
        /// The Child Ages.
        /// </value>
        public Collection<string> ChildAges { get; set; }

        /// <summary>
        /// Gets or sets the agency's email address to be used for SendCustomerEmail.
        /// </summary>
        /// <value>
        /// The agency's email address.
        /// </value>
        public string AgencyEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the traveler's email address to be used for SendCustomerEmail.
        /// </summary>
        /// <value>
        /// The traveler's email address.
        /// </value>
        public string TravelerEmailAddress { get; set; }
    }
}
