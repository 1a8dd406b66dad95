/*
 * Turns the booking form's display model into an IBookingInfo. Create copies the main fields, then
 * FillModifiers adds one modifier for each optional guest, card, loyalty and note field, and after
 * those the extra payment modifiers chosen by the form of payment. The card number for a
 * credit-card payment comes from GetUnmaskedCardNumber, which prefers the unmasked value.
 * SelectedFormOfPayment and CreditCardDetails are read without null checks, so the model must have
 * both set.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Factories
{
    public class BookingInfoFactory : IBookingInfoFactory
    {
        public IBookingInfo Create(BookingDetailsDisplayModel bookingDetailsDisplayModel, IHotelIdentifier hotelIdentifier = null)
	    {
	        var bookingInfo = new BookingInfo
	        {
	            AdultsAmount = bookingDetailsDisplayModel.AdultsAmount,
	            RoomsAmount = (int) bookingDetailsDisplayModel.RoomsCount,
	            RateCode = bookingDetailsDisplayModel.RatePlanType,
	            RateAccessCode = bookingDetailsDisplayModel.RateAccessCode,
	            HotelIdentifier = hotelIdentifier,
	            FormOfPayment = bookingDetailsDisplayModel.SelectedFormOfPayment.FormOfPayment
	        };

	        FillModifiers(bookingInfo, bookingDetailsDisplayModel);

	        return bookingInfo;
	    }

	    /// <summary>
	    /// Every common modifier is added whether or not its model value is filled in, so empty
	    /// fields still produce entries; the payment-specific ones come last.
	    /// </summary>
	    private void FillModifiers(IBookingInfo bookingInfo, BookingDetailsDisplayModel model)
	    {
	        bookingInfo.Modifiers.Add(ModifierType.ExtraAdults, model.ExtraAdults);

	        bookingInfo.Modifiers.Add(ModifierType.ExtraChildren, model.ExtraChildren);

	        bookingInfo.Modifiers.Add(ModifierType.InfantCrib, model.InfantCrib);

	        bookingInfo.Modifiers.Add(ModifierType.AdultRollaway, model.AdultRollaway);

	        bookingInfo.Modifiers.Add(ModifierType.ChildRollaway, model.ChildRollaway);

	        bookingInfo.Modifiers.Add(ModifierType.PaymentType, model.PaymentType);

            bookingInfo.Modifiers.Add(ModifierType.CardholderName, model.CreditCardDetails.CardholderName);

            bookingInfo.Modifiers.Add(ModifierType.CardSecurityCode, model.CreditCardDetails.CardSecurityCode);

            bookingInfo.Modifiers.Add(ModifierType.FrequentGuestId, model.FrequentGuestId);

            bookingInfo.Modifiers.Add(ModifierType.FrequentFlyerId, model.FrequentFlyerId);

	        bookingInfo.Modifiers.Add(ModifierType.CorporateDiscountId, model.CorporateDiscountId);

            bookingInfo.Modifiers.Add(ModifierType.SpecialService, model.SpecialService);

            bookingInfo.Modifiers.Add(ModifierType.NameOverride, model.NameOverride);

            bookingInfo.Modifiers.Add(ModifierType.Address, model.Address);

            bookingInfo.Modifiers.Add(ModifierType.TourNumber, model.TourNumber);

            bookingInfo.Modifiers.Add(ModifierType.BookingSource, model.BookingSource);

            bookingInfo.Modifiers.Add(ModifierType.SpecialPrint, model.SpecialPrint);

            // Only the four payment forms below add a payment modifier; any other form adds
            // nothing beyond the common ones above.
            switch (model.SelectedFormOfPayment.FormOfPayment)
	        {
                case FormOfPayment.CreditCard:
                    // Bundles expiry, type, security code and holder name, which are also added
                    // separately above, with the unmasked card number.
                    bookingInfo.Modifiers.Add(ModifierType.CreditCard, new CreditCardDetails
                    {
                        ExpirationDate = model.CreditCardDetails.ExpirationDate,
                        CardNumber = GetUnmaskedCardNumber(model),
                        CardType = model.CreditCardDetails.CardType,
                        CvvCode = model.CreditCardDetails.CardSecurityCode,
                        HolderName = model.CreditCardDetails.CardholderName
                    });
                    break;

                case FormOfPayment.AgencyGuarantee:
                    // The agency guarantee carries only the Iata value, so IataDetails must be set
                    // for this form.
                    bookingInfo.Modifiers.Add(ModifierType.AgencyGuarantee, model.IataDetails.Iata);
                    break;

                case FormOfPayment.ConfermaNewDeployment:
                    // Parsed with invariant culture and any number style, so "1,234.50" gives
                    // 1234.50; missing details or text that fails to parse give 0.
                    var amount = decimal.TryParse(model.ConfermaDetails?.TotalAmount, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var parsedAmount) ? parsedAmount : 0m;
                    // The type is fixed to the van value and fax sending is off; missing details
                    // leave the text fields null and the instructions an empty list, with each
                    // instruction converted by ToString.
                    bookingInfo.Modifiers.Add(ModifierType.ConfermaNewDeployment, new ConfermaDetails
                    {
                        ConfermaType = ConfermaType.ConfermaVan,
                        AccountId = model.ConfermaDetails?.AccountIdOrName,
                        EmailAddress = model.ConfermaDetails?.AlternativeEmail,
                        HotelFaxNumber = model.ConfermaDetails?.HotelFaxNumber,
                        IsSendFaxActive = false,
                        TravelerEmailAddress = model.ConfermaDetails?.TravelerEmail,
                        
                        PaymentLimitAmount = amount,
                        Currency = model.Total.Currency, 
                        PaymentInstructions = model.ConfermaDetails?.SelectedPaymentInstructions?.Select(pi => pi.ToString()).ToList() ?? new List<string>(),
                        PaymentInstructionFreeFormText = model.ConfermaDetails?.FreeFormText,
                        ManualInput = !(model.Total.Value.HasValue && (decimal)model.Total.Value.Value == amount)
                    });
                    break;

                case FormOfPayment.ConfermaAlreadyDeployedCard:
                    // Uses the credit-card type and adds the deployment id, but carries no amount,
                    // currency or instructions.
                    bookingInfo.Modifiers.Add(ModifierType.ConfermaAlreadyDeployedCard, new ConfermaDetails
                    {
                        ConfermaType = ConfermaType.ConfermaCreditCard,
                        DeploymentId = model.ConfermaDetails?.DeploymentId,
                        AccountId = model.ConfermaDetails?.AccountIdOrName,
                        EmailAddress = model.ConfermaDetails?.AlternativeEmail,
                        HotelFaxNumber = model.ConfermaDetails?.HotelFaxNumber,
                        IsSendFaxActive = false,
                        TravelerEmailAddress = model.ConfermaDetails?.TravelerEmail
                    });
                    break;
            }
	    }

        /// <summary>
        /// Prefers the unmasked number and falls back to CardNumber when that is null; returns null
        /// when the model or its card details are missing.
        /// </summary>
        private System.Security.SecureString GetUnmaskedCardNumber(BookingDetailsDisplayModel bookingDetailsDisplayModel)
        {
            var creditCardDetails = bookingDetailsDisplayModel?.CreditCardDetails;

            if (creditCardDetails == null)
            {
                return null;
            }

            return creditCardDetails.UnmaskedCardNumber ?? creditCardDetails.CardNumber;
        }
    }
}
