/*
 * Builds an XML request string that holds one InFltServiceReq element per flight inside
 * InFltServiceMods, which is itself wrapped in an element named by the transaction string given at
 * construction. Both public overloads store the finished string in CurrentRequest and then return
 * whatever Execute produces. The list overload filters segments before building; the single-flight
 * overload always sends exactly one flight element. GetFlightXml builds each flight element for
 * both overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Fenvato.GDTools;

namespace Fenvato.GDTools
{
    internal class FlightInfoXmlRequest : XmlRequest
    {
        /// <summary>
        /// Used as the outermost element name; for example, "Req" gives a request of the form
        /// &lt;Req&gt;&lt;InFltServiceMods&gt;...&lt;/InFltServiceMods&gt;&lt;/Req&gt;.
        /// </summary>
        private string transaction;

        public FlightInfoXmlRequest(XmlIdentity id, string transactionVersion)
        {
            Identity = id;
            transaction = transactionVersion;
        }

        #region public methods

        public XmlDocument GetFlightInfoXml(List<AirSegment> airSegs)
        {
            StringBuilder request = new StringBuilder();

            request.AppendFormat("<{0}>", transaction);
            request.Append("<InFltServiceMods>");

            foreach (AirSegment airSeg in airSegs)
            {
                // Segments with FltFlownInd "Y" or vendor "YY" are left out; if every segment is
                // skipped, an empty InFltServiceMods wrapper is still sent.
                if (airSeg.FltFlownInd == "Y" ||
                    (!string.IsNullOrEmpty(airSeg.Vendor) && airSeg.Vendor.CompareTo("YY") == 0))
                    continue;

                string flightXml = GetFlightXml(airSeg.Vendor, airSeg.FlightNumber, airSeg.StartDateString,
                    airSeg.StartAirport, airSeg.EndAirport, airSeg.BIC);

                request.Append(flightXml);
            }

            request.Append("</InFltServiceMods>");
            request.AppendFormat("</{0}>", transaction);

            // Must be set before Execute, which is called with no arguments and so can only take
            // the request from this property.
            CurrentRequest = request.ToString();

            return Execute();
        }

        public XmlDocument GetFlightInfoXml(string airVendor, string flightNumber, string startDate,
            string startCity, string endCity, string bic)
        {
            StringBuilder request = new StringBuilder();

            request.AppendFormat("<{0}>", transaction);
            request.Append("<InFltServiceMods>");

            string flightXml = GetFlightXml(airVendor, flightNumber, startDate, startCity, endCity, bic);

            request.Append(flightXml);            

            request.Append("</InFltServiceMods>");
            request.AppendFormat("</{0}>", transaction);

            CurrentRequest = request.ToString();

            return Execute();
        }

        private string GetFlightXml(string airVendor, string flightNumber, string startDate,
            string startCity, string endCity, string bic)
        {
            StringBuilder request = new StringBuilder();
            // Values are inserted as given, in this fixed element order; a null argument yields an
            // empty element.
            request.Append("<InFltServiceReq>");
            request.Append(string.Format("<AirV>{0}</AirV>", airVendor));
            request.Append(string.Format("<FltNum>{0}</FltNum>", flightNumber));
            request.Append(string.Format("<StartDt>{0}</StartDt>", startDate));
            request.Append(string.Format("<StartCity>{0}</StartCity>", startCity));
            request.Append(string.Format("<EndCity>{0}</EndCity>", endCity));
            request.Append(string.Format("<BIC>{0}</BIC>", bic));
            request.Append("</InFltServiceReq>");

            return request.ToString();
        }

        #endregion
    }
}
