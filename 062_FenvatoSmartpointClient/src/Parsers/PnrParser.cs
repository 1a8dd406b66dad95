/*
 * Converts a booking file into a PnrDetails object for the core domain. ParsePnrDetails runs five
 * private steps on one fresh PnrDetails, each filling its own properties: remarks, frequent flyer
 * cards, contact and passenger data, payment, and ticketing. The steps share only that object and
 * read the booking file without changing it. PopulateItineraryInfo is separate and public;
 * ParsePnrDetails does not call it, so a caller attaches itinerary command output to an existing
 * PnrDetails afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.TravelData;
using Fenvato.TravelData.Converters;
using FormOfPayment = Fenvato.TravelData.FormOfPayment;
using TicketingType = Fenvato.TravelData.TicketingType;

namespace Fenvato.SmartpointClient.Parsers
{
    public static class PnrParser
    {
        public static IPnrDetails ParsePnrDetails(IBookingFile bookingFile)
        {
            // A null booking file, or one flagged as holding no data, gives null rather than an
            // empty PnrDetails, so callers must check the result.
            if (bookingFile == null || bookingFile.BookingFileContainsNoData) return null;

            var pnr = new PnrDetails();
            PopulateRemarks(pnr,bookingFile);
            PopulateMileageMembershipData(pnr,bookingFile);
            PopulatePassangerInformation(pnr,bookingFile);
            PopulatePaymentInfo(pnr,bookingFile);
            PopulateTicketingInfo(pnr,bookingFile);
            return pnr;
        }

        private static void PopulateRemarks(IPnrDetails pnr, IBookingFile bookingFile)
        {
            var remarks = bookingFile.Remarks;
            // Missing remarks become an empty list, so Remarks is never null after parsing.
            if (remarks == null)
            {
                pnr.Remarks = new List<PnrRemark>();
                return;
            }


            pnr.Remarks = remarks.Select(r => new PnrRemark
            {
                Text = r.Text,
                Category = r.Category,
                Number = r.Number
            }).ToList();
        }

        private static void PopulateMileageMembershipData(IPnrDetails pnr, IBookingFile bookingFile)
        {
            var passengers = bookingFile.Passengers;

            // A null or empty passenger list gives an empty card list.
            if (passengers == null || !passengers.Any())
            {
                pnr.FrequentFlyerCards = new List<FrequentFlyerCard>();
                return;
            }

            // Flattens every passenger's cards into one list and stamps each card with that
            // passenger's number and names; for example, passengers with two and one cards yield
            // three entries. A card without an airline gets a null AirlineCode and VendorType.
            pnr.FrequentFlyerCards = passengers.SelectMany(p => p.FrequentFlyerCards.Select(fc => new FrequentFlyerCard
            {
                AirlineCode = fc.Airline?.Code,
                CardNumber = fc.Number,
                VendorType = fc.Airline?.VendorType,
                PassendgerNumber = p.PassengerNumber,
                PassengerFirstName = p.FirstName,
                PassengerLastName = p.LastName
            })).ToList();
        }

        private static void PopulatePassangerInformation(IPnrDetails pnr, IBookingFile bookingFile)
        {
            // This parser always sets IsOnePData to false.
            pnr.IsOnePData = false;

            // Unlike remarks, a null source list leaves EmailAddresses and PhoneNumbers null
            // instead of empty.
            pnr.EmailAddresses = bookingFile.EmailAddresses
                ?.Select(e => new PnrEmail
                {
                    Address = e.Address,
                    Number = e.Number,
                    IsFromAddress = e.IsFromAddress,
                    IsToAddress = e.IsToAddress
                }).ToList();

            // CityCode is read from the phone's IataLocation and is null when the phone has no
            // location.
            pnr.PhoneNumbers = bookingFile.PhoneNumbers
                ?.Select(p => new PnrPhoneNumber
                {
                    CityCode = p.CityCode?.CityCode,
                    Number = p.Number,
                    PhoneNumber = p.PhoneNumber,
                    TypeCode = p.TypeCode
                }).ToList();

            // An address absent from the booking file leaves its PnrAddress property unset;
            // CityName receives the combined CityAndCountry value as it is.
            if (bookingFile.CustomerAddress != null)
            {
                pnr.CustomerAddress =  new PnrAddress
                {
                    Street = bookingFile.CustomerAddress.Street,
                    CityName = bookingFile.CustomerAddress.CityAndCountry,
                    CountryCode = bookingFile.CustomerAddress.CountryCode,
                    StateName = bookingFile.CustomerAddress.State,
                    PostalCode = bookingFile.CustomerAddress.PostalCode,
                    PersonName = bookingFile.CustomerAddress.Name
                };
            }

            if (bookingFile.DeliveryAddress != null)
            {
                pnr.DeliveryAddress =  new PnrAddress
                {
                    Street = bookingFile.DeliveryAddress.Street,
                    CityName = bookingFile.DeliveryAddress.CityAndCountry,
                    CountryCode = bookingFile.DeliveryAddress.CountryCode,
                    StateName = bookingFile.DeliveryAddress.State,
                    PostalCode = bookingFile.DeliveryAddress.PostalCode,
                    PersonName = bookingFile.DeliveryAddress.Name
                };
            }

             // Passengers always ends up non-null, and it is empty when the booking file has none.
             pnr.Passengers = new List<PnrPassenger>();
            
            if (bookingFile.Passengers != null && bookingFile.Passengers.Any())
            {
                foreach (var passenger in bookingFile.Passengers)
                {
                    // MiddleName is fetched by property name through ObjectHelper instead of
                    // through a typed member of the passenger.
                    pnr.Passengers.Add(new PnrPassenger
                    {
                        FirstName = passenger.FirstName,
                        MiddleName = ObjectHelper.GetValue<string>(passenger, "MiddleName"),
                        LastName = passenger.LastName,
                        FullName = passenger.FullName,
                        FirstNameAndPrefix = passenger.FirstNameAndPrefix,
                        Prefix = passenger.Prefix
                    } );
                }
            }
        }

        private static void PopulatePaymentInfo(IPnrDetails pnr, IBookingFile bookingFile)
        {
            // With no form of payment, PaymentInfo is left unset.
            FormOfPayment formOfPayment = bookingFile?.FormOfPayment;
            if (formOfPayment == null)
                return;

            string formOfPaymentData = ObjectHelper.GetValue<string>(formOfPayment, "FormOfPaymentData");
            string paymentData = null;
            // The starting PaymentType is a cast of the TypeOfPayment value, so it relies on both
            // enums sharing numeric values; the cases below may override it.
            PaymentType paymentType = (PaymentType)formOfPayment.TypeOfPayment;
            CreditCardDetails creditCard = null;

            switch (formOfPayment.TypeOfPayment)
            {
                case TypeOfPayment.Cash:
                    // Cash, non-refundable deposit cash and cheque fall back to the fixed codes S,
                    // X and CK when the raw payment text is null; an empty string is kept, because
                    // ?? replaces only null.
                    paymentData = formOfPaymentData ?? "S";
                    break;
                case TypeOfPayment.NonRefundableDepositCash:
                    paymentData = formOfPaymentData ?? "X";
                    break;
                case TypeOfPayment.Cheque:
                    paymentData = formOfPaymentData ?? "CK";
                    break;
                case TypeOfPayment.CreditCard:
                    // A card issued by Invoice becomes one text entry instead of card details. For
                    // example, IssuerCode AB gives CC, then AB, then the secured card number, and
                    // creditCard stays null.
                    if (formOfPayment.Issuer == CreditCardIssuer.Invoice)
                    {
                        paymentType = PaymentType.CreditCard;
                        paymentData =
                            $"{@"CC"}{formOfPayment.IssuerCode}{formOfPayment.CreditCardNumber.ToSecureString()}";
                    }
                    else
                    {
                        creditCard = new CreditCardDetails();
                        // For other cards a CreditCardDetails is built and paymentData stays null.
                        // CardType is set only when the issuer code is non-empty and does not
                        // convert to Invoice; otherwise it keeps its default.
                        if (!string.IsNullOrEmpty(formOfPayment.IssuerCode))
                        {
                            CreditCardIssuer creditCardIssuer = CreditCardIssuerConverter.ToCreditCardIssuer(formOfPayment.IssuerCode);
                            if (creditCardIssuer != CreditCardIssuer.Invoice)
                                creditCard.CardType = creditCardIssuer;
                        }
                        creditCard.ExpirationDate= formOfPayment.CreditCardExpirationDate;
                        creditCard.CardNumber =  formOfPayment.CreditCardNumber.ToSecureString();
                    }
                    break;
                default:
                    // Any other payment type passes the raw text through, which may be null.
                    paymentData = formOfPaymentData;
                    break;
            }

            pnr.PaymentInfo = new PaymentInfo
            {
                CreditCard = creditCard,
                PaymentType = paymentType,
                PaymentData = paymentData,
            };
        }

        private static void PopulateTicketingInfo(IPnrDetails pnr, IBookingFile bookingFile)
        {
            IBookingFileTicketIssue ticketIssue = bookingFile?.TicketIssue;
            // With no ticket issue, TicketingIssue is left unset.
            if (ticketIssue == null)
                return;
            // The issuance type and the free text both feed the converter. The result is then
            // mapped to the domain enum by name, so a member missing from the domain TicketingType
            // makes Enum.Parse throw ArgumentException.
            TicketingType ticketingType = TicketingTypeConverter.ToTicketingType(ticketIssue.IssuanceType, ticketIssue.Text);
            pnr.TicketingIssue = new TicketingIssue
            {
                Text = ticketIssue.Text,
                BranchPcc = ticketIssue.BranchPcc,
                ActionDateTime = ticketIssue.ActionDateTime,
                InternatinalAccountNumber = ticketIssue.InternalAccountNumber,
                TicketingType = (Fenvato.Core.Domain.Pnr.TicketingType)System.Enum.Parse(typeof(Fenvato.Core.Domain.Pnr.TicketingType), ticketingType.ToString()),
                ActionDateTimeIsDateOnly = ticketIssue.ActionDateTimeIsDateOnly,
                AirportCode = ticketIssue.TicketAtAirport?.Code,
                CarrierCode = ticketIssue.TicketByCarrier?.Code
            };
        }

        public static void PopulateItineraryInfo(IPnrDetails pnr, ReadOnlyCollection<string> itineraryCommandResponse)
        {
            // With a null PnrDetails or a null response the call does nothing, and any earlier
            // ItineraryData stays in place.
            if (pnr == null || itineraryCommandResponse == null)
                return;

            // Works on a copy, so the caller's read-only collection is left untouched.
            var itineraryData = new List<string>(itineraryCommandResponse);

            int itineraryDataLength = itineraryData.Count;
            // Drops one trailing line whose trimmed text starts with >; only the last line is
            // checked, and only once.
            if (itineraryDataLength > 0 && itineraryData[itineraryDataLength - 1].Trim().StartsWith(">"))
            {
                itineraryData.RemoveAt(itineraryDataLength - 1);
                itineraryDataLength--;
            }

            if (itineraryDataLength > 0)
            {
                // An empty result, or a last line that reads INVLD after trimming, stores null.
                // For example, the lines "1 XX", "INVLD", ">" lose the > line, then end in INVLD,
                // which gives null.
                if(itineraryData[itineraryDataLength - 1].Trim() == "INVLD")
                {
                    itineraryData = null;
                }
            }
            else
            {
                itineraryData = null;
            }

            pnr.ItineraryData = itineraryData;
        }
    }
}
