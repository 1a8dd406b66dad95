namespace Fenvato.TravelData.ShoppingBroker.Factory
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Fenvato.TravelData.ShoppingBroker.Helpers;
    using Fenvato.TravelData.ShoppingBroker.Interfaces;
    using Fenvato.TravelData.ShoppingBroker.Models;
    using ContentProvider = Fenvato.TravelData.ContentBroker.Models.ContentProvider;
    using ContentProviderHelper = Fenvato.TravelData.ContentBroker.Helpers.ContentProviderHelper;
    using SearchParams = Fenvato.TravelData.ContentBroker.Models.SearchParams;
    using Transaction = Fenvato.TravelData.ContentBroker.Models.Transaction;

    #endregion

    /// <summary>
    /// Class to work as a Factory Provider
    /// </summary>
    public class ContentProviderFactory
    {
        #region Static Fields

        /// <summary>
        /// The static factory instance.
        /// </summary>
        private static volatile ContentProviderFactory instance;

        /// <summary>
        /// The padlock object.
        /// </summary>
        private static readonly object padlock = new object();

        #endregion

        #region Fields

        /// <summary>
        /// Reference to the Content Provider Helper
        /// </summary>
        private readonly ContentProviderHelper contentProvidersHelper;

        #endregion

        /// <summary>
        /// Constructor of Factory
        /// </summary>
        public ContentProviderFactory()
        {
            // Each instance owns its own helper. The constructor is public, so instances other
            // than Instance can exist.
            this.contentProvidersHelper = new ContentProviderHelper();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the ContentProviderFactory Instance.
        /// </summary>
        public static ContentProviderFactory Instance
        {
            get
            {
                // Double-checked lock on a volatile field. Only the first caller that finds it
                // null inside the lock builds the shared instance, and later reads skip the lock.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new ContentProviderFactory();
                        }
                    }
                }

                return instance;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The Shop function call the correct Content Provider Shop client.
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="provider">
        /// The Content Provider configuration.
        /// </param>
        /// <param name="sessionToken">
        /// The session Token.
        /// </param>
        /// <param name="securityToken">
        /// The security Token.
        /// </param>
        /// <param name="carrier">
        /// opcional parameter that can be used for check if exists any (vendor/carrier) exclusion list rule.
        /// </param>
        /// <returns>
        /// List of Transaction data filled from content provider
        /// </returns>
        public List<Transaction> Shop(
            SearchParams parameters, 
            ContentProvider provider, 
            string sessionToken, 
            string securityToken, 
            string carrier)
        {
            // An empty list is returned when no client matches the provider type, the client
            // returns nothing, or anything throws.
            var transactions = new List<Transaction>();
            DateTime startTime = DateTime.Now;

            try
            {
                // A null client means no client exists for this provider type, and the default
                // result is returned unchanged.
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    var providerTransactions = providerClient.Shop(parameters, provider, sessionToken, securityToken, carrier);
                    if (providerTransactions.Any())
                    {
                        // The result is copied into a new list, so the caller never holds the
                        // client's own collection.
                        transactions = new List<Transaction>(providerTransactions);
                    }

                    DateTime endTime = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, "ContentProviderFactory.Shop");
            }

            return transactions;
        }


        /// <summary>
        /// The Retrieve vendor specific data does the action for the correct
        /// Content Provider.
        /// </summary>
        /// <param name="tokenAry">
        /// The token Ary.
        /// </param>
        /// <param name="provider">
        /// The Content Provider configuration.
        /// </param>
        /// <param name="bookingFile">
        /// The Booking File.
        /// </param>
        /// <param name="expCurr">
        /// The Expiration Currency.
        /// </param>
        /// <param name="cCardFee">
        /// The client card fee.
        /// </param>
        /// <param name="sessionToken">
        /// The session Token.
        /// </param>
        /// <param name="securityToken">
        /// The security Token.
        /// </param>
        /// <param name="carrier">
        /// opcional parameter that can be used for check if exists any (vendor/carrier) exclusion list rule.
        /// </param>
        /// <returns>
        /// Vendor specific node.
        /// </returns>
        public XElement GetVendorSpecificData(
            XElement tokenAry, 
            ContentProvider provider, 
            XElement bookingFile, 
            string expCurr, 
            double cCardFee, 
            string sessionToken, 
            string securityToken, 
            string carrier)
        {
            // If no client matches, this empty VendorSpecificData element is what is returned.
            XElement vendorSpecificData = new XElement("VendorSpecificData");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    vendorSpecificData = providerClient.GetVendorSpecificData(
                        tokenAry, 
                        provider, 
                        bookingFile, 
                        expCurr, 
                        cCardFee, 
                        sessionToken, 
                        securityToken, 
                        carrier);
                }
            }
            catch (Exception ex)
            {
                // The assignment happens only when the client call succeeds, so on an exception
                // ErrorMessage is set on the default empty element.
                vendorSpecificData.SetElementValue("ErrorMessage", ex.Message);
            }

            // Reordering also runs on error and default replies; without matching ControlGroups
            // the element comes back unchanged.
            return ReorderExtraServices(vendorSpecificData);
        }

        /// <summary>
        /// The price function call the correct Content Provider Price client.
        /// </summary>
        /// <param name="tokenAry">
        /// The token Ary.
        /// </param>
        /// <param name="provider">
        /// The Content Provider configuration.
        /// </param>
        /// <param name="priceRequest">
        /// The price Request.
        /// </param>
        /// <param name="extraDataInformation">
        /// The extra Data Information.
        /// </param>
        /// <param name="sessionToken">
        /// The session Token.
        /// </param>
        /// <param name="securityToken">
        /// The security Token.
        /// </param>
        /// <param name="carrier">
        /// opcional parameter that can be used for check if exists any (vendor/carrier) exclusion list rule.
        /// </param>
        /// <returns>
        /// Price Response
        /// </returns>
        public XElement Price(XElement tokenAry, ContentProvider provider, XElement priceRequest, XElement extraDataInformation, string sessionToken, string securityToken, string carrier)
        {
            XElement priceLowCostResponse = new XElement("PriceLCCResp");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    priceLowCostResponse = providerClient.Price(tokenAry, provider, priceRequest, extraDataInformation, sessionToken, securityToken,carrier);
                }
            }
            catch (Exception ex)
            {
                // As in GetVendorSpecificData, ErrorMessage is a direct child of the reply. Book
                // and the refund and booking calls below nest it in MessageAry instead.
                priceLowCostResponse.SetElementValue("ErrorMessage", ex.Message);
            }

            return priceLowCostResponse;
        }

        /// <summary>
        /// The book function call the correct Content Provider Book client.
        /// </summary>
        /// <param name="tokenAry">
        /// The token Ary.
        /// </param>
        /// <param name="provider">
        /// The Content Provider configuration.
        /// </param>
        /// <param name="bookRequest">
        /// The book Request.
        /// </param>
        /// <param name="bookReqType">
        /// The type of booking request: FTI or FOP
        /// </param>
        /// <param name="extraDataInformation">
        /// The extra Data Information.
        /// </param>
        /// <param name="sessionToken">
        /// The session Token.
        /// </param>
        /// <param name="securityToken">
        /// The security Token.
        /// </param>
        /// <param name="carrier">
        /// opcional parameter that can be used for check if exists any (vendor/carrier) exclusion list rule.
        /// </param>
        /// <param name="bookOnHold">
        /// opcional parameter to book air content provider on hold to allow changing a VC booking with no cost
        /// </param>
        /// <param name="storeFare">
        /// opcional parameter to specify if the fare for the air content provider must be stored
        /// </param>
        /// <returns>
        /// Book response
        /// </returns>
        public XElement Book(
            XElement tokenAry, 
            ContentProvider provider, 
            XElement bookRequest, 
            string bookReqType,
            XElement extraDataInformation, 
            string sessionToken, 
            string securityToken, 
            string carrier, 
            bool bookOnHold, 
            bool storeFare)
        {
            XElement bookResponseLowCost = new XElement("BookLCCResp");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    bookResponseLowCost = providerClient.Book(tokenAry, provider, bookRequest, bookReqType, extraDataInformation, sessionToken, securityToken, carrier,bookOnHold,storeFare);
                }
            }
            catch (Exception ex)
            {
                // Here the error goes inside a MessageAry child with an "NHC Provider ERROR: "
                // prefix, so callers must read errors from a different place than for Price.
                var messageAry = new XElement("MessageAry");
                messageAry.SetElementValue("ErrorMessage", "NHC Provider ERROR: " + ex.Message);
                bookResponseLowCost.Add(messageAry);
            }

            return bookResponseLowCost;
        }

        public XElement GetPrePayNumber(string travelerName, string loyaltyCard, string prePayCard, string carrierIataCode, ContentProvider provider, string sessionToken, string securityToken)
        {
            XElement response = new XElement("PrePayNumberResponse");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    response = providerClient.GetPrePayNumber(travelerName, loyaltyCard, prePayCard, carrierIataCode, provider, sessionToken, securityToken);
                }
            }
            catch (Exception ex)
            {
                // ErrorMessage is placed directly on the default PrePayNumberResponse element.
                response.SetElementValue("ErrorMessage", ex.Message);
            }

            return response;
        }

        public XElement GetPrePayNumberMultiPrePayCards(List<string> prePayCards, string carrierIataCode, ContentProvider provider, string sessionToken, string securityToken)
        {
            XElement response = new XElement("PrePayNumberResponse");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    response = providerClient.GetPrePayNumberMultiPrePayCard(prePayCards, carrierIataCode, provider, sessionToken, securityToken);
                }
            }
            catch (Exception ex)
            {
                response.SetElementValue("ErrorMessage", ex.Message);
            }

            return response;
        }

        public XElement QuoteRefund(XElement tokenAry, ContentProvider provider, string sessionToken, string securityToken, string tcrNumber, string carrier)
        {
            XElement quoteRefundResponse = new XElement("QuoteRefundAirSegments");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    // tcrNumber is passed through to the client unchanged; no check is done on it
                    // here.
                    quoteRefundResponse = providerClient.QuoteRefundNhcAir(tokenAry, provider, sessionToken, securityToken, tcrNumber, carrier);
                }
            }
            catch (Exception ex)
            {
                var messageAry = new XElement("MessageAry");
                messageAry.SetElementValue("ErrorMessage", "NHC Provider ERROR: " + ex.Message);
                quoteRefundResponse.Add(messageAry);
            }

            return quoteRefundResponse;

        }

        public XElement Refund(
            XElement tokenAry,
            ContentProvider provider, 
            string sessionToken, 
            string securityToken, 
            string carrier,
            XElement extraDataInformation)
        {
            XElement refundResponse = new XElement("RefundAirSegments");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    refundResponse = providerClient.RefundNhcAir(tokenAry, provider, sessionToken, securityToken, carrier,extraDataInformation);
                }
            }
            catch (Exception ex)
            {
                var messageAry = new XElement("MessageAry");
                messageAry.SetElementValue("ErrorMessage", "NHC Provider ERROR: " + ex.Message);
                refundResponse.Add(messageAry);
            }

            return refundResponse;

        }

        public XElement RetrieveNonHostContentBooking(XElement tokenAry, ContentProvider provider, string vendor, string providerLocatorCode, string sessionToken, string securityToken)
        {
            XElement retrieveNonHostContentBooking = new XElement("NHCBookingFileRsp");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    retrieveNonHostContentBooking = providerClient.RetrieveNonHostContentBooking(tokenAry, provider, vendor, providerLocatorCode, sessionToken, securityToken);
                }
            }
            catch (Exception ex)
            {
                var messageAry = new XElement("MessageAry");
                messageAry.SetElementValue("ErrorMessage", "NHC Provider ERROR: " + ex.Message);
                retrieveNonHostContentBooking.Add(messageAry);
            }

            return retrieveNonHostContentBooking;
        }

        public XElement ModifyNonHostContentBooking(XElement tokenAry, ContentProvider provider, string vendor, XElement modifyRequest, string sessionToken, string securityToken)
        {
            XElement modifyNonHostContentBooking = new XElement("NHCModifyBookingRsp");
            try
            {
                var providerClient = this.contentProvidersHelper.GetSpecificContentProvider(provider.ProviderType);
                if (providerClient != null)
                {
                    modifyNonHostContentBooking = providerClient.ModifyNonHostContentBooking(tokenAry, provider, vendor, modifyRequest, sessionToken, securityToken);
                }
            }
            catch (Exception ex)
            {
                var messageAry = new XElement("MessageAry");
                messageAry.SetElementValue("ErrorMessage", "NHC Provider ERROR: " + ex.Message);
                modifyNonHostContentBooking.Add(messageAry);
            }

            return modifyNonHostContentBooking;
        }

        /// <summary>
        /// Reorder the ExtraServices in the group VendorSpecificData
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private XElement ReorderExtraServices(XElement element)
        {
            // Every ControlGroup in the element must have a name attribute, or this throws. Names
            // are compared ignoring case, and only the first match is used.
            var supplierSpecificGroup = element.Descendants("ControlGroup").FirstOrDefault(x => x.Attribute("name").Value.ToString().Equals("supplierSpecific",
                StringComparison.InvariantCultureIgnoreCase));
            var supplierSpecificExtrasGroup = element.Descendants("ControlGroup").FirstOrDefault(x => x.Attribute("name").Value.ToString().Equals("supplierSpecificExtras",
                StringComparison.InvariantCultureIgnoreCase));
            // Every RequiredControl under the group must have an AssocParam descendant, or the
            // filter throws. Only the first AssocParam decides whether a control counts as
            // "Extras".
            var queryControls = supplierSpecificGroup?.Descendants("RequiredControl").Where(x => x.Descendants("AssocParam").FirstOrDefault().Value.Equals("Extras", StringComparison.InvariantCultureIgnoreCase));

            if (queryControls != null && queryControls.Any())
            {
                // The sort key is Type followed by Name, with a missing Type counting as empty.
                // For example, Type "Bag" and Name "20kg" give the key "Bag20kg". Name is
                // required. OrderBy buffers the list before the loop runs, so removing items
                // during the loop does not disturb it.
                foreach (var control in queryControls.OrderBy(y => (y.Descendants("Type").FirstOrDefault() != null ? y.Descendants("Type").FirstOrDefault().Value : "") + y.Descendants("Name").FirstOrDefault().Value))
                {
                    // Each control is removed and re-added, so the Extras controls end up as
                    // direct children at the end of the group, in sorted order after all other
                    // children. Controls that were nested deeper are moved up to the group level.
                    control.Remove();
                    supplierSpecificGroup.Add(control);
                }
            }

            // The same reordering is applied to the supplierSpecificExtras group, under the same
            // rules for the name attribute and AssocParam.
            queryControls = supplierSpecificExtrasGroup?.Descendants("RequiredControl").Where(x => x.Descendants("AssocParam").FirstOrDefault().Value.Equals("Extras", StringComparison.InvariantCultureIgnoreCase));

            if (queryControls != null && queryControls.Any())
            {
                foreach (var control in queryControls.OrderBy(y => (y.Descendants("Type").FirstOrDefault() != null ? y.Descendants("Type").FirstOrDefault().Value : "") + y.Descendants("Name").FirstOrDefault().Value))
                {
                    control.Remove();
                    supplierSpecificExtrasGroup.Add(control);
                }
            }

            return element;
        }

        #endregion
    }
}
