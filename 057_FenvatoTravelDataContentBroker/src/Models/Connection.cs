/*
 * Groups the flight XML elements of one origin-destination option and renders them as text. Key
 * and ToString both read the AirV, FltNum, StartDt, StartTm and Conx children of every flight, so
 * each element needs all five. The properties have internal setters and are filled within the
 * assembly.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class Connection
    {
        public Connection()
        {
        }
        public string Key
        {
            get
            {
                // The origin-destination number appears once at the start, then each flight adds
                // its five values with Conx in parentheses and a trailing hyphen, e.g. ODNum 2
                // with one flight gives "2-" + AirV + FltNum + StartDt + StartTm + "(" + Conx +
                // ")-".
                string connexionKey = string.Empty;
                connexionKey += this.ODNum.ToString() + "-";
                foreach (XElement elem in Flights)
                {
                    connexionKey += elem.Element("AirV").Value;
                    connexionKey += elem.Element("FltNum").Value;
                    connexionKey += elem.Element("StartDt").Value;
                    connexionKey += elem.Element("StartTm").Value;
                    connexionKey += "(" + elem.Element("Conx").Value + ")";
                    connexionKey += "-";
                }
                return connexionKey;
            }
        }

        public int ODNum { get; internal set; }

        public List<XElement> Flights { get; internal set; }

        public int FlightSequence { get; internal set; }

        public override string ToString()
        {
            string connnexion = string.Empty;
            // Unlike Key, each flight line repeats the ODNum prefix and ends with a newline
            // instead of a hyphen.
            foreach (XElement elem in this.Flights)
            {
                connnexion += this.ODNum.ToString() + "-";
                connnexion += elem.Element("AirV").Value;
                connnexion += elem.Element("FltNum").Value;
                connnexion += elem.Element("StartDt").Value;
                connnexion += elem.Element("StartTm").Value;
                connnexion += "(" + elem.Element("Conx").Value + ")";
                connnexion += System.Environment.NewLine;
            }
            return connnexion;
        }
    }
}
