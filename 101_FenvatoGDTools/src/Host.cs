using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// The host as the desktop gives it: the agent's sign-on, terminal entries, the booking open
    /// on the desktop, electronic tickets and stored fares. Every call goes to Elsavan Desktop
    /// through its desktop API.
    /// </summary>
    public static class Host
    {
        private static string userSON = string.Empty;
        private static string pcc = string.Empty;

        /// <summary>Structured requests go through the desktop's XML interface.</summary>
        public static bool UseXmlDesktopAPI { get; set; }

        /// <summary>Sign-on of the agent, as last read by RetrievePccAndUserSON; empty when not signed on.</summary>
        public static string UserSON
        {
            get { return userSON; }
        }

        /// <summary>PCC the agent works in (the emulated one when emulating), as last read.</summary>
        public static string PCC
        {
            get { return pcc; }
        }

        public static void RetrievePccAndUserSON()
        {
            RetrievePccAndUserSON(true, true);
        }

        /// <summary>Reads the sign-on and/or the PCC from the desktop; a value not read stays as it was.</summary>
        public static void RetrievePccAndUserSON(bool retrievePcc, bool retrieveUserSON)
        {
            string[] lines = DesktopApi.Send("SIGNON", string.Empty).Replace("\r", string.Empty).Split('\n');
            if (retrieveUserSON)
                userSON = lines.Length > 0 ? lines[0].Trim() : string.Empty;
            if (retrievePcc)
                pcc = lines.Length > 1 ? lines[1].Trim() : string.Empty;
        }

        /// <summary>Sends a terminal entry to the host and returns its answer (the screen text).</summary>
        public static string MakeTerminalEntry(string entry)
        {
            return DesktopApi.Send("ENTRY", entry);
        }

        /// <summary>
        /// Makes the entry in the desktop's terminal window (window 0 is the active one), where the
        /// agent sees it and its answer; the answer is also returned. clearScreen clears that
        /// window first; bringToFront shows the desktop over the calling form.
        /// </summary>
        public static string MakeScreenEntry(IWin32Window owner, string entry, int window, bool clearScreen, bool bringToFront)
        {
            StringBuilder body = new StringBuilder();
            body.Append(window.ToString(CultureInfo.InvariantCulture)).Append('\n');
            body.Append(clearScreen ? "CLEAR" : string.Empty).Append(bringToFront ? " FRONT" : string.Empty).Append('\n');
            body.Append(entry);
            return DesktopApi.Send("SCREEN", body.ToString());
        }

        /// <summary>
        /// The booking open on the desktop, with its filed fares when includeFiledFares. Throws
        /// when no booking is open.
        /// </summary>
        public static PNR GetCurrentPnr(bool includeFiledFares)
        {
            XmlDocument reply = new HostXmlRequest("<PNRRetrieve><RetrieveMods><FiledFares>" + (includeFiledFares ? "Y" : "N") +
                "</FiledFares></RetrieveMods></PNRRetrieve>").Execute();
            ThrowOnError(reply);
            return new PNR(reply.DocumentElement, includeFiledFares);
        }

        /// <summary>The electronic ticket with this number; null when the host has none.</summary>
        public static ETicket GetETicket(string ticketNumber)
        {
            TicketXmlRequest request = new TicketXmlRequest(new XmlIdentity(), "TicketRetrieval");
            XmlDocument reply = request.GetTicketDataXml(ticketNumber);
            if (reply.DocumentElement.SelectSingleNode("ErrorResponse") != null || reply.DocumentElement.SelectSingleNode("ETicket") == null)
                return null;
            return new ETicket(reply.DocumentElement.SelectSingleNode("ETicket"));
        }

        /// <summary>
        /// The stored fare display of a booking: action "D" displays the given fare number (all
        /// fares when it is empty).
        /// </summary>
        public static XmlDocument GetStoredFares(string recordLocator, string action, string fareNumber)
        {
            return new HostXmlRequest("<StoredFareDisplay><RecLoc>" + Escape(recordLocator) + "</RecLoc><Action>" + Escape(action) +
                "</Action><FareNum>" + Escape(fareNumber) + "</FareNum></StoredFareDisplay>").Execute();
        }

        /// <summary>
        /// Reads a stored fare display (data.xmlDoc) into data: an error text, the plating
        /// carrier, and per fare breakdown (its UniqueKey) the passengers it is for, its amounts
        /// and taxes, fare construction, endorsement and baggage allowance per segment; per
        /// passenger the fare type description and guarantee code.
        /// </summary>
        public static void ParseStoredFare(ref StoredFareData data)
        {
            XmlNode root = data.xmlDoc.DocumentElement;
            XmlNode error = root.SelectSingleNode("ErrorResponse");
            if (error != null)
            {
                data.errorString = Utilities.GetChildNodeText(error, "Text");
                return;
            }

            data.platingAirVendor = Utilities.GetChildNodeText(root, "PlatingAirV");
            foreach (XmlNode fare in root.SelectNodes("PsgrFare"))
            {
                int key = Convert.ToInt32(Utilities.GetChildNodeText(fare, "UniqueKey"));
                List<int> passengers = new List<int>();
                foreach (XmlNode number in fare.SelectNodes("PsgrAry/AbsNameNum"))
                {
                    int absoluteNumber = Convert.ToInt32(number.InnerText);
                    passengers.Add(absoluteNumber);
                    data.paxFareTypeDescription[absoluteNumber] = Utilities.GetChildNodeText(fare, "FareTypeDesc");
                    data.fareGuaranteeCode[absoluteNumber.ToString()] = Utilities.GetChildNodeText(fare, "GuarCode");
                }
                data.associatedPassengers[key] = passengers;

                FareBreakdown breakdown = new FareBreakdown();
                breakdown.baseFareCurrency = Utilities.GetChildNodeText(fare, "BaseFareCurrency");
                breakdown.baseFareAmount = Amount(Utilities.GetChildNodeText(fare, "BaseFareAmt"));
                breakdown.equivCurrency = Utilities.GetChildNodeText(fare, "EquivCurrency");
                breakdown.equivBaseFareAmount = Amount(Utilities.GetChildNodeText(fare, "EquivAmt"));
                breakdown.totalFareCurrency = Utilities.GetChildNodeText(fare, "TotalCurrency");
                breakdown.totalFareAmount = Amount(Utilities.GetChildNodeText(fare, "TotalAmt"));
                foreach (XmlNode taxNode in fare.SelectNodes("TaxAry/Tax"))
                    breakdown.taxes.Add(new Tax(taxNode));
                data.associatedFareBreakdowns[key] = breakdown;

                data.fareConstructionText[key] = Utilities.GetChildNodeText(fare, "FareConstruction");
                data.endorsementText[key] = Utilities.GetChildNodeText(fare, "Endorsement");
                Hashtable bags = new Hashtable();
                foreach (XmlNode bag in fare.SelectNodes("BagAry/Bag"))
                    bags[Utilities.GetChildNodeText(bag, "SegNum")] = Utilities.GetChildNodeText(bag, "Allowance");
                data.bagInfo[key] = bags;
            }
        }

        /// <summary>
        /// Fare basis codes the carrier (empty for all) files between two airports for travel in
        /// the period: code to its description.
        /// </summary>
        public static Hashtable GetFareBasisList(string startAirport, string endAirport, DateTime startDate, DateTime endDate, string carrier)
        {
            XmlDocument reply = new HostXmlRequest("<FareBasisList><StartAirp>" + Escape(startAirport) + "</StartAirp><EndAirp>" + Escape(endAirport) +
                "</EndAirp><StartDt>" + startDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "</StartDt><EndDt>" +
                endDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "</EndDt><AirV>" + Escape(carrier) + "</AirV></FareBasisList>").Execute();
            Hashtable list = new Hashtable();
            foreach (XmlNode fareBasis in reply.DocumentElement.SelectNodes("FareBasis"))
                list[Utilities.GetChildNodeText(fareBasis, "Code")] = Utilities.GetChildNodeText(fareBasis, "Desc");
            return list;
        }

        /// <summary>
        /// Sends a structured request (its root element names the transaction) and returns the
        /// desktop's reply; a host refusal comes back as an ErrorResponse element in the reply.
        /// </summary>
        public static XmlDocument MakeXmlRequest(string requestXml)
        {
            return new HostXmlRequest(requestXml).Execute();
        }

        private static void ThrowOnError(XmlDocument reply)
        {
            XmlNode error = reply.DocumentElement.SelectSingleNode("ErrorResponse");
            if (error != null)
                throw new DesktopApiException(Utilities.GetChildNodeText(error, "Text"));
        }

        private static double Amount(string text)
        {
            double amount;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount) ? amount : 0;
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }

        /// <summary>A request whose document is given whole.</summary>
        private class HostXmlRequest : XmlRequest
        {
            public HostXmlRequest(string request)
            {
                CurrentRequest = request;
            }
        }
    }
}
