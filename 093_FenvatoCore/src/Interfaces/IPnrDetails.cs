/*
 * PNR contents as lists of remarks, cards, emails, phones, passengers and itinerary lines, with
 * addresses, ticketing and payment. Helpers format commands and read cards and per-chain codes.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Pnr;

namespace Fenvato.Core.Interfaces
{
    public interface IPnrDetails
    {
        List<PnrRemark> Remarks { get; set; }
        List<FrequentFlyerCard> FrequentFlyerCards { get; set; }
        List<PnrEmail> EmailAddresses { get; set; }
        List<PnrPhoneNumber> PhoneNumbers { get; set; }
        PnrAddress CustomerAddress { get; set; }
        PnrAddress DeliveryAddress { get; set; }
        TicketingIssue TicketingIssue { get; set; }
        PaymentInfo PaymentInfo { get; set; }
        bool HasCreditCardDetails { get; }
        List<string> BusinessFileNames { get; set; }
        List<string> PassengerInfoStrings { get; set; }
        bool IsOnePData { get; set; }
        /// <summary>
        /// Maps one command to one string, while GetPnrDetailsByCustomCommand returns a list of
        /// lines.
        /// </summary>
        Func<string, string> GetPnrDetailsByCustomCommandFunc { get; set; }
        List<string> PersonalFileNames { get; set; }
        bool HasInteractiveWordFiles { get; set; }
        List<PnrPassenger> Passengers { get; set; }
        List<string> ItineraryData { get; set; }
        
        string FormatPnrCommand(PaymentCommandType payment, ICreditCardsProvider creditCardsProvider);
        List<string> GetPnrDetailsByCustomCommand(string command);
        /// <summary>
        /// Reading cards from remarks takes an ICreditCardsProvider, while GetGreditCardFromFop
        /// takes none.
        /// </summary>
        List<ICreditCardDetails> GetCreditCardsFromRemarks(ICreditCardsProvider creditCardsProvider);
        ICreditCardDetails GetGreditCardFromFop();
        /// <summary>
        /// Both lookups take a chain and a brand and return a list for that pair.
        /// </summary>
        List<string> CoprorateDiscountCodesByHotelChain(string hotelChain, string hotelBrand);
        List<string> GetFrequetGuestNumbersForHotelChain(string hotelChain, string hotelBrand);
        string GetFormattedCreditCard(ICreditCardsProvider creditCardsProvider);
    }
}
