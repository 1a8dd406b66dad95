/*
 * Contract for a content provider that a broker calls at each stage of a booking: shopping,
 * pricing, booking, seat sales, prepay numbers, refunds, and retrieving or modifying a booking.
 * Every member takes a ContentProvider plus session and security tokens, eight of the eleven also
 * take the tokenAry element, and all but Shop return their result as XML.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvato.TravelData.ShoppingBroker.Models;
using ContentProvider = Fenvato.TravelData.ContentBroker.Models.ContentProvider;
using SearchParams = Fenvato.TravelData.ContentBroker.Models.SearchParams;
using Transaction = Fenvato.TravelData.ContentBroker.Models.Transaction;

namespace Fenvato.TravelData.ShoppingBroker.Interfaces
{
    public interface IContentProvider
    {
        /// <summary>
        /// Shop is the only member returning typed results, a list of Transaction objects rather
        /// than an XElement.
        /// </summary>
        List<Transaction> Shop(SearchParams parameters,
            ContentProvider provider, string sessionToken, string securityToken, string carrier);

        XElement GetVendorSpecificData(XElement tokenAry,
            ContentProvider provider,
            XElement bookingFile,
            string expCurr, double cCardFee, string sessionToken, string securityToken, string carrier);

        XElement Price(XElement tokenAry,
            ContentProvider provider,
            XElement priceRequest, XElement extraDataInformation, string sessionToken, string securityToken, string carrier);

        /// <summary>
        /// bookOnHold and storeFare are per-call flags, so one provider instance can hold, ticket
        /// or store fares as each request asks.
        /// </summary>
        XElement Book(XElement tokenAry,
            ContentProvider provider,
            XElement bookRequest,
            string bookReqType,
            XElement extraDataInformation, string sessionToken, string securityToken, string carrier, bool bookOnHold, bool storeFare);

        XElement SellSeat(XElement tokenAry,
            XElement seatRequest,
            ContentProvider provider, string sessionToken, string securityToken);

        XElement GetPrePayNumber(string travelerName,
            string loyaltyCard,
            string prePayCard,
            string carrierIataCode,
            ContentProvider provider, string sessionToken, string securityToken);

        /// <summary>
        /// Takes a list of prepay cards in place of the single card, traveler name and loyalty card
        /// that GetPrePayNumber takes.
        /// </summary>
        XElement GetPrePayNumberMultiPrePayCard(List<string> prePayCards,
            string carrierIataCode,
            ContentProvider provider, string sessionToken, string securityToken);


        /// <summary>
        /// The quote takes a tcrNumber but no extraDataInformation, while RefundNhcAir takes
        /// extraDataInformation and no tcrNumber.
        /// </summary>
        XElement QuoteRefundNhcAir(XElement tokenAry, ContentProvider provider, string sessionToken, string securityToken, string tcrNumber, string carrier);

        XElement RefundNhcAir(XElement tokenAry,
            ContentProvider provider, string sessionToken, string securityToken, string carrier, XElement extraDataInformation);

        XElement RetrieveNonHostContentBooking(XElement tokenAry,
            ContentProvider provider,
            string vendor,
            string providerLocatorCode, string sessionToken, string securityToken);

        XElement ModifyNonHostContentBooking(XElement tokenAry,
            ContentProvider provider,
            string vendor,
            XElement modifyRequest, string sessionToken, string securityToken);
    }
}
