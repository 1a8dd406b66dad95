/*
 * Static helpers for a fare and ticket tool, sharing two static lookup tables that are filled from
 * XML files under the program's CarrierData folder. LoadRefundVoidCarriersList and
 * LoadRapidRepriceList must run before IsCarrier and IsInRRList can return true. FindFiledFares
 * reads a PNR's filed fares through Host and flattens them into one UnifiedFare per passenger.
 * FindCoupons and FindETktCoupons expand single or conjunctive ticket numbers into e-ticket
 * coupons. The Generate methods build XML fragments of a manual fare update request, which
 * StartOfXmlRequest opens and EndOfXmlRequest closes; most fragments carry the same uniqueKey,
 * padded to four digits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using Fenvato.GDTools;
using System.ComponentModel;
using System.Globalization;

namespace Fenvato.TicketHelper
{
    public class Helper
    {
        /// <summary>
        /// Carriers read by LoadRefundVoidCarriersList and searched by IsCarrier. Each load appends
        /// and never clears, so loading twice lists every carrier twice; IsCarrier still gives the
        /// same answers.
        /// </summary>
        private static List<Carrier> carrierList = new List<Carrier>();
        /// <summary>
        /// Airline codes from RapidReprice.xml, stored as keys whose value is an empty string;
        /// IsInRRList only tests whether a key is present.
        /// </summary>
        private static Hashtable rapidRepriceList = new Hashtable();
        
        /// <summary>
        /// Reads CancelRefundCarriers.xml into carrierList. Each Carrier element needs a non-empty
        /// Name child, and may have CancelRefundHosts and VoidExchangeHosts elements that hold Host
        /// children. IsCarrier later tests a host against one of these two lists, chosen by its
        /// Action argument.
        /// </summary>
        public static void LoadRefundVoidCarriersList()
        {
            string xmlFilePath = Application.StartupPath + "\\CarrierData\\CancelRefundCarriers.xml";

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            xmlDoc.XmlResolver = null;

            // A missing or malformed file is rethrown as a plain Exception whose message names the
            // file; no carriers are added.
            try
            {
                xmlDoc.Load(xmlFilePath);
            }
            catch ( Exception ex )
            {
                string errorString = "Could not open CancelRefundCarriers.xml:\n\n" + ex.Message;
                throw new Exception( errorString );
            }

            // Only Carrier elements directly under a root named Carriers are read; any other
            // layout yields an empty list without an error.
            foreach (XmlNode carrierNode in xmlDoc.SelectNodes("/Carriers/Carrier"))
            {
                Carrier carrier = new Carrier();

                // Carriers without a name are skipped entirely, together with their host lists.
                string name = Utilities.GetChildNodeText(carrierNode, "Name");
                if (!String.IsNullOrEmpty(name))
                {
                    carrier.Name = name;

                    XmlNodeList children = carrierNode.ChildNodes;
                    if (children != null && children.Count > 0)
                    {
                        List<string> cancelRefundHosts = new List<string>();
                        List<string> voidExchangeHosts = new List<string>();

                        foreach (XmlNode item in children)
                        {
                            if (!String.IsNullOrEmpty(item.Name))
                            {
                                // Element names are matched exactly and case-sensitively, so
                                // "cancelrefundhosts" would be ignored.
                                if (item.Name.CompareTo("CancelRefundHosts") == 0)
                                {
                                    XmlNodeList crChildren = item.ChildNodes;

                                    if (crChildren != null && crChildren.Count > 0)
                                    {
                                        foreach (XmlNode child in crChildren)
                                        {
                                            // Only children named Host with non-empty text are
                                            // kept; comments, whitespace nodes and other elements
                                            // are dropped.
                                            string host = (child.Name == "Host") ? child.InnerText : null;
                                            if (!String.IsNullOrEmpty(host))
                                            {
                                                cancelRefundHosts.Add(host);
                                            }
                                        }
                                    }
                                }

                                if (item.Name.CompareTo("VoidExchangeHosts") == 0)
                                {
                                    XmlNodeList ceChildren = item.ChildNodes;

                                    if (ceChildren != null && ceChildren.Count > 0)
                                    {
                                        foreach (XmlNode child in ceChildren)
                                        {
                                            string host = (child.Name == "Host") ? child.InnerText : null;
                                            if (!String.IsNullOrEmpty(host))
                                            {
                                                voidExchangeHosts.Add(host);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        carrier.CancelRefundHosts = cancelRefundHosts;
                        carrier.VoidExchangeHosts = voidExchangeHosts;

                        // A named carrier is always added, even when both host lists are empty.
                        carrierList.Add( carrier );
                    }
                }
            }
        }

        /// <summary>
        /// Reads RapidReprice.xml into rapidRepriceList, taking the text of the Airline child under
        /// each child of the root Airlines element.
        /// </summary>
        public static void LoadRapidRepriceList()
        {
            string xmlFilePath = Application.StartupPath + "\\CarrierData\\RapidReprice.xml";

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.Load(xmlFilePath);
            }
            catch ( Exception ex )
            {
                string errorString = "Could not open RapidReprice.xml:\n\n" + ex.Message;
                throw new Exception( errorString );
            }
            
            // The root must be named Airlines; each of its children that has a non-empty Airline
            // child adds one key.
            foreach (XmlNode node in xmlDoc.SelectNodes("/Airlines"))
            {
                XmlNodeList nodeList = node.ChildNodes;

                if (nodeList != null && nodeList.Count > 0)
                {
                    foreach (XmlNode n in nodeList)
                    {
                        string airline = Fenvato.GDTools.Utilities.GetChildNodeText(n, "Airline");
                        if (!String.IsNullOrEmpty(airline))
                        {
                            // Hashtable.Add throws on a key that is already present; the empty
                            // catch lets a repeated airline code appear in the file without
                            // stopping the load.
                            try
                            {
                                rapidRepriceList.Add(airline, "");
                            }
                            catch
                            { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the exact, case-sensitive code was loaded by
        /// LoadRapidRepriceList; null, empty input, or an empty table gives false.
        /// </summary>
        public static bool IsInRRList(string itemToCheck)
        {
            bool retVal = false;
            
            if (!String.IsNullOrEmpty(itemToCheck))
            {
                if (rapidRepriceList != null && rapidRepriceList.Count > 0)
                {
                    try
                    {
                        // The Hashtable indexer returns null for a missing key, and every stored
                        // value is "", so a non-null result means the code is listed.
                        string check = (string)rapidRepriceList[itemToCheck];
                        retVal = (check != null);
                    }
                    catch
                    { }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when any loaded carrier whose upper-cased name equals carrier lists host
        /// under the list that action selects. Only the stored names and hosts are upper-cased;
        /// carrier and host are compared as given, so a match needs both passed in upper case. An
        /// action other than the two handled cases gives false.
        /// </summary>
        public static bool IsCarrier(string carrier, string host, Action action)
        {
            bool retVal = false;

            if (!String.IsNullOrEmpty(carrier))
            {
                if (carrierList != null && carrierList.Count > 0)
                {
                    foreach (Carrier item in carrierList)
                    {
                        // CompareTo returns 0 only when the strings sort as equal, which is used
                        // here as the equality test.
                        if (item.Name.ToUpper().CompareTo(carrier) == 0)
                        {
                            switch (action)
                            {
                                case Action.CancelRefund:
                                    if (item.CancelRefundHosts != null && item.CancelRefundHosts.Count > 0)
                                    {
                                        foreach (string listedHost in item.CancelRefundHosts)
                                        {
                                            if (listedHost.ToUpper().CompareTo(host) == 0)
                                            {
                                                retVal = true;
                                                // This break leaves only the host loop; the carrier
                                                // loop keeps going, and retVal stays true once it is
                                                // set.
                                                break;
                                            }
                                        }
                                    }
                                    break;

                                case Action.VoidExchange:
                                    if (item.VoidExchangeHosts != null && item.VoidExchangeHosts.Count > 0)
                                    {
                                        foreach (string listedHost in item.VoidExchangeHosts)
                                        {
                                            if (listedHost.ToUpper().CompareTo(host) == 0)
                                            {
                                                retVal = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds the fare rows for a PNR in two passes. The first pass asks Host for the stored
        /// fare XML of every filed fare. The second pass parses each document into StoredFareData
        /// and builds one UnifiedFare per passenger associated with the fare. If no PNR is passed,
        /// the current one is fetched from Host. The result is null when no PNR or no filed-fare
        /// list is available, and an empty list when the filed-fare list is empty.
        /// </summary>
        public static List<UnifiedFare> FindFiledFares(PNR currentPnr)
        {
            List<UnifiedFare> fareData = new List<UnifiedFare>();

            if (null == currentPnr)
            {
                currentPnr = Host.GetCurrentPnr(true);
            }

            // Null is returned here rather than an empty list, so callers must tell "no PNR" apart
            // from "no fares".
            if (null == currentPnr || null == currentPnr.FiledFares)
            {
                return null;
            }

            List<Fenvato.GDTools.FiledFare> filedFares = currentPnr.FiledFares;
            if (filedFares != null && filedFares.Count > 0)
            {
                #region Gather All Fares
                Hashtable storedFaresByFareNumber = new Hashtable();

                foreach( Fenvato.GDTools.FiledFare ff in filedFares )
                {
                    // GET STORED FARES FOR THIS PNR
                    // "D" and the fare number are passed to the host as strings, so the number is
                    // sent in its plain ToString form.
                    XmlDocument xmlDoc = Host.GetStoredFares(currentPnr.RecordLocator, "D", ff.FareNumber.ToString());

                    // Hashtable.Add throws on a repeated key, so every filed fare of the PNR must
                    // have a distinct FareNumber.
                    storedFaresByFareNumber.Add( ff.FareNumber, xmlDoc );
                }
                #endregion

                #region Process All Fares
                foreach( Fenvato.GDTools.FiledFare ff in filedFares )
                {
                    // GET STORED DATA
                    StoredFareData ffib = new StoredFareData();

                    // The stored document is looked up by the same FareNumber key that the first
                    // pass used.
                    ffib.xmlDoc = (XmlDocument)storedFaresByFareNumber[ff.FareNumber];

                    // Without a document, ffib keeps its default field values; the errorString
                    // check below then decides whether a fare is still built.
                    if ( ffib.xmlDoc!= null)
                        Host.ParseStoredFare( ref ffib );

                    // PROCESS ASSOCIATED PASSENGERS
                    bool fresh = false;
                    int abspassenger = -1;
                    // Each associated passenger number ps is handled once, giving at most one
                    // UnifiedFare per passenger per filed fare.
                    foreach( int ps in ff.AssociatedPassengers.Keys )
                    {
                        int i = -1;

                        if (abspassenger != ps)
                        {
                            fresh = false;
                            abspassenger = ps;
                        }

                        if (!ff.AssociatedPassengers.ContainsKey(ps))
                            continue;

                        // GET REGARDING PASSENGER
                        Passenger p = currentPnr.Passengers[ps - 1];

                        if (!fresh)
                        {
                            fresh = true;
                            i++;

                            // The outer segment loop stops after the first fare, since each pass
                            // would rebuild the same fare from all segments. A fare is produced
                            // only when parsing reported no error.
                            foreach (int s in ff.AssociatedSegments.Keys)
                            {
                                if (String.IsNullOrEmpty(ffib.errorString))
                                {
                                    UnifiedFare uff = new UnifiedFare();

                                    // PROCESS SEGMENTS
                                    int j = 0;

                                    // Holds the segment keys in the order AssociatedSegments
                                    // yields them; this becomes uff.AssociatedSegments.
                                    List<int> orderedSegmentList = new List<int>();

                                    int prevSegNum = 0;
                                    int runEnd = 0;
                                    // SegmentNumber lists every segment, for example keys 1,2,3
                                    // give "1, 2, 3". SegmentNumberForDisplay collapses a
                                    // consecutive run, so the same keys give "1-3". runEnd tracks
                                    // the end of the current run.
                                    foreach (int segmentInt in ff.AssociatedSegments.Keys)
                                    {
                                        orderedSegmentList.Add(segmentInt);

                                        // Worked case for keys 1,2,3,5,6: the first key sets the
                                        // display to "1". Keys 2 and 3 only move runEnd. Key 5
                                        // breaks the run, so "-3" and then ",5" are appended,
                                        // giving "1-3,5". Key 6 moves runEnd to 6. After the loop,
                                        // the closing step appends "-6", giving "1-3,5-6", while
                                        // SegmentNumber becomes "1, 2, 3, 5, 6".
                                        if (0 != j)    // ALL SEGMENTS BUT THE FIRST
                                        {
                                            uff.SegmentNumber = uff.SegmentNumber + ", " + segmentInt.ToString();

                                            // Need to process Segment List nuance
                                            if ( segmentInt != (runEnd+1) )
                                            {
                                                // A run is closed with "-end" only when it covers
                                                // more than one segment; a single segment such as 5
                                                // followed by 7 stays "5,7".
                                                if ( runEnd != prevSegNum )
                                                    uff.SegmentNumberForDisplay = uff.SegmentNumberForDisplay + "-" + runEnd.ToString();
                                                uff.SegmentNumberForDisplay = uff.SegmentNumberForDisplay + "," + segmentInt.ToString();
                                                prevSegNum = segmentInt;
                                                runEnd = segmentInt;
                                            }
                                            else
                                                runEnd = segmentInt;
                                        }
                                        else                        // FIRST SEGMENT
                                        {
                                            j++;
                                            uff.SegmentNumber = uff.SegmentNumber + segmentInt.ToString();
                                            uff.SegmentNumberForDisplay = segmentInt.ToString();
                                            prevSegNum = segmentInt;
                                            runEnd = segmentInt;
                                        }
                                    }

                                    // Closes the last run, because the loop only closes a run when
                                    // a later segment breaks it.
                                    if ( runEnd != prevSegNum )
                                        uff.SegmentNumberForDisplay = uff.SegmentNumberForDisplay + "-" + runEnd.ToString();

                                    uff.Number = ff.FareNumber;
                                    // Per-passenger details come from the parsed stored fare: the
                                    // fare type description is keyed by the absolute name number.
                                    uff.AssociatedPassengers = ffib.associatedPassengers;
                                    uff.FareTypeDescription = (string)ffib.paxFareTypeDescription[p.AbsoluteNameNumber];
                                    // The guarantee-code table is indexed by the number's string
                                    // form; a Hashtable treats the int 3 and the string "3" as
                                    // different keys.
                                    uff.FareGuaranteeCode = (string)ffib.fareGuaranteeCode[p.AbsoluteNameNumber.ToString()];
                                    uff.AssociatedSegments = orderedSegmentList;
                                    uff.PassengerName = p.LastName + '/' + p.FirstName;

                                    // The parsed fare type description wins; the passenger's own
                                    // type is used only when no description was parsed for this
                                    // passenger.
                                    if (!String.IsNullOrEmpty((string)ffib.paxFareTypeDescription[p.AbsoluteNameNumber]))
                                        uff.FareType = (string)ffib.paxFareTypeDescription[p.AbsoluteNameNumber];
                                    else
                                        uff.FareType = p.Type;

                                    uff.PlatingCarrier = ffib.platingAirVendor;

                                    // The ticket number is the first ticket number of the first
                                    // ticket record whose passenger number equals this passenger's
                                    // absolute name number; with no match it stays unset.
                                    if (ff.TicketRecords != null && ff.TicketRecords.Count > 0)
                                    {
                                        foreach (TicketRecord ticketRecord in ff.TicketRecords)
                                        {
                                            if (p.AbsoluteNameNumber == ticketRecord.PassengerNumber)
                                            {
                                                uff.TicketNumber = ticketRecord.FirstTicketNumber;
                                                break;
                                            }
                                        }
                                    }


                                    // Fare Form of Payment
                                    if (ff.FOPList != null && ff.FOPList.Count > 0)
                                    {
                                        // The fare-level form of payment is indexed by ps - 1; any
                                        // failure there, such as an index past the end or an entry
                                        // that is not an FOP, falls back to the PNR-level form of
                                        // payment.
                                        try
                                        {
                                            FOP fop = (FOP)ff.FOPList[ps-1];
                                            uff.PaymentType = fop.PaymentType.ToString();
                                        }
                                        catch ( Exception )
                                        {
                                            if (null != currentPnr.FormOfPayment)
                                                uff.PaymentType = currentPnr.FormOfPayment.PaymentType.ToString();
                                        }                                        
                                    }
                                    else
                                    {
                                        if (null != currentPnr.FormOfPayment)
                                            uff.PaymentType = currentPnr.FormOfPayment.PaymentType.ToString();
                                    }
                                   
                                    double baseFareAmount = 0;
                                    double equivFareAmount = 0;
                                    double totalFareAmount = 0;
                                    string equivCurrency = String.Empty;

                                    int absPassengerNumber = 0;

                                    // Each fare breakdown key maps to a list of passenger numbers.
                                    // A breakdown whose list contains ps supplies the amounts,
                                    // currencies, fare construction, baggage and endorsement. If
                                    // several breakdowns list the same passenger, the last one
                                    // visited overwrites the others.
                                    foreach (int fbKey in ffib.associatedPassengers.Keys)
                                    {
                                        List<int> assocPassengers = (List<int>)ffib.associatedPassengers[fbKey];

                                        foreach (int assocPassengersInt in assocPassengers)
                                        {
                                            if (assocPassengersInt == ps)
                                            {
                                                // PROCESS FARE BREAKDOWNS
                                                FareBreakdown fb = (FareBreakdown)ffib.associatedFareBreakdowns[fbKey];

                                                baseFareAmount = fb.baseFareAmount;
                                                equivFareAmount = fb.equivBaseFareAmount;
                                                totalFareAmount = fb.totalFareAmount;

                                                // Currencies from the filed fare header win over
                                                // those in the breakdown whenever the header value
                                                // is non-empty.
                                                if (!String.IsNullOrEmpty(ff.BaseFareCurrency))
                                                {
                                                    uff.BaseFareCurrency = ff.BaseFareCurrency;
                                                }
                                                else
                                                {
                                                    uff.BaseFareCurrency = fb.baseFareCurrency;
                                                }

                                                if (!String.IsNullOrEmpty(ff.BaseFareCurrency))
                                                {
                                                    equivCurrency = ff.EquivFareCurrency;
                                                }
                                                else
                                                {
                                                    equivCurrency = fb.equivCurrency;
                                                }

                                                if (!String.IsNullOrEmpty(ff.TotalFareCurrency))
                                                {
                                                    uff.TotalFareCurrency = ff.TotalFareCurrency;
                                                }
                                                else
                                                {
                                                    uff.TotalFareCurrency = fb.totalFareCurrency;
                                                }

                                                uff.FareCalculation = (string)ffib.fareConstructionText[fbKey];
                                                // Baggage is copied only when the breakdown has an
                                                // entry, so a passenger with no bag data keeps the
                                                // UnifiedFare's default value.
                                                Hashtable bagInfo = (Hashtable)ffib.bagInfo[fbKey];

                                                if (null != bagInfo)
                                                {
                                                    uff.BaggageAllowance = bagInfo;
                                                }


                                                uff.Endorsement = (string)ffib.endorsementText[fbKey];

                                                uff.TaxList = fb.taxes;


                                                absPassengerNumber = fbKey;
                                            }
                                        }
                                    }
                                    
                                    // BaseFare and TotalFare stay "0" when no breakdown lists this
                                    // passenger, because the amounts keep their initial zero.
                                    uff.BaseFare = baseFareAmount.ToString();

                                    // If Base Fare and Total Fare currencies are the same, work out the taxes using the base and total fare amounts
                                    if (ff.BaseFareCurrency.CompareTo(ff.TotalFareCurrency) == 0)
                                        uff.Taxes = (totalFareAmount - baseFareAmount).ToString( "F2" );
                                    else
                                    {
                                        // If equivCurrencty and TotalFareCurrency are the same, put equiv currency into base fare field and use the equiv amount
                                        if (!String.IsNullOrEmpty(ff.EquivFareCurrency) && ff.EquivFareCurrency.CompareTo(ff.TotalFareCurrency) == 0)
                                        {
                                            uff.BaseFareCurrency = ff.EquivFareCurrency;
                                            uff.BaseFare = ff.EquivFareAmount;
                                        }

                                        // Whatever the case, use the total tax from the fare header
                                        uff.Taxes = ff.TotalTax;
                                    }
                                    
                                    uff.TotalFare = totalFareAmount.ToString();

                                    // Each fare basis overwrites FareCalculation in turn, so the
                                    // last entry of a non-empty FareBasisList replaces the fare
                                    // construction text set from the breakdown.
                                    if (ff.FareBasisList != null && ff.FareBasisList.Count > 0)
                                    {
                                        foreach (string fareBasis in ff.FareBasisList)
                                        {
                                            uff.FareCalculation = fareBasis;
                                        }
                                    }

                                    fareData.Add( uff );
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            return fareData;
        }

        /// <summary>
        /// Wraps a tax table as Taxes rows in a BindingSource, for example for a grid. Keys must be
        /// strings and values strings or null, or the casts throw. The result is null, not an empty
        /// source, when the table is null or empty.
        /// </summary>
        public static BindingSource GenerateTaxes(Hashtable ht)
        {
            BindingSource bindingSource = null;

            if (ht != null && ht.Count > 0)
            {
                bindingSource = new BindingSource();

                foreach (string key in ht.Keys)
                {
                    Taxes taxes = new Taxes();

                    taxes.Tax = key;
                    taxes.Amount = (string)ht[key];

                    bindingSource.Add(taxes);
                }
            }

            return bindingSource;
        }


        /// <summary>
        /// Expands a conjunctive ticket range "first-lastdigits" into full first and last numbers.
        /// The input must contain '-'; both callers check this first. The search walks up from
        /// first for at most 1000 numbers until the last three digits, with or without leading
        /// zeros, equal the suffix. Example: "9771234567891-893" gives last 9771234567893. Both
        /// outputs stay empty when first is not a positive number or nothing matches.
        /// </summary>
        public static void GetLastTktNumber(string conjunctedTktNumbers, out string firstTktNumber, out string lastTktNumber)
        {
            firstTktNumber = String.Empty;
            lastTktNumber = String.Empty;

            // IndexOf returns -1 when there is no '-', and Substring(0, -1) then throws, which is
            // why both callers check for '-' first.
            int index = conjunctedTktNumbers.IndexOf('-');

            string first = conjunctedTktNumbers.Substring(0, index);
            string last = conjunctedTktNumbers.Substring(index + 1);


            long intFirst = 0;

            // A failed parse leaves intFirst at 0, which skips the search and leaves both outputs
            // empty.
            long.TryParse(first, out intFirst);

            if (intFirst > 0)
            {
                long whole = intFirst;
                long limit = intFirst + 1000;

                bool found = false;
                while (!found && whole < limit)
                {
                    // This is whole modulo 1000, the last three digits as a number; for
                    // 9771234567893 it is 893.
                    long intDiv = (whole - ((whole / 1000) * 1000));

                    string modiValue = intDiv.ToString();

                    // Both forms are tried so that a suffix of "7" and one of "007" each match a
                    // number ending in 007.
                    if (last.CompareTo(modiValue) == 0 || last.CompareTo(intDiv.ToString("000")) == 0)
                    {
                        firstTktNumber = first;
                        lastTktNumber = whole.ToString();
                        found = true;
                    }
                    else
                    {
                        whole++;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a ticket number, or a conjunctive range containing '-', into coupon rows for
        /// display. Spaces are removed first. A range is expanded by GetLastTktNumber and each
        /// ticket in it is read through GetCoupons. The result is null when the range cannot be
        /// resolved, and an empty list when a single ticket is not found.
        /// </summary>
        public static BindingList<CouponItem> FindCoupons(string ticketNumber, bool couponNumberOnly)
        {
            BindingList<CouponItem> couponItems = new BindingList<CouponItem>();

            string strippedTicketNumber = ticketNumber.Replace(" ", "");

            if ( strippedTicketNumber.Contains("-") )
            {
                string first = String.Empty;
                string last = String.Empty;
                
                // If no ticket in the range matches the suffix, first and last come back empty,
                // both parses below fail, and the method returns null.
                GetLastTktNumber(strippedTicketNumber, out first, out last);

                long firstTktNumber = 0;
                long lastTktNumber = 0;

                // Some tickets have the form 977-78334662251-2251 for some reason
                // we have to try to fix this
                if (!Int64.TryParse(first, out firstTktNumber) )
                {
                    if (!Int64.TryParse(first, out firstTktNumber))
                        return null;

                    last = last.Substring(3);
                    if (!Int64.TryParse(last, out lastTktNumber))
                        return null;
                }

                // The range is inclusive at both ends; expanding "9771234567891-893" queries three
                // tickets.
                if (!Int64.TryParse(last, out lastTktNumber))
                    return null;

                // Each ticket in the range is fetched in turn, and each result is added to
                // couponItems.
                for (long i = firstTktNumber; i <= lastTktNumber; i++)
                {
                    foreach (CouponItem ci in GetCoupons(i, couponNumberOnly))
                        couponItems.Add(ci);
                }
            }
            else
            {
                // A single number is fetched once only to check that the ticket exists; GetCoupons
                // then fetches it again to build the rows.
                ETicket eTicket = Host.GetETicket(strippedTicketNumber);

                if (null != eTicket)
                {
                    // Int64.Parse throws if the stripped text is not all digits, even after Host
                    // found a ticket for it.
                    long tktNumber = Int64.Parse(strippedTicketNumber);

                    couponItems = GetCoupons(tktNumber, couponNumberOnly); 
                }
            }

            return couponItems;
        }

        /// <summary>
        /// Fetches one e-ticket and makes an unselected CouponItem for each of its coupons. The
        /// list is empty when Host returns no ticket.
        /// </summary>
        public static BindingList<CouponItem> GetCoupons(long ticketNumber, bool couponNumberOnly)
        {
            BindingList<CouponItem> couponItemList = new BindingList<CouponItem>();

            ETicket eTicket = Host.GetETicket(ticketNumber.ToString());

            if (null != eTicket)
            {
                List<ETicketCoupon> eTicketCouponList = eTicket.Coupons;

                foreach( ETicketCoupon t in eTicketCouponList)
                {
                    CouponItem ci = new CouponItem();
                    ci.Status = t.CouponStatus;

                    // With couponNumberOnly the row shows just the coupon number. Otherwise it
                    // shows a one-line flight summary, in which the two airport codes are joined
                    // with no space between them.
                    if (couponNumberOnly)
                        ci.Coupon = t.CouponNumber.ToString();
                    else
                        ci.Coupon = t.Vendor + " " + t.FlightNumber + " " + t.BookingClass + " " + t.StartDateString + " " + t.StartAirport + t.EndAirport + " " + t.StartTimeString;

                    ci.Selected = false;

                    couponItemList.Add(ci);
                }
            }

            return couponItemList;
        }

        /// <summary>
        /// Same range handling as FindCoupons, but it returns the raw ETicketCoupon objects from
        /// GetETktCoupons instead of display rows; null again means the range could not be
        /// resolved.
        /// </summary>
        public static List<ETicketCoupon> FindETktCoupons(string ticketNumber)
        {
            List<ETicketCoupon> couponItems = new List<ETicketCoupon>();

            string strippedTicketNumber = ticketNumber.Replace(" ", "");

            if ( strippedTicketNumber.Contains("-") )
            {
                string first = String.Empty;
                string last = String.Empty;

                GetLastTktNumber(strippedTicketNumber, out first, out last);

                long firstTktNumber = 0;
                long lastTktNumber = 0;

                // Some tickets have the form 977-78334662251-2251 for some reason
                // we have to try to fix this
                if (!Int64.TryParse(first, out firstTktNumber) )
                {
                    if (!Int64.TryParse(first, out firstTktNumber))
                        return null;

                    last = last.Substring(3);
                    if (!Int64.TryParse(last, out lastTktNumber))
                        return null;
                }

                if (!Int64.TryParse(last, out lastTktNumber))
                    return null;

                for (long i = firstTktNumber; i <= lastTktNumber; i++)
                {
                    couponItems.AddRange(GetETktCoupons(i));
                }
            }
            else
            {
                ETicket eTicket = Host.GetETicket(strippedTicketNumber);

                if (null != eTicket)
                {
                    long tktNumber = Int64.Parse(strippedTicketNumber);

                    couponItems = GetETktCoupons(tktNumber);
                }
            }

            return couponItems;
        }

        /// <summary>
        /// Copies the coupons of one e-ticket into a new list; a missing ticket, or one with no
        /// coupons, gives an empty list.
        /// </summary>
        public static List<ETicketCoupon> GetETktCoupons(long ticketNumber)
        {
            List<ETicketCoupon> couponItems = new List<ETicketCoupon>();

            ETicket eTicket = Host.GetETicket(ticketNumber.ToString());

            if (null != eTicket)
            {
                List<ETicketCoupon> eTicketCouponList = eTicket.Coupons;
                if (eTicketCouponList != null && eTicketCouponList.Count > 0)
                {
                    foreach (ETicketCoupon t in eTicketCouponList)
                    {
                        couponItems.Add(t);
                    }
                }
            }

            return couponItems;
        }

        /// <summary>
        /// True only when the issue date parses and falls on today's local calendar date; the time
        /// of day is ignored.
        /// </summary>
        public static bool IsRefundDateOk(string dateOfIssue)
        {
            DateTime generatedDateTime = DateTime.MinValue;

            if (CreateDateTime(dateOfIssue, out generatedDateTime))
            {
                DateTime currentDateTime = System.DateTime.Now;

                if (currentDateTime.Year == generatedDateTime.Year &&
                    currentDateTime.Month == generatedDateTime.Month &&
                    currentDateTime.Day == generatedDateTime.Day)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Parses a seven-character date: two day digits, a three-letter upper-case month accepted
        /// by CheckMonth, and two year digits, read as 2000 plus that number. On any other input it
        /// returns false and leaves generatedDT at DateTime.MinValue.
        /// </summary>
        public static bool CreateDateTime(string input, out DateTime generatedDT)
        {
            bool retVal = false;
            generatedDT = DateTime.MinValue;


            if (!String.IsNullOrEmpty(input))
            {
                // Any other length, including a four-digit year, is rejected here.
                if (input.Length == 7)
                {
                    string day = input.Substring(0, 2);
                    string month = input.Substring(2, 3);
                    string year = input.Substring(5);

                    int i = 0;

                    // These checks only confirm that the parts are integers; the DateTime
                    // constructor below throws for a day that does not exist in the month, such as
                    // 00.
                    if (Int32.TryParse(day, out i))
                    {
                        if (Int32.TryParse(year, out i))
                        {
                            if (CheckMonth(month))
                            {
                                int monthInt = GetNumericMonth(month);

                                int yearInt = int.Parse(year) + 2000;

                                int dayInt = int.Parse(day);

                                generatedDT = new DateTime(yearInt, monthInt, dayInt);

                                retVal = true;
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Accepts exactly the twelve three-letter codes below, in upper case only; CreateDateTime
        /// relies on it so that GetNumericMonth never falls back to its default.
        /// </summary>
        public static bool CheckMonth(string monthToCheck)
        {
            bool retVal = false;


            switch (monthToCheck)
            {
                case ("JAN"):
                    retVal = true;
                    break;
                case ("FEB"):
                    retVal = true;
                    break;
                case ("MAR"):
                    retVal = true;
                    break;
                case ("APR"):
                    retVal = true;
                    break;
                case ("MAY"):
                    retVal = true;
                    break;
                case ("JUN"):
                    retVal = true;
                    break;
                case ("JLY"):
                    retVal = true;
                    break;
                case ("AUG"):
                    retVal = true;
                    break;
                case ("SEP"):
                    retVal = true;
                    break;
                case ("OCT"):
                    retVal = true;
                    break;
                case ("NOV"):
                    retVal = true;
                    break;
                case ("DEC"):
                    retVal = true;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Maps the same twelve codes to 1 through 12; any other text returns 1, so callers check
        /// it with CheckMonth first.
        /// </summary>
        public static int GetNumericMonth(string monthToCheck)
        {
            int retVal = 1;

            switch (monthToCheck)
            {
                case ("JAN"):
                    retVal = 01;
                    break;
                case ("FEB"):
                    retVal = 02;
                    break;
                case ("MAR"):
                    retVal = 03;
                    break;
                case ("APR"):
                    retVal = 04;
                    break;
                case ("MAY"):
                    retVal = 05;
                    break;
                case ("JUN"):
                    retVal = 06;
                    break;
                case ("JLY"):
                    retVal = 07;
                    break;
                case ("AUG"):
                    retVal = 08;
                    break;
                case ("SEP"):
                    retVal = 09;
                    break;
                case ("OCT"):
                    retVal = 10;
                    break;
                case ("NOV"):
                    retVal = 11;
                    break;
                case ("DEC"):
                    retVal = 12;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the English month name for 1 through 12; any other number returns "January".
        /// </summary>
        public static string GetMonthAsString(int monthToCheck)
        {
            string retVal = "January";

            switch (monthToCheck)
            {
                case (1):
                    retVal = "January";
                    break;
                case (2):
                    retVal = "February";
                    break;
                case (3):
                    retVal = "March";
                    break;
                case (4):
                    retVal = "April";
                    break;
                case (5):
                    retVal = "May";
                    break;
                case (6):
                    retVal = "June";
                    break;
                case (7):
                    retVal = "July";
                    break;
                case (8):
                    retVal = "August";
                    break;
                case (9):
                    retVal = "September";
                    break;
                case (10):
                    retVal = "October";
                    break;
                case (11):
                    retVal = "November";
                    break;
                case (12):
                    retVal = "December";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns true for the plating carriers listed in the switch below. For UT the answer also
        /// depends on the host reported by a COM server, which is queried first.
        /// </summary>
        public static bool IsCancelRefundAndVoidExchangeCarrier(string platingCarrier)
        {
            bool retVal = false;


            string currentHost = String.Empty;
            try
            {
                object viewpointServer;
                // The server is created from its ProgID and its GetHost property is read by late
                // binding. Any failure, including a missing registration, leaves currentHost
                // empty, and that counts as not "1V".
                viewpointServer = Activator.CreateInstance(Type.GetTypeFromProgID("Viewpoint.ViewpointSrv"));
                object hostFromViewpoint = viewpointServer.GetType().InvokeMember("GetHost",
                                               System.Reflection.BindingFlags.GetProperty, null,
                                               viewpointServer, null);
                currentHost = hostFromViewpoint.ToString();

            }
            catch
            {
                // Not worried
            }

            bool elsavanHost = false;
            if ( !String.IsNullOrEmpty( currentHost ) && currentHost.CompareTo( "1V" ) == 0 )
            {
                elsavanHost = true;
            }


            // The match is exact and case-sensitive; lower-case codes and null return false.
            switch (platingCarrier)
            {
                case ("CO"):
                    retVal = true;
                    break;
                case ("DL"):
                    retVal = true;
                    break;
                case ("AA"):
                    retVal = true;
                    break;
                case ("UA"):
                    retVal = true;
                    break;
                case ("US"):
                    retVal = true;
                    break;
                case ("UT"):
                    if (!elsavanHost)
                        retVal = true;
                    break;
            }

            return retVal;
        }


        /// <summary>
        /// Passes the route and date range straight to Host with an empty final argument.
        /// </summary>
        public static Hashtable GetFareBasisList(string startAirport, string endAirport, DateTime startDate, DateTime endDate)
        {
            return Host.GetFareBasisList(startAirport, endAirport, startDate, endDate, "");
        }

        /// <summary>
        /// Emits one Psgr element per passenger with last-name, first-name and absolute numbers
        /// padded to two digits, so 3 becomes "03". A null or empty list gives the self-closing
        /// element.
        /// </summary>
        public static string GenerateAssociatedPassengers(List<Passenger> paxList)
        {
            bool freshPart = false;    // This indicates if we've found one "on" passenger yet

            StringBuilder sb = new StringBuilder();
            if (paxList != null && paxList.Count > 0)
            {
                sb.AppendLine("<AssocPsgrs><PsgrAry>");

                foreach (Passenger item in paxList)
                {
                    sb.AppendLine("<Psgr>");
                    sb.AppendLine("<LNameNum>" + item.LastNameNumber.ToString().PadLeft(2, '0').ToUpper() + "</LNameNum>");
                    sb.AppendLine("<PsgrNum>" + item.FirstNameNumber.ToString().PadLeft(2, '0').ToUpper() + "</PsgrNum>");
                    sb.AppendLine("<AbsNameNum>" + item.AbsoluteNameNumber.ToString().PadLeft(2, '0').ToUpper() + "</AbsNameNum>");
                    sb.AppendLine("</Psgr>");
                    freshPart = true;
                }

                sb.AppendLine("</PsgrAry></AssocPsgrs>");
            }

            if (!freshPart)
            {
                return "<AssocPsgrs />";
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keys are absolute name numbers and values are bool flags; only flagged passengers are
        /// emitted, using their name numbers from the current PNR.
        /// </summary>
        public static string GenerateAssociatedPassengers(SortedList paxList)
        {
            bool freshPart = false;    // This indicates if we've found one "on" passenger yet

            StringBuilder sb = new StringBuilder();
            if (paxList != null && paxList.Count > 0)
            {
                // The PNR is read only when there is at least one key; a flagged number that
                // matches no passenger is skipped silently.
                PNR currentPNR = Host.GetCurrentPnr(false);

                sb.AppendLine("<AssocPsgrs><PsgrAry>");

                foreach (int charPax in paxList.Keys)
                {
                    bool b = (bool)paxList[charPax];

                    if ( b )
                    {
                        foreach (Passenger p in currentPNR.Passengers)
                        {
                            if (p.AbsoluteNameNumber == charPax)
                            {
                                sb.AppendLine("<Psgr>");
                                sb.AppendLine("<LNameNum>" + p.LastNameNumber.ToString().PadLeft(2, '0').ToUpper() + "</LNameNum>");
                                sb.AppendLine("<PsgrNum>" + p.FirstNameNumber.ToString().PadLeft(2, '0').ToUpper() + "</PsgrNum>");
                                sb.AppendLine("<AbsNameNum>" + p.AbsoluteNameNumber.ToString().PadLeft(2, '0').ToUpper() + "</AbsNameNum>");
                                sb.AppendLine("</Psgr>");
                                freshPart = true;
                                break;
                            }
                        }
                    }
                }

                sb.AppendLine("</PsgrAry></AssocPsgrs>");
            }

            // When every flag is false, the wrapper built above is discarded in favour of the
            // self-closing element.
            if (!freshPart)
            {
                return "<AssocPsgrs />";
            }

            return sb.ToString();
        }

        /// <summary>
        /// Collects the selected segments of all passengers, drops repeats, and emits their numbers
        /// in ascending order. A segment string is expected to start with the number followed by
        /// '.', so "3. ..." contributes 3.
        /// </summary>
        public static string GenerateAssociatedSegments(List<PaxManualFareInfo> paxInfoList)
        {
            Hashtable uniqueSegs = new Hashtable();
            foreach (PaxManualFareInfo fi in paxInfoList)
            {
                foreach (PnrSegment psi in fi.Segments)
                {
                    // Hashtable.Add throws on a repeat; the empty catch turns that into
                    // de-duplication. Repeats are judged by the whole Segment string, not just its
                    // number.
                    try
                    {
                        if (psi.Select)
                            uniqueSegs.Add(psi.Segment, "");
                    }
                    catch
                    { }
                }
            }

            if (uniqueSegs.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("<AssocSegs><SegNumAry>");

                List<string> segStrings = new List<string>();
                List<int> segInts = new List<int>();

                bool freshPart = false;
                foreach (string seg in uniqueSegs.Keys)
                {
                    freshPart = true;

                    // A segment string without '.' makes IndexOf return -1, and Substring then
                    // throws.
                    int index = seg.IndexOf('.');
                    segStrings.Add("<SegNum>" + seg.Substring(0, index).Trim().ToUpper() + "</SegNum>");
                    segInts.Add(Int32.Parse(seg.Substring(0, index).Trim()));
                }

                // Repeated minimum search: each pass emits the smallest number still below 100 and
                // then marks it as used by setting it to 100. Worked case: 4,1,2 are emitted as 1,
                // 2, 4. A segment numbered 100 or more is never emitted.
                bool finished = false;
                while (!finished)
                {
                    int smallestNumber = 100;
                    int smallestNumberIndex = 0;
                    int j = 0;

                    foreach (int i in segInts)
                    {
                        if (i < smallestNumber)
                        {
                            smallestNumber = i;
                            smallestNumberIndex = j;
                        }
                        ++j;
                    }

                    if (100 > smallestNumber)
                    {
                        sb.AppendLine(segStrings[smallestNumberIndex]);
                        segInts[smallestNumberIndex] = 100;
                    }
                    else
                        finished = true;
                }

                sb.AppendLine("</SegNumAry></AssocSegs>");

                if (!freshPart)
                {
                    return "<AssocSegs />";
                }

                return sb.ToString();
            }
            else
                return "<AssocSegs />";
        }


        /// <summary>
        /// Same output as the overload above, but segment numbers come straight from the filed fare
        /// segments as ints and repeats are judged by number.
        /// </summary>
        public static string GenerateAssociatedSegments(List<FiledFareSegment> segments)
        {
            Hashtable uniqueSegs = new Hashtable();
            foreach (FiledFareSegment fi in segments)
            {
                try
                {
                    uniqueSegs.Add(fi.SegmentNumber, "");
                }
                catch
                { }
            }

            if (uniqueSegs.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("<AssocSegs><SegNumAry>");

                List<string> segStrings = new List<string>();
                List<int> segInts = new List<int>();

                bool freshPart = false;
                foreach (int seg in uniqueSegs.Keys)
                {
                    freshPart = true;

                    segStrings.Add("<SegNum>" + seg.ToString() + "</SegNum>");
                    segInts.Add(seg);
                }

                bool finished = false;
                while (!finished)
                {
                    int smallestNumber = 100;
                    int smallestNumberIndex = 0;
                    int j = 0;

                    foreach (int i in segInts)
                    {
                        if (i < smallestNumber)
                        {
                            smallestNumber = i;
                            smallestNumberIndex = j;
                        }
                        ++j;
                    }

                    if (100 > smallestNumber)
                    {
                        sb.AppendLine(segStrings[smallestNumberIndex]);
                        segInts[smallestNumberIndex] = 100;
                    }
                    else
                        finished = true;
                }

                sb.AppendLine("</SegNumAry></AssocSegs>");

                if (!freshPart)
                {
                    return "<AssocSegs />";
                }

                return sb.ToString();
            }
            else
                return "<AssocSegs />";
        }

        /// <summary>
        /// Emits one SegRelatedInfo block for each selected segment of one passenger. It returns
        /// the self-closing element when there are no segments or none is selected.
        /// </summary>
        public static string GenerateRelatedSegments(PaxManualFareInfo paxInfo, int uniqueKey)
        {
            if (paxInfo.Segments != null && paxInfo.Segments.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                bool freshPart = false;
                foreach (PnrSegment psi in paxInfo.Segments)
                {
                    if (psi.Select)
                    {
                        freshPart = true;

                        sb.AppendLine("<SegRelatedInfo>");
                        // Worked case: uniqueKey 7 gives "0007". The same padding is used in every
                        // fragment that carries UniqueKey.
                        sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                        sb.AppendLine("<QuoteNum />");
                        int index = psi.Segment.IndexOf('.');
                        sb.AppendLine("<RelSegNum>" + psi.Segment.Substring(0, index).Trim().ToUpper() + "</RelSegNum>");
                        // Not-valid-before and not-valid-after text is turned into a date by
                        // Utilities.GetFutureDateTime and written as yyyyMMdd; an empty value
                        // gives an empty element.
                        if (!String.IsNullOrEmpty(psi.NVB))
                            sb.AppendLine("<NotValidBeforeDt>" + Utilities.GetFutureDateTime(psi.NVB.ToUpper()).ToString("yyyyMMdd") + "</NotValidBeforeDt>");
                        else
                            sb.AppendLine("<NotValidBeforeDt />");
                        if (!String.IsNullOrEmpty(psi.NVA))
                            sb.AppendLine("<NotValidAfterDt>" + Utilities.GetFutureDateTime(psi.NVA.ToUpper()).ToString("yyyyMMdd") + "</NotValidAfterDt>");
                        else
                            sb.AppendLine("<NotValidAfterDt />");
                        sb.AppendLine("<Stopover />");
                        if (!String.IsNullOrEmpty(psi.FareBasis))
                            sb.AppendLine("<FIC>" + psi.FareBasis.ToUpper() + "</FIC>");
                        else
                            sb.AppendLine("<FIC />");
                        sb.AppendLine("<TkDesignator />");
                        if (!String.IsNullOrEmpty(psi.Baggage))
                        {
                            string cBag = psi.Baggage.ToUpper();
                            // Baggage text is upper-cased and cut to its first 32 characters;
                            // missing baggage is sent as NIL.
                            if (cBag.Length > 32)
                                cBag = cBag.Remove(32);
                            sb.AppendLine("<BagInfo>" + cBag + "</BagInfo>");
                        }
                        else
                            sb.AppendLine("<BagInfo>NIL</BagInfo>");
                        sb.AppendLine("<PFOverrideWaivers>N</PFOverrideWaivers><FlatFQ>N</FlatFQ><PermittedDiscFare>N</PermittedDiscFare>");
                        sb.AppendLine("</SegRelatedInfo>");
                    }
                }

                if (!freshPart)
                {
                    return "<SegRelatedInfo />";
                }

                return sb.ToString();
            }
            else
                return "<SegRelatedInfo />";
        }

        /// <summary>
        /// For each filed fare segment, emits a block for every passenger-type entry that has the
        /// same fare type description as paxInfoList and is tied to that segment. Returns an empty
        /// string, not a self-closing element, when nothing matches.
        /// </summary>
        public static string GenerateRelatedSegments(FiledFare ff, FiledFarePaxTypeSpecificInfo paxInfoList, int uniqueKey)
        {
            string assocSegment = paxInfoList.associatedSegment.ToString();

            StringBuilder sb = new StringBuilder();

            foreach (FiledFareSegment s in ff.Segments)
            {
                int assocSegmentInt = s.SegmentNumber;

                foreach (FiledFarePaxTypeSpecificInfo ffptsi in ff.PaxInfoList)
                {
                    if (ffptsi.fareTypeDescription == paxInfoList.fareTypeDescription &&
                        ffptsi.associatedSegment == assocSegmentInt)
                    {
                        // From here on assocSegment holds the current segment number as a string,
                        // and it is the key for the per-segment tables below.
                        assocSegment = assocSegmentInt.ToString();

                        sb.AppendLine("<SegRelatedInfo>");
                        sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                        sb.AppendLine("<QuoteNum />");
                        sb.AppendLine("<RelSegNum>" + assocSegmentInt + "</RelSegNum>");
                        // The date, stopover, fare basis and baggage tables are keyed by the
                        // segment number as a string; a missing entry yields null and so an empty
                        // element, or NIL for baggage.
                        string nvb = (string)ffptsi.notValidBeforeDt[assocSegmentInt.ToString()];

                        if (!String.IsNullOrEmpty(nvb))
                            sb.AppendLine("<NotValidBeforeDt>" + nvb + "</NotValidBeforeDt>");
                        else
                            sb.AppendLine("<NotValidBeforeDt />");


                        string nva = (string)ffptsi.notValidAfterDt[assocSegment];
                        if (!String.IsNullOrEmpty(nva))
                            sb.AppendLine("<NotValidAfterDt>" + nva + "</NotValidAfterDt>");
                        else
                            sb.AppendLine("<NotValidAfterDt />");

                        string stopOver = (string)ffptsi.stopOver[assocSegment];
                        if (!String.IsNullOrEmpty(stopOver))
                            sb.AppendLine("<Stopover>" + stopOver + "</Stopover>");
                        else
                            sb.AppendLine("<Stopover />");
                        if (!String.IsNullOrEmpty((string)ffptsi.fareBasis[assocSegment]))
                            sb.AppendLine("<FIC>" + ((string)ffptsi.fareBasis[assocSegment]).ToUpper() + "</FIC>");
                        else
                            sb.AppendLine("<FIC />");

                        if (!String.IsNullOrEmpty((string)ffptsi.baggageAllowance[assocSegment]))
                            sb.AppendLine("<BagInfo>" + ((string)ffptsi.baggageAllowance[assocSegment]).ToUpper() + "</BagInfo>");
                        else
                            sb.AppendLine("<BagInfo>NIL</BagInfo>");

                        sb.AppendLine("<TkDesignator />");
                        sb.AppendLine("<PFOverrideWaivers>N</PFOverrideWaivers><FlatFQ>N</FlatFQ><PermittedDiscFare>N</PermittedDiscFare>");
                        sb.AppendLine("</SegRelatedInfo>");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// A null paxInfo gives the self-closing element; otherwise the endorsement text is passed
        /// on to the string overload.
        /// </summary>
        public static string GenerateInfoMessage(PaxManualFareInfo paxInfo, int uniqueKey)
        {
            if (null != paxInfo)
                return GenerateInfoMessage(paxInfo.Endorsement, uniqueKey);
            else
                return "<InfoMsg />";

        }

        /// <summary>
        /// Returns an empty string when no plating carrier is given, so the caller can always
        /// append the result.
        /// </summary>
        public static string GeneratePlatingAirVMod(string platingCarrier)
        {
            StringBuilder platingCarrierString = new StringBuilder();

            if ( !String.IsNullOrEmpty( platingCarrier ) )
                platingCarrierString.AppendLine("<PlatingAirVMod><AirV>" + platingCarrier.ToUpper() + "</AirV></PlatingAirVMod>");

            return platingCarrierString.ToString();
        }

        /// <summary>
        /// Splits the endorsement into upper-cased pieces of 50 characters. Full pieces carry
        /// MsgNum 1 and a shorter remainder carries MsgNum 2. Worked case: 120 characters give two
        /// 50-character messages and one 20-character message; exactly 100 characters give only two
        /// messages, both with MsgNum 1.
        /// </summary>
        public static string GenerateInfoMessage(string endorsement, int uniqueKey)
        {
            if (!String.IsNullOrEmpty(endorsement))
            {
                StringBuilder sb = new StringBuilder();

                string tempEndorsement = endorsement;
                while (tempEndorsement.Length > 50)
                {
                    sb.AppendLine("<InfoMsg>");
                    sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                    sb.AppendLine("<QuoteNum /><MsgNum>1</MsgNum><AppNum>0</AppNum><MsgType>1</MsgType><Lang>0</Lang><Text>");
                    sb.AppendLine(tempEndorsement.Substring(0, 50).ToUpper());
                    sb.AppendLine("</Text></InfoMsg>");

                    tempEndorsement = tempEndorsement.Substring(50);
                }

                if (tempEndorsement.Length != 0)
                {
                    sb.AppendLine("<InfoMsg>");
                    sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                    sb.AppendLine("<QuoteNum /><MsgNum>2</MsgNum><AppNum>0</AppNum><MsgType>1</MsgType><Lang>0</Lang><Text>");
                    sb.AppendLine(tempEndorsement.ToUpper());
                    sb.AppendLine("</Text></InfoMsg>");
                }

                return sb.ToString();
            }
            else
                return "<InfoMsg />";
        }

        /// <summary>
        /// Upper-cases the fare construction before delegating, so the END and ROE checks in the
        /// string overload see upper-case text.
        /// </summary>
        public static string GenerateFareConstruction(PaxManualFareInfo paxInfo, int uniqueKey, string rateOfExchange)
        {
            string fareConstruction = paxInfo.FareConstruction.ToUpper();
            return GenerateFareConstruction(fareConstruction, uniqueKey, rateOfExchange);
        }

        /// <summary>
        /// Wraps fare construction text. When it has no "END", that is appended with no space. When
        /// no rate of exchange is given and the text has no "ROE", " ROE1.00" is added. Worked
        /// case: "A 100.00" with no rate becomes "A 100.00END ROE1.00". Both checks are
        /// case-sensitive substring tests.
        /// </summary>
        public static string GenerateFareConstruction(string fareConstruction, int uniqueKey, string rateOfExchange)
        {
            StringBuilder fareConstructionData = new StringBuilder();

            if (!fareConstruction.Contains("END"))
            {
                fareConstruction += "END";
            }

            if (String.IsNullOrEmpty(rateOfExchange))
            {
                if (!fareConstruction.Contains("ROE"))
                {
                    fareConstruction += " ROE1.00";
                }
            }

            fareConstructionData.AppendLine("<FareConstruction>");
            fareConstructionData.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
            fareConstructionData.AppendLine("<QuoteNum />");
            fareConstructionData.AppendLine("<FareConstructText>" + fareConstruction + "</FareConstructText>");
            fareConstructionData.AppendLine("</FareConstruction>");

            return fareConstructionData.ToString();
        }

        /// <summary>
        /// Only the first tour code is written, because the loop breaks after one pass; a null or
        /// empty list gives an empty string.
        /// </summary>
        public static string GenerateTourCode(List<string> tourCodes)
        {
            StringBuilder tourCode = new StringBuilder();
            if (tourCodes != null && tourCodes.Count > 0)
            {
                foreach (string s in tourCodes)
                {
                    tourCode.AppendLine("<TourCode>");
                    tourCode.AppendLine("<Rules>" + s.ToUpper() + "</Rules>");
                    tourCode.AppendLine("</TourCode>");
                    break;
                }
            }


            return tourCode.ToString();
        }

        /// <summary>
        /// The fare type is inserted exactly as passed, without upper-casing; the AppliesTo list
        /// from GenerateAppliesTo is nested inside the element.
        /// </summary>
        public static string GeneratePaxDetails(FiledFarePaxTypeSpecificInfo paxInfo, int uniqueKey, bool pFCApplies, string fareType)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<AgntEnteredPsgrDescInfo>");
            sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
            sb.AppendLine("<AgntEnteredPsgrDesc>" + fareType + "</AgntEnteredPsgrDesc>");
            sb.AppendLine("<QuotedPsgrDesc />");
            if (!pFCApplies)
                sb.AppendLine("<PFCApplies>N</PFCApplies>");
            else
                sb.AppendLine("<PFCApplies>Y</PFCApplies>");
            sb.Append(GenerateAppliesTo(paxInfo));
            sb.AppendLine("</AgntEnteredPsgrDescInfo>");

            return sb.ToString();
        }

        /// <summary>
        /// Emits each PFC item's airport, amount and currency, upper-cased. The result is the
        /// self-closing element when pfcInfo is null or has no items.
        /// </summary>
        public static string GeneratePFC(PFC pfcInfo, int uniqueKey)
        {
            StringBuilder sb = new StringBuilder();

            if (null != pfcInfo && pfcInfo.PFCs != null && pfcInfo.PFCs.Count > 0)
            {
                sb.AppendLine("<PsgrFacilityCharge>");
                sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                sb.AppendLine("<QuoteNum />");
                sb.AppendLine("<PFCAry>");

                foreach (PFCItem pfcItem in pfcInfo.PFCs)
                {
                    sb.AppendLine("<PFC>");
                    if (!String.IsNullOrEmpty(pfcItem.Airport))
                    {
                        sb.AppendLine("<Airp>" + pfcItem.Airport.ToUpper() + "</Airp>");
                    }
                    else
                        sb.AppendLine("<Airp />");

                    if (!String.IsNullOrEmpty(pfcItem.Amt))
                    {
                        // The amount is trimmed and left-padded with zeros to eight characters:
                        // "4.50" becomes "00004.50". Longer text is left as is.
                        sb.AppendLine("<Amt>" + pfcItem.Amt.Trim().PadLeft(8, '0').ToUpper() + "</Amt>");
                    }
                    else
                        sb.AppendLine("<Amt />");
                    if (!String.IsNullOrEmpty(pfcItem.Currency))
                    {
                        sb.AppendLine("<Currency>" + pfcItem.Currency.ToUpper() + "</Currency>");
                    }
                    else
                        sb.AppendLine("<Currency />");

                    sb.AppendLine("</PFC>");
                }

                sb.AppendLine("</PFCAry></PsgrFacilityCharge>");
            }
            else
                sb.AppendLine("<PsgrFacilityCharge />");

            return sb.ToString();
        }

        /// <summary>
        /// The tax code, currency and decimal position in the header come from the first entry
        /// only. The city and amount pairs of every entry's details table are then listed in the
        /// enumeration order of that table. An empty or null list gives an empty string.
        /// </summary>
        public static string GenerateTaxBreakdown(List<TaxBreakdown> taxInfo, int uniqueKey)
        {
            StringBuilder sb = new StringBuilder();

            if (taxInfo != null && taxInfo.Count > 0)
            {
                sb.AppendLine("<TaxBreakdown>");
                sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                sb.AppendLine("<TaxCode>" + taxInfo[0].code.ToUpper() + "</TaxCode>");
                sb.AppendLine("<TaxCurrency>" + taxInfo[0].currency.ToUpper() + "</TaxCurrency>");
                sb.AppendLine("<DecPos>" + taxInfo[0].decimalPosition + "</DecPos>");
                sb.AppendLine("<TaxAry>");

                for (int i = 0; i < taxInfo.Count; i++)
                {
                    foreach (string key in taxInfo[i].details.Keys)
                    {
                        sb.AppendLine("<Tax>");
                        if (!String.IsNullOrEmpty(key))
                        {
                            sb.AppendLine("<City>" + key.ToUpper() + "</City>");
                        }
                        else
                            sb.AppendLine("<City />");

                        if (!String.IsNullOrEmpty((string)taxInfo[i].details[key]))
                        {
                            sb.AppendLine("<Amt>" + ((string)taxInfo[i].details[key]).ToUpper() + "</Amt>");
                        }
                        else
                            sb.AppendLine("<Amt />");

                        sb.AppendLine("</Tax>");
                    }
                }

                sb.AppendLine("</TaxAry></TaxBreakdown>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Lists each associated passenger by absolute number only, with empty last and first name
        /// numbers; numbers are not padded here.
        /// </summary>
        public static string GenerateAppliesTo(FiledFarePaxTypeSpecificInfo paxInfo)
        {
            StringBuilder sb = new StringBuilder();

            if (paxInfo.assocPassengers != null && paxInfo.assocPassengers.Count > 0)
            {
                sb.AppendLine("<ApplesToAry>");
                string assocSegment = String.Empty;
                foreach ( int assocPassenger in paxInfo.assocPassengers )
                {
                    sb.AppendLine("<AppliesTo>");
                    sb.AppendLine("<LNameNum />");
                    sb.AppendLine("<FNameNum />");
                    sb.AppendLine("<AbsNameNum>" + assocPassenger.ToString() + "</AbsNameNum>");
                    sb.AppendLine("</AppliesTo>");
                }

                sb.AppendLine("</ApplesToAry>");
            }
            else
            {
                sb.AppendLine("<ApplesToAry />");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the quote details for a manually entered fare. Base and equivalent amounts are
        /// written only when both a currency and a parsable amount are present. The total reuses
        /// the base currency. Taxes from GenerateTaxes are appended before the closing tag.
        /// </summary>
        public static string GenerateQuoteDetails(PaxManualFareInfo paxInfo, int uniqueKey, int quoteNum, string quoteType)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<GenQuoteDetails>");
            sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
            sb.AppendLine("<QuoteNum />");
            sb.AppendLine("<QuoteType>" + quoteType.ToUpper() + "</QuoteType>");
            sb.AppendLine("<LastTkDt />");
            sb.AppendLine("<QuoteDt />");
            sb.AppendLine("<IntlSaleInd>SITI</IntlSaleInd>");

            double paxAmount;
            if (!String.IsNullOrEmpty(paxInfo.Currency))
            {
                sb.AppendLine("<BaseFareCurrency>" + paxInfo.Currency.ToUpper() + "</BaseFareCurrency>");
                if (!String.IsNullOrEmpty(paxInfo.Amount))
                {
                    paxAmount = 0;
                    // Double.TryParse uses the current culture, so the amount must be written with
                    // that culture's decimal separator.
                    if (Double.TryParse(paxInfo.Amount, out paxAmount))
                    {
                        string tempAmount = Utilities.FormatDoubleToString(paxAmount, 2);

                        // The dot is removed so the amount is sent with an implied decimal point
                        // and BaseDecPos 2; if FormatDoubleToString gives "123.40", the element
                        // holds 12340.
                        sb.AppendLine("<BaseFareAmt>" + tempAmount.Replace(".", "") + "</BaseFareAmt>");
                        sb.AppendLine("<LowestOrNUCFare>0</LowestOrNUCFare>");
                        sb.AppendLine("<BaseDecPos>2</BaseDecPos>");
                    }
                    else
                    {
                        sb.AppendLine("<BaseFareAmt />");
                        sb.AppendLine("<LowestOrNUCFare />");
                        sb.AppendLine("<BaseDecPos />");
                    }
                }
                else
                {
                    sb.AppendLine("<BaseFareAmt />");
                    sb.AppendLine("<LowestOrNUCFare />");
                    sb.AppendLine("<BaseDecPos />");
                }
            }
            else
            {
                sb.AppendLine("<BaseFareCurrency />");
                sb.AppendLine("<BaseFareAmt />");
                sb.AppendLine("<LowestOrNUCFare />");
                sb.AppendLine("<BaseDecPos />");
            }

            if (!String.IsNullOrEmpty(paxInfo.EQVCurrency))
            {
                sb.AppendLine("<EquivCurrency>" + paxInfo.EQVCurrency.ToUpper() + "</EquivCurrency>");
                if (!String.IsNullOrEmpty(paxInfo.EQVAmount))
                {
                    paxAmount = 0;
                    if (Double.TryParse(paxInfo.EQVAmount, out paxAmount))
                    {
                        string tempAmount = Utilities.FormatDoubleToString(paxAmount, 2);

                        sb.AppendLine("<EquivAmt>" + tempAmount.Replace(".", "") + "</EquivAmt>");
                        sb.AppendLine("<EquivDecPos>2</EquivDecPos>");
                    }
                    else
                    {
                        sb.AppendLine("<EquivAmt />");
                        sb.AppendLine("<EquivDecPos />");
                    }
                }
                else
                {
                    sb.AppendLine("<EquivAmt />");
                    sb.AppendLine("<EquivDecPos />");
                }
            }
            else
            {
                sb.AppendLine("<EquivCurrency />");
                sb.AppendLine("<EquivAmt />");
                sb.AppendLine("<EquivDecPos />");
            }

            // The total is tagged with the base currency, paxInfo.Currency, since this overload
            // has no separate total currency.
            if (!String.IsNullOrEmpty(paxInfo.Currency))
            {
                sb.AppendLine("<TotCurrency>" + paxInfo.Currency.ToUpper() + "</TotCurrency>");
                if (!String.IsNullOrEmpty(paxInfo.Total))
                {
                    paxAmount = 0;
                    if (Double.TryParse(paxInfo.Total, out paxAmount))
                    {
                        string tempAmount = Utilities.FormatDoubleToString(paxAmount, 2);

                        sb.AppendLine("<TotAmt>" + tempAmount.Replace(".", "") + "</TotAmt>");
                        sb.AppendLine("<TotDecPos>2</TotDecPos>");
                    }
                    else
                    {
                        sb.AppendLine("<TotAmt />");
                        sb.AppendLine("<TotDecPos />");
                    }
                }
                else
                {
                    sb.AppendLine("<TotAmt />");
                    sb.AppendLine("<TotDecPos />");
                }
            }
            else
            {
                sb.AppendLine("<TotCurrency />");
                sb.AppendLine("<TotAmt />");
                sb.AppendLine("<TotDecPos />");
            }

            sb.AppendLine("<ITNum />");
            sb.AppendLine("<RteBasedQuote>N</RteBasedQuote><M0>N</M0><M5>N</M5><M10>N</M10><M15>N</M15><M20>N</M20><M25>N</M25>");
            sb.AppendLine("<PrivFQd>N</PrivFQd><PFOverrides>N</PFOverrides><FlatFQd>N</FlatFQd>");
            sb.AppendLine("<DirMinApplied>N</DirMinApplied><VATIncInd>N</VATIncInd><PenApplies>N</PenApplies>");
            sb.AppendLine("<QuoteBasis>Y</QuoteBasis>");

            // GenerateTaxes always returns a string here, so the tax array, even an empty one, is
            // always included.
            string taxes = GenerateTaxes(paxInfo);

            if (null != taxes)
            {
                sb.Append(taxes);
            }

            sb.AppendLine("</GenQuoteDetails>");


            return sb.ToString();
        }

        /// <summary>
        /// Builds the quote details for a filed fare. Each amount comes from the passenger-type
        /// entry when that entry has a currency; otherwise it comes from the filed fare header.
        /// Header amounts are parsed with the invariant culture, so they must use '.' as the
        /// decimal separator or Double.Parse throws.
        /// </summary>
        public static string GenerateQuoteDetails(FiledFare filedFare, FiledFarePaxTypeSpecificInfo paxInfo, int uniqueKey, string quoteType)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<GenQuoteDetails>");
            sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
            sb.AppendLine("<QuoteNum />");
            sb.AppendLine("<QuoteType>" + quoteType.ToUpper() + "</QuoteType>");
            sb.AppendLine("<LastTkDt />");
            sb.AppendLine("<QuoteDt />");
            sb.AppendLine("<IntlSaleInd>SITI</IntlSaleInd>");
            string s;
            double paxAmount;
            if (!String.IsNullOrEmpty(paxInfo.baseFareCurrency))
            {
                sb.AppendLine("<BaseFareCurrency>" + paxInfo.baseFareCurrency.ToUpper() + "</BaseFareCurrency>");
                s = Fenvato.GDTools.Utilities.FormatDoubleToString(paxInfo.fareAmount, 2);
                sb.AppendLine("<BaseFareAmt>" + s.Replace(".", "") + "</BaseFareAmt>");
                sb.AppendLine("<LowestOrNUCFare>0</LowestOrNUCFare>");
                sb.AppendLine("<BaseDecPos>2</BaseDecPos>");
            }
            else
            {
                sb.AppendLine("<BaseFareCurrency>" + filedFare.Currency.ToUpper() + "</BaseFareCurrency>");

                paxAmount = Double.Parse(filedFare.Fare, CultureInfo.InvariantCulture);
                s = Fenvato.GDTools.Utilities.FormatDoubleToString(paxAmount, 2);
                sb.AppendLine("<BaseFareAmt>" + s.Replace(".", "") + "</BaseFareAmt>");
                sb.AppendLine("<LowestOrNUCFare>0</LowestOrNUCFare>");
                sb.AppendLine("<BaseDecPos>2</BaseDecPos>");
            }

            if (!String.IsNullOrEmpty(paxInfo.equivCurrency))
            {
                sb.AppendLine("<EquivCurrency>" + paxInfo.equivCurrency.ToUpper() + "</EquivCurrency>");

                s = Fenvato.GDTools.Utilities.FormatDoubleToString(paxInfo.equivFareAmount, 2);
                sb.AppendLine("<EquivAmt>" + s.Replace(".", "") + "</EquivAmt>");
                sb.AppendLine("<EquivDecPos>2</EquivDecPos>");
            }
            else
            {
                // The header equivalent is used only when both its currency and its amount are
                // present; otherwise the three equivalent elements are left empty.
                if (!String.IsNullOrEmpty(filedFare.EquCurrency) && !String.IsNullOrEmpty(filedFare.EquAmount))
                {
                    sb.AppendLine("<EquivCurrency>" + filedFare.EquCurrency.ToUpper() + "</EquivCurrency>");

                    paxAmount = Double.Parse(filedFare.EquAmount, CultureInfo.InvariantCulture);
                    s = Fenvato.GDTools.Utilities.FormatDoubleToString(paxAmount, 2);
                    sb.AppendLine("<EquivAmt>" + s.Replace(".", "") + "</EquivAmt>");
                    sb.AppendLine("<EquivDecPos>2</EquivDecPos>");
                }
                else
                {
                    sb.AppendLine("<EquivCurrency/>");
                    sb.AppendLine("<EquivAmt/>");
                    sb.AppendLine("<EquivDecPos/>");
                }
            }

            if (!String.IsNullOrEmpty(paxInfo.totalFareCurrency))
            {
                sb.AppendLine("<TotCurrency>" + paxInfo.totalFareCurrency.ToUpper() + "</TotCurrency>");

                s = Fenvato.GDTools.Utilities.FormatDoubleToString(paxInfo.totalAmount, 2);
                sb.AppendLine("<TotAmt>" + s.Replace(".", "") + "</TotAmt>");
                sb.AppendLine("<TotDecPos>2</TotDecPos>");
            }
            else
            {
                if (!String.IsNullOrEmpty(filedFare.Currency) && !String.IsNullOrEmpty(filedFare.Total))
                {
                    sb.AppendLine("<TotCurrency>" + filedFare.Currency.ToUpper() + "</TotCurrency>");

                    paxAmount = Double.Parse(filedFare.Total, CultureInfo.InvariantCulture);
                    s = Fenvato.GDTools.Utilities.FormatDoubleToString(paxAmount, 2);
                    sb.AppendLine("<TotAmt>" + s.Replace(".", "") + "</TotAmt>");
                    sb.AppendLine("<TotDecPos>2</TotDecPos>");
                }
                else
                {
                    sb.AppendLine("<TotCurrency />");
                    sb.AppendLine("<TotAmt />");
                    sb.AppendLine("<TotDecPos />");
                }
            }

            sb.AppendLine("<ITNum />");
            sb.AppendLine("<RteBasedQuote>N</RteBasedQuote><M0>N</M0><M5>N</M5><M10>N</M10><M15>N</M15><M20>N</M20><M25>N</M25>");
            sb.AppendLine("<PrivFQd>N</PrivFQd><PFOverrides>N</PFOverrides><FlatFQd>N</FlatFQd>");
            sb.AppendLine("<DirMinApplied>N</DirMinApplied><VATIncInd>N</VATIncInd><PenApplies>N</PenApplies>");
            sb.AppendLine("<QuoteBasis>Y</QuoteBasis>");

            // Taxes come from the passenger-type entry's tax list; the returned tax array is never
            // null.
            string taxes = GenerateTaxes(paxInfo.taxes);

            if (null != taxes)
            {
                sb.Append(taxes);
            }

            sb.AppendLine("</GenQuoteDetails>");


            return sb.ToString();
        }

        /// <summary>
        /// Writes each tax's country and amount for a manually entered fare. The amount is
        /// formatted to two decimals and left-padded to eight characters, keeping its dot. An
        /// amount that does not parse, or is empty, gives an empty Amt element.
        /// </summary>
        public static string GenerateTaxes(PaxManualFareInfo paxInfo)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<TaxDataAry>");

            if (paxInfo.FareTaxes != null && paxInfo.FareTaxes != null && paxInfo.FareTaxes.Count > 0)
            {
                foreach (Taxes t in paxInfo.FareTaxes)
                {
                    sb.AppendLine("<TaxData>");
                    sb.AppendLine("<Country>" + t.Tax.ToUpper() + "</Country>");
                    if (!String.IsNullOrEmpty(t.Amount))
                    {
                        double d = 0;

                        if (Double.TryParse(t.Amount, out d))
                        {
                            string temp = Utilities.FormatDoubleToString(d, 2);
                            // Unlike the List<Tax> overload, the dot is kept, so a formatted
                            // "12.50" becomes "00012.50".
                            string stringVal = temp.PadLeft(8, '0');

                            sb.AppendLine("<Amt>" + stringVal + "</Amt>");
                        }
                        else
                            sb.AppendLine("<Amt />");
                    }
                    else
                        sb.AppendLine("<Amt />");
                    sb.AppendLine("</TaxData>");
                }
            }

            sb.AppendLine("</TaxDataAry>");

            return sb.ToString();
        }

        /// <summary>
        /// Writes each tax's country and an implied-decimal amount. An empty or null list still
        /// yields the opening and closing TaxDataAry tags.
        /// </summary>
        public static string GenerateTaxes(List<Tax> taxInfo)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<TaxDataAry>");

            List<Tax> taxes = taxInfo;
            if (taxes != null && taxes.Count > 0)
            {
                foreach (Tax t in taxes)
                {
                    sb.AppendLine("<TaxData>");
                    sb.AppendLine("<Country>" + t.Country.ToUpper() + "</Country>");
                    if (!String.IsNullOrEmpty(t.Amount))
                    {
                        double d = 0;

                        if (Double.TryParse(t.Amount, out d))
                        {
                            string temp = Utilities.FormatDoubleToString(d, 2);
                            // The dot is removed before padding, so a formatted "12.50" becomes
                            // "1250" and then "00001250".
                            temp = temp.Replace(".", "");
                            string stringVal = temp.PadLeft(8, '0');

                            sb.AppendLine("<Amt>" + stringVal + "</Amt>");
                        }
                        else
                            sb.AppendLine("<Amt />");
                    }
                    else
                        sb.AppendLine("<Amt />");
                    sb.AppendLine("</TaxData>");
                }
            }

            sb.AppendLine("</TaxDataAry>");

            return sb.ToString();
        }

        /// <summary>
        /// Writes a rate of exchange trimmed and padded with spaces to twelve characters on the
        /// right, so "1.25" is followed by eight spaces; longer text is not cut. An empty rate
        /// gives the self-closing element.
        /// </summary>
        public static string GenerateROE(int uniqueKey, string rateOfExchange)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(rateOfExchange))
            {
                sb.AppendLine("<RateOfExchangeMod>");
                sb.AppendLine("<UniqueKey>" + uniqueKey.ToString().PadLeft(4, '0').ToUpper() + "</UniqueKey>");
                sb.AppendLine("<ROE>" + rateOfExchange.Trim().PadRight(12, ' ').ToUpper() + "</ROE>");
                sb.AppendLine("</RateOfExchangeMod>");

            }
            else
                sb.AppendLine("<RateOfExchangeMod />");

            return sb.ToString();
        }

        /// <summary>
        /// Opens the request and names the fare it targets. FareBasis and UpdateExisting use the
        /// filed fare number padded to three digits, so 2 becomes "002". Every other type uses
        /// "000". The fragments built above go after this text, and EndOfXmlRequest closes the root
        /// element that is opened here.
        /// </summary>
        public static string StartOfXmlRequest(FareType ft, int filedFareNumber)
        {
            string xmlRequest = String.Empty;

            switch (ft)
            {
                case (FareType.FareBasis):
                    xmlRequest = xmlRequest = "<ManualFareUpdateSaveMods><FareNumInfo><FareNumAry>" +
                        "<FareNum>" + filedFareNumber.ToString().PadLeft(3, '0') + "</FareNum>" +
                        "</FareNumAry></FareNumInfo>";
                    break;

                case (FareType.UpdateExisting):
                    xmlRequest = "<ManualFareUpdateSaveMods><FareNumInfo><FareNumAry>" +
                        "<FareNum>" + filedFareNumber.ToString().PadLeft(3, '0') + "</FareNum>" +
                        "</FareNumAry></FareNumInfo>";
                    break;

                case (FareType.UseExistingFareAsTemplate):
                    xmlRequest = "<ManualFareUpdateSaveMods><FareNumInfo>" +
                        "<FareNumAry><FareNum>000</FareNum></FareNumAry></FareNumInfo>";
                    break;

                default:
                    xmlRequest = "<ManualFareUpdateSaveMods><FareNumInfo>" +
                        "<FareNumAry><FareNum>000</FareNum></FareNumAry></FareNumInfo>";
                    break;
            }

            return xmlRequest;
        }

        /// <summary>
        /// Closes the root element opened by StartOfXmlRequest; it must be the last text appended
        /// to the request.
        /// </summary>
        public static string EndOfXmlRequest()
        {
            return "</ManualFareUpdateSaveMods>";
        }
    }
}
