using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// Free-text message to a vendor read from a booking record; matching is by vendor code and
    /// message text, with the item number compared only on request.
    /// </summary>
    public class OSI : PnrItem
    {
        private int itemNumber;
        private string vendorCode = "";
        private string message = "";

        public OSI() { }
        public int ItemNumber
        {
            get { return itemNumber; }
            set { itemNumber = value; }
        }


        public OSI(XmlNode osiNode)
        {
            // Convert.ToInt32 returns 0 for a null string but throws on non-numeric text.
            ItemNumber = System.Convert.ToInt32(Utilities.GetChildNodeText(osiNode, "GFAXNum"));
            vendorCode = Utilities.GetChildNodeText(osiNode, "OSIV");
            message = Utilities.GetChildNodeText(osiNode, "OSIMsg");
        }

        public string VendorCode
        {
            get { return vendorCode; }
            set { vendorCode = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public bool Equals(object obj, bool compareItemNumber)
        {
            bool match = false;
            // A direct cast throws InvalidCastException for a non-OSI argument rather than
            // returning false; a null argument gives false.
            OSI objOSI = (OSI)obj;

            if (null != objOSI)
            {
                // Compare the vendor codes and message texts:
                if (VendorCode.CompareTo(objOSI.VendorCode) == 0 &&
                    Utilities.CompareStrings(Message, objOSI.Message, true, true, true))
                {

                    //both the same. Check particulars if requested:
                    if (compareItemNumber)
                    {
                        //comparison of item numbers requested. Check:
                        if (objOSI.ItemNumber == ItemNumber) match = true;
                    }
                    else match = true; //compareItemNumber not requested, and we know the rest of the object is a match. Positive match.
                }
            }

            return match;
        }

        /// <summary>
        /// Returns the first OSI in the record that equals this one and is not in itemsToExclude,
        /// or null; passing earlier matches in itemsToExclude lets duplicate messages each claim a
        /// distinct entry.
        /// </summary>
        public override object VerifyItemExists(PNR pnr, bool compareItemNumber, List<object> itemsToExclude, out string itemSummary)
        {
            OSI match = null;

            //OSI info and the message text need not be unique, they will certainly not be unique across a given vendor, for example. 
            //So must loop through the list of pnr's objects and compare with the Equals method instead
            //of using a .Find or .Contains.
            foreach (OSI osi in pnr.OSIs)
            {
                // Reference Contains on the exclusion list, so an equal but different instance is
                // not excluded.
                if (osi != null &&
                    !itemsToExclude.Contains(osi) &&
                    osi.Equals(this, compareItemNumber))
                {
                    match = osi;
                    break;
                }
            }

            // The summary is set whether or not a match was found, so callers can report either
            // outcome.
            itemSummary = "OSI: " + vendorCode + " " + this.Message;

            return match;
        }


    }
}
