/*
 * Builds an XML fare-quote request from a low-cost fare response and sends it to a MarkupFactory
 * built from a token kept in general storage for the current PCC. It then writes the returned
 * markups back onto the fares. InjectSmartFee drives the flow: it calls CreateXMLSmartFee, then
 * GetMarkup, then ParseSmartFeeResponse. The request and the reply are joined by a running key.
 * Every fare, counted across all fare quotes that have fares, gets the next UniqueKey, and its
 * alternate quotes reuse that key. The parser walks the fares in the same order and counts them
 * the same way, so the order of FareQuotes and Fares must not change between the two calls.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.ShoppingBroker.Extensions;
using Fenvato.TravelData.ShoppingBroker.Models;
using ExtraDataContainer = Fenvato.TravelData.ContentBroker.Models.ExtraDataContainer;

namespace Fenvato.TravelData.ShoppingBroker.Helpers
{
    public class SmartFeeHelper
    {

        /// <summary>
        /// Does nothing when the response is null; when markup comes back it is written into the
        /// same response object in place.
        /// </summary>
        public void InjectSmartFee(LowCostFareResponse response)
        {
            // The PCC is left-padded with zeros to four characters, so "1AB" becomes "01AB". The
            // same padded value goes into the request's Pcc element and, upper-cased, forms the
            // storage key for the token.
            string pcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0');
            MarkupFactory _mr = new MarkupFactory(CoreHelper.Instance.GetObjectFromGeneralStorage(pcc.ToUpperInvariant() + NonLocalizableResources.SMARTFEE_TOKEN_KEY) as string);
            if (response != null && _mr != null)
            {
                XElement xml = CreateXMLSmartFee(response, pcc);
                XElement mr = null;
                try
                {
                    mr = _mr.GetMarkup(xml);
                }
                catch (Exception mrEx)
                {
                    // A message starting with "ENDVAL 01" is handled by removing the stored entry
                    // for this PCC and returning without applying any markup; any other failure
                    // propagates to the caller.
                    if (mrEx.Message.StartsWith("ENDVAL 01"))
                    {
                        mr = null;
                        CoreHelper.Instance.RemoveGeneralStorageFor(UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0') + "MARKUP_TOKEN");
                    }
                    else
                        throw mrEx;
                }
                if (mr != null)
                    ParseSmartFeeResponse(mr, response);
            }
        }


        /// <summary>
        /// Reads each GenQuoteDetails in the reply and attaches its Markup to the fare whose
        /// running position equals the UniqueKey. For each fare, the first matching entry goes to
        /// the fare itself and each later one goes to AltGenQuoteDetails one position lower,
        /// mirroring the order CreateXMLSmartFee wrote them. Any exception, such as a non-numeric
        /// key, is logged and ends the pass, and fares already handled keep their markup.
        /// </summary>
        private void ParseSmartFeeResponse(XElement responseSmartFee, LowCostFareResponse responseLowCost)
        {
            try
            {
                // The query is never materialised, so it runs again against the XML for every
                // fare. A missing UniqueKey, QuoteNum or Markup element throws only when the query
                // is enumerated.
                var dataWithSmartFee = responseSmartFee.Descendants("FareInfo").Descendants("GenQuoteDetails")
                .Select(item => new
                                {
                                    uniqueID = item.Element("UniqueKey").Value,
                                    QuoteNum = int.Parse(item.Element("QuoteNum").Value), // not really need it
                                    SmartFeeNode = item.Element("Markup")
                                });

                if (responseLowCost.FareQuotes != null)
                {
                    // Counts fares across all fare quotes in the same order that uniqueKey is
                    // advanced in CreateXMLSmartFee, so the third fare overall matches UniqueKey
                    // "0003".
                    int IDFares = 0;
                    responseLowCost.FareQuotes.Where(r => r.Fares != null).ToList().ForEach(fq =>
                    {
                        fq.Fares.ToList().ForEach(fares =>
                        {
                            IDFares++;
                            // The zero-padded key is parsed back to a number, so "0003" compares
                            // equal to 3; an empty key is skipped.
                            var sfValue = dataWithSmartFee.Where(i => !String.IsNullOrEmpty(i.uniqueID) && int.Parse(i.uniqueID) == IDFares).ToList();
                            int indexSmartFee = 0;
                            if (sfValue != null)
                                sfValue.ForEach(sf =>
                                                    {
                                                        // this will give us the Markup object easily.
                                                        Markup markup = sf.SmartFeeNode.ParseMarkup();

                                                        // Suppose the reply holds three entries for key
                                                        // 0002. The first sets the fare's own Markup,
                                                        // creating an ExtraDataContainer if none exists. The
                                                        // second goes to AltGenQuoteDetails[0] and the third
                                                        // to AltGenQuoteDetails[1]. Entries beyond the
                                                        // length of that list are ignored.
                                                        if (indexSmartFee == 0)
                                                        {
                                                            // original quote
                                                            if (fares.ExtraDataContainer != null)
                                                                ((ExtraDataContainer)fares.ExtraDataContainer).Markup = markup;
                                                            else
                                                                fares.ExtraDataContainer = new ExtraDataContainer { Markup = markup };
                                                        }
                                                        else
                                                            if ((fares.ExtraDataContainer != null) && (((ExtraDataContainer)fares.ExtraDataContainer).AltGenQuoteDetails != null) &&
                                                    (((ExtraDataContainer)fares.ExtraDataContainer).AltGenQuoteDetails.Count > indexSmartFee - 1))
                                                            ((ExtraDataContainer)((ExtraDataContainer)fares.ExtraDataContainer).AltGenQuoteDetails[indexSmartFee - 1].ExtraDataContainer).Markup = markup;
                                                        indexSmartFee++;
                                                    });
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "ParseMarkupResponse - PARSING SMARTFEE XML RESPONSE" + ex.Message);
            }
        }

        /// <summary>
        /// Builds one GenQuoteDetails element for a fare or an alternate fare. Each amount passes
        /// through RemoveDecimals with its own decimal-place count, and that count is sent
        /// alongside in the matching DecPos element; QuoteDt is the local time of the call.
        /// </summary>
        private XElement GenQuoteDetailsNode(Airfare fares, int uniqueKey)
        {
            return new XElement("GenQuoteDetails",
                       new XElement("UniqueKey", uniqueKey.ToString("#0000")),
                       new XElement("QuoteNum", uniqueKey),            // not really need to be unique. It will match with the last one
                       new XElement("QuoteDt", DateTime.Now.ToElsavanFormat()),
                       new XElement("LastTkDt", fares.LastDateToTicket.ToElsavanFormat()),
                       new XElement("IntlSaleInd"),          // international sale indicator
                       new XElement("BaseFareCurrency", fares.BaseAmountCurrency),
                       new XElement("BaseFareAmt", fares.BaseAmount.RemoveDecimals(fares.BaseAmountDecimalPlaces)),
                       new XElement("BaseDecPos", fares.BaseAmountDecimalPlaces),
                       new XElement("EquivCurrency", fares.EquivalentAmountCurrency),
                       new XElement("EquivAmt", fares.EquivalentAmount.RemoveDecimals(fares.EquivalentAmountDecimalPlaces)),
                       new XElement("EquivDecPos", fares.EquivalentAmountDecimalPlaces),
                       new XElement("TotCurrency", fares.TotalAmountCurrency),
                       new XElement("TotAmt", fares.TotalAmount.RemoveDecimals(fares.TotalAmountDecimalPlaces)),
                       new XElement("TotDecPos", fares.TotalAmountDecimalPlaces),
                       new XElement("LowestOrNUCFare", 0),                      // Private and Published fares are considered the lowest NUC fare on the message after being transmitted
                       new XElement("PrivFQd", fares.PrivateFareQuoted)
                );
        }


        /// <summary>
        /// Describes one segment of the quote, tied to its fare by UniqueKey and numbered by
        /// relatedSegID within that fare.
        /// </summary>
        private XElement SegRelatedInfo(AirSegment seg, int uniqueKey, int relatedSegID)
        {
            return new XElement("SegRelatedInfo",
                       new XElement("UniqueKey", uniqueKey.ToString("#0000")),
                       new XElement("QuoteNum", uniqueKey),
                       new XElement("RelSegNum", relatedSegID),
                       new XElement("BIC", seg.BookingClass),
                       new XElement("AirV", seg.Carrier.Code),
                       new XElement("Origin", seg.Origin.Code),
                       new XElement("Destination", seg.Destination.Code),
                       new XElement("StartDt", seg.StartDateTime.ToElsavanFormat()),
                       new XElement("StartTm", seg.StartDateTime.ToElsavanTimeFormat()),
                       new XElement("EndDt", seg.EndDateTime.ToElsavanFormat()),
                       new XElement("EndTm", seg.EndDateTime.ToElsavanTimeFormat())
                 );
        }


        /// <summary>
        /// Builds the FareQuoteSuperBB_20 request with one FareInfo per fare quote that has fares.
        /// For each fare in turn, that FareInfo holds the fare's GenQuoteDetails and one more
        /// GenQuoteDetails per alternate quote under the same key. It also holds a PsgrTypes entry,
        /// an InfoMsg with the plating carrier, and a SegRelatedInfo for every segment of the
        /// quote.
        /// </summary>
        private XElement CreateXMLSmartFee(LowCostFareResponse response, string pcc)
        {
            XElement rootNode = new XElement("FareQuoteSuperBB_20");
            rootNode.SetElementValue("BookingDate", DateTime.Now.ToElsavanFormat());
            rootNode.SetElementValue("Pcc", pcc);
            // uniqueKey is not reset for each fare quote, so keys run 1, 2, 3 and so on across the
            // whole response and stay distinct for the parser.
            int uniqueKey = 1;
            if (response.FareQuotes != null)
                response.FareQuotes.Where(r => r.Fares != null).ToList().ForEach(fq =>
                {
                    XElement FareInfo = new XElement("FareInfo");

                    //global rate
                    XElement GenQuoteDetails = null;
                                       
                    fq.Fares.ToList().ForEach(fares =>
                    {                        
                        // fareInfo
                        GenQuoteDetails = GenQuoteDetailsNode(fares, uniqueKey);
                        // add Taxes
                        // tax (default global rate)
                        if (fares.Taxes != null)
                        {
                            XElement taxDataAry = new XElement("TaxDataAry");
                            fares.Taxes.ToList().ForEach(tax =>
                            {
                                XElement taxData = new XElement("TaxData",
                                       new XElement("Country", tax.Code),
                                       new XElement("Amt", tax.Amount));

                                taxDataAry.Add(taxData);
                            });
                            GenQuoteDetails.Add(taxDataAry);
                        }
                        FareInfo.Add(GenQuoteDetails);

                        //local rates
                        if (fares.ExtraDataContainer != null)
                        {
                            ExtraDataContainer fareFamilies = (ExtraDataContainer)fares.ExtraDataContainer;
                            if (fareFamilies.AltGenQuoteDetails != null)
                            {
                                    fareFamilies.AltGenQuoteDetails.ForEach(fareFamily => 
                                   {
                                   // Alternate quotes reuse the fare's uniqueKey rather than
                                   // taking a new one; the parser tells them apart only by their
                                   // order after the fare's own entry.
                                   GenQuoteDetails = GenQuoteDetailsNode(fareFamily, uniqueKey);
                                   // add Taxes
                                   // tax (local rate)
                                   if (fareFamily.Taxes != null)
                                   {
                                       XElement taxDataAry = new XElement("TaxDataAry");
                                       fareFamily.Taxes.ToList().ForEach(tax =>
                                       {
                                           XElement taxData = new XElement("TaxData",
                                                  new XElement("Country", tax.Code),
                                                  new XElement("Amt", tax.Amount));

                                           taxDataAry.Add(taxData);
                                       });
                                       GenQuoteDetails.Add(taxDataAry);

                                   }
                                   FareInfo.Add(GenQuoteDetails);
                                       
                                   });
                            }
                        }                        

                        // passenger type
                        XElement PsgrTypes = new XElement("PsgrTypes",
                                                new XElement("UniqueKey", uniqueKey.ToString("#0000")),
                                                new XElement("QuoteNum", uniqueKey),
                                                new XElement("PICReq", fares.DeterminePtc())
                                             );
                        FareInfo.Add(PsgrTypes);

                        //infoMsg entry ("Default plating carrier AA")
                        string planValue = "DEFAULT PLATING CARRIER ";
                        // The quote's plating carrier wins, so " AA " gives "DEFAULT PLATING
                        // CARRIER AA". Otherwise the first matching line of fares.Information is
                        // copied trimmed, and if neither exists the text stays the bare prefix.
                        if (String.IsNullOrWhiteSpace(fq.PlatingCarrier))
                        {
                            if ((fares.Information != null) && (fares.Information.Any(x => x.StartsWith("DEFAULT PLATING CARRIER ", StringComparison.InvariantCultureIgnoreCase))))
                                planValue = fares.Information.First(x => x.StartsWith("DEFAULT PLATING CARRIER ", StringComparison.InvariantCultureIgnoreCase)).Trim();
                        }
                        else
                        {
                            planValue = "DEFAULT PLATING CARRIER " + fq.PlatingCarrier.Trim();
                        }


                        XElement msgInfo = new XElement("InfoMsg",
                                                   new XElement("UniqueKey", uniqueKey.ToString("#0000")),
                                                   new XElement("QuoteNum", uniqueKey),
                                                   new XElement("Text", planValue)
                        );
                        FareInfo.Add(msgInfo);

                        if (fq.OriginDestinations != null)
                        {
                            // Segment numbering restarts at 1 for each fare, and every fare of the
                            // quote lists all of the quote's segments.
                            int relatedSegID = 1;
                            fq.OriginDestinations.Where(o => o.Solutions != null).ToList().ForEach(od =>
                            {
                                od.Solutions.Where(s => s.Segments != null).ToList().ForEach(sol =>
                                {
                                    sol.Segments.ToList().ForEach(seg =>
                                    {
                                        XElement segRelated = SegRelatedInfo(seg, uniqueKey, relatedSegID++); // don't worry, order from Origin Destination collection is guaranteed
                                        FareInfo.Add(segRelated);
                                    });
                                });
                            });
                        }
                        // Advanced once per fare, after its alternates, passenger type, message
                        // and segments have all been written under the current value.
                        uniqueKey++;
                    });
                    rootNode.Add(FareInfo);
                });
            return rootNode;
        }
      
    }
}
