/*
 * Holds the XML flight elements of one origin-destination leg and renders them as text, with Key
 * building a one-line identifier and ToString a multi-line listing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class Connection
    {
        public Connection()
        {
        }
        /// <summary>
        /// Example: ODNum 2 and one flight with AirV XX, FltNum 100, StartDt D, StartTm T, Conx N
        /// gives "2-XX100DT(N)-"; empty Flights gives "2-".
        /// </summary>
        public string Key
        {
            get
            {
                string strKey = string.Empty;

                strKey += ODNum.ToString() + "-";

                // A null Flights list, or a flight lacking any of the five child elements, throws
                // a NullReferenceException.
                foreach (XElement flight in Flights)
                {
                    strKey += flight.Element("AirV").Value;
                    strKey += flight.Element("FltNum").Value;
                    strKey += flight.Element("StartDt").Value;
                    strKey += flight.Element("StartTm").Value;
                    strKey += "(" + flight.Element("Conx").Value + ")";
                    strKey += "-";
                }

                return strKey;
            }
        }

        public int ODNum { get; internal set; }

        public List<XElement> Flights { get; internal set; }

        public int FlightSequence { get; internal set; }

        public override string ToString()
        {
            string strKey = string.Empty;

            // Unlike Key, repeats the ODNum prefix on every line and yields an empty string when
            // Flights is empty.
            foreach (XElement flight in Flights)
            {
                strKey += ODNum.ToString() + "-";
                strKey += flight.Element("AirV").Value;
                strKey += flight.Element("FltNum").Value;
                strKey += flight.Element("StartDt").Value;
                strKey += flight.Element("StartTm").Value;
                strKey += "(" + flight.Element("Conx").Value + ")";
                strKey += System.Environment.NewLine;
            }

            return strKey;
        }
    }
}
