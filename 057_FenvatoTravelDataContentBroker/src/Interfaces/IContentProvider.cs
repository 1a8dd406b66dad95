/*
 * Contract a content provider implements for shopping, vendor-data lookup, pricing, booking, seat
 * sale, prepay lookup, refund, retrieval and modification. Every method takes the ContentProvider
 * plus session and security tokens. Shop alone builds a list of Transaction objects from
 * SearchParams. The rest exchange XElement payloads, and most of them are keyed by the tokenAry
 * element.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public interface IContentProvider
    {
        /// <summary>
        /// Processes the Shop request to the content provider
        /// </summary>
        List<Transaction> Shop(SearchParams parameters, ContentProvider provider, string sessionToken,
            string securityToken, string carrier);

        /// <summary>
        /// Takes the booking file with an expected currency and credit card fee, and returns
        /// vendor-specific XML for that booking.
        /// </summary>
        XElement GetVendorSpecificData(XElement tokenAry, ContentProvider provider, XElement bookingFile, string expCurr, double cCardFee,
            string sessionToken, string securityToken, string carrier);

        /// <summary>
        /// Processes the Price request to the content provider
        /// </summary>
        XElement Price(XElement tokenAry, ContentProvider provider, XElement priceRequest, XElement extraDataInformation, string sessionToken, string securityToken, string carrier);

        /// <summary>
        /// bookReqType names the kind of book request, and bookOnHold and storeFare are separate
        /// flags beside it.
        /// </summary>
        XElement Book(XElement tokenAry, ContentProvider provider,XElement bookRequest, string bookReqType, XElement extraDataInformation, string sessionToken, string securityToken, string carrier, bool bookOnHold, bool storeFare);

        XElement SellSeat(XElement tokenAry, XElement seatRequest, ContentProvider provider, string sessionToken, string securityToken);

        XElement GetPrePayNumber(string travelerName, string loyaltyCard, string prePayCard, string carrierIataCode, ContentProvider provider, string sessionToken, string securityToken);
        /// <summary>
        /// Variant of GetPrePayNumber that takes several prepay cards at once and no traveler name
        /// or loyalty card.
        /// </summary>
        XElement GetPrePayNumberMultiPrePayCard(List<string> prePayCards, string carrierIataCode, ContentProvider provider, string sessionToken, string securityToken);

        /// <summary>
        /// The refund quote is requested by tcrNumber, while RefundNhcAir takes
        /// extraDataInformation instead.
        /// </summary>
        XElement QuoteRefundNhcAir(XElement tokenAry, ContentProvider provider, string sessionToken, string securityToken, string tcrNumber, string carrier);

        XElement RefundNhcAir(XElement tokenAry, ContentProvider provider, string sessionToken, string securityToken, string carrier, XElement extraDataInformation);

        XElement RetrieveNonHostContentBooking(XElement tokenAry, ContentProvider provider, string vendor, string providerLocatorCode, string sessionToken, string securityToken);

        XElement ModifyNonHostContentBooking(XElement tokenAry, ContentProvider provider, string vendor, XElement modifyRequest, string sessionToken, string securityToken);
    }
}
