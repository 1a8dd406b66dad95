/*
 * Reads one remark XML node into properties. It takes the values from the child elements RmkNum,
 * RmkType, vType, Vnd and Rmk, converts the number to an int, and replaces the one-letter type
 * codes with readable words.
 */
using System;
using System.Xml;

namespace Fenvato.GDTools
{
    public class VendorRemark
    {
        private int number;
        private string remarkType;
        private string type;
        private string vendor;
        private string remark;

        public int Number { get { return number; } set { number = value; } }
        public string RemarkType { get { return remarkType; } set { remarkType = value; } }
        public string VType { get { return type; } set { type = value; } }
        public string Vendor { get { return vendor; } set { vendor = value; } }
        public string Remark { get { return remark; } set { remark = value; } }

        public VendorRemark(XmlNode remarkNode)
        {
            string numVal = Utilities.GetChildNodeText(remarkNode, "RmkNum");

            // When RmkNum is empty, Number keeps its default of 0. Non-numeric text makes
            // Convert.ToInt32 throw a FormatException.
            if (numVal != string.Empty)
            {
                Number = Convert.ToInt32(numVal);
            }

            RemarkType = Utilities.GetChildNodeText(remarkNode, "RmkType");
            VType = Utilities.GetChildNodeText(remarkNode, "vType");
            Vendor = Utilities.GetChildNodeText(remarkNode, "Vnd");
            Remark = Utilities.GetChildNodeText(remarkNode, "Rmk");

            // Only "I" maps to "Incoming". Any other non-empty code, such as "O" or "Z", becomes
            // "Outgoing", and an empty code stays as read.
            if (!string.IsNullOrEmpty(RemarkType))
            {
                switch (RemarkType)
                {
                    case "I":
                        RemarkType = "Incoming";
                        break;
                    default:
                        RemarkType = "Outgoing";
                        break;
                }
            }

            // Codes A, H, C and L map to their names. Any other non-empty code, such as "X",
            // becomes "Other", and an empty code is left unchanged.
            if (!string.IsNullOrEmpty(VType))
            {
                switch (VType)
                {
                    case "A":
                        VType = "Air";
                        break;
                    case "H":
                        VType = "Hotel";
                        break;
                    case "C":
                        VType = "Car";
                        break;
                    case "L":
                        VType = "Leisure shopper";
                        break;
                    default:
                        VType = "Other";
                        break;
                }
            }
        }
    }
}
