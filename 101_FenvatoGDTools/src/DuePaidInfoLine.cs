/*
 * Wraps one DuePaidInfo XML element as a plain data object with read-write properties. The
 * constructor reads the Type, SegNum, Dt, DuePaidTextInd and Text child elements. It turns the
 * segment number into an int, the date text into a DateTime through Utilities.GetDateTime, and the
 * one-letter indicator into a DuePaidInfoType; the other members are simple fields behind
 * properties.
 */
using System;
using System.Linq;
using System.Xml;

namespace Fenvato.GDTools
{
    public class DuePaidInfoLine
    {
        private string type;
        private int segmentNumber;
        private DateTime date;
        private DuePaidInfoType duePaidInfo;
        private string text;
        /// <summary>
        /// Amount stays 0 and Currency stays null unless a caller assigns them, since the
        /// constructor never sets either one.
        /// </summary>
        private double amount;
        private string currency;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public int SegmentNumber
        {
            get { return segmentNumber; }
            set { segmentNumber = value; }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public DuePaidInfoType DuePaidInfo
        {
            get { return duePaidInfo; }
            set { duePaidInfo = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public double Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }


        public DuePaidInfoLine(XmlNode node)
        {
            //<DuePaidInfo>
            //  <Type>FNL</Type>
            //  <SegNum>1</SegNum>
            //  <Dt>11/23</Dt>
            //  <DuePaidTextInd>T </DuePaidTextInd>
            //  <Text>TOUR CHAMPOLUC *PARKING FO          0.00 SAR</Text>
            //</DuePaidInfo>

            //just the essentials. Amount and currency are not parsed from "Text".
            Type = node.SelectSingleNode("Type").InnerText;
            // Int32.Parse throws if the SegNum text is not a whole number, so a malformed segment
            // number stops construction.
            SegmentNumber = Int32.Parse(Utilities.GetChildNodeText(node, "SegNum"));
            Date = Utilities.GetDateTime(Utilities.GetChildNodeText(node, "Dt"), "");
            string duePaidInfo = Utilities.GetChildNodeText(node, "DuePaidTextInd");

            // Only the exact strings T, D and P are mapped; any other indicator matches no case
            // and leaves DuePaidInfo at the enum's zero value.
            switch (duePaidInfo)
            {
                case "T": DuePaidInfo = DuePaidInfoType.Info;
                    break;
                case "D": DuePaidInfo = DuePaidInfoType.Due;
                    break;
                case "P": DuePaidInfo = DuePaidInfoType.Paid;
                    break;
            }

            Text = Utilities.GetChildNodeText(node, "Text");

        }
    }
}
