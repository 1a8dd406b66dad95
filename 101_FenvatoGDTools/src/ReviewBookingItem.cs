/*
 * Represents one review-booking entry of a PNR, read from an XML node with date, queue, PCC, time
 * and remark. Equals compares two entries, zero-padding PCC and matching remarks through
 * CompareStrings, and includes the item number only on request. VerifyItemExists uses Equals to
 * search a PNR's ReviewBookingItems for a match not already excluded and also returns a text
 * summary.
 */
namespace Fenvato.GDTools
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class ReviewBookingItem : PnrItem
    {
        #region Properties

        #region Properties

        public int ItemNumber { get; set; }

        #endregion

        #region Properties

        public DateTime Date { get; set; }

        #endregion

        #region Properties

        public int QueueNumber { get; set; }

        #endregion

        #region Properties

        public string QueueCategory { get; set; }

        #endregion

        #region Properties

        public string PCC { get; set; }

        #endregion

        #region Properties

        public string Time { get; set; }

        #endregion

        #region Properties

        public string Remark { get; set; }

        #endregion

        #endregion

        #region Methods

        public bool Equals(object obj, bool compareItemNumber)
        {
            bool itemsAreEqual = false;
            // The cast throws when obj is another type; a null obj gives null, and the result is
            // false.
            ReviewBookingItem otherReviewBookingItem = (ReviewBookingItem)obj;

            if (null != otherReviewBookingItem)
            {
                // PCC values are zero-padded to four characters before comparing, so "123" matches
                // "0123".
                if (this.Date.CompareTo(otherReviewBookingItem.Date) == 0 &&
                    this.QueueNumber == otherReviewBookingItem.QueueNumber &&
                    this.QueueCategory == otherReviewBookingItem.QueueCategory &&
                    this.PCC.PadLeft(4, '0') == otherReviewBookingItem.PCC.PadLeft(4, '0') &&
                    this.Time == otherReviewBookingItem.Time &&
                    Utilities.CompareStrings(this.Remark, otherReviewBookingItem.Remark, true, true, true))
                {
                    // ItemNumber counts only when compareItemNumber is true.
                    if (!compareItemNumber || (compareItemNumber && this.ItemNumber == otherReviewBookingItem.ItemNumber))
                        itemsAreEqual = true;
                }
            }

            return itemsAreEqual;
        }

        public override Object VerifyItemExists(PNR pnr, bool compareItemNumber, List<Object> itemsToExclude, out string itemSummary)
        {
            Object rbItemFound = null;

            // Keeps the first matching item not in itemsToExclude, or null if none matches.
            foreach (ReviewBookingItem rbItem in pnr.ReviewBookingItems)
            {
                if (rbItem != null && !itemsToExclude.Contains(rbItem) &&
                    rbItem.Equals(this, compareItemNumber))
                {
                    rbItemFound = rbItem;
                    break;
                }
            }

            // The summary is built even when nothing matches. For example, PCC "123", 5 March,
            // "0930", queue 12, category "C", remark "CHECK" gives "Review Booking: 123 05Mar 0930
            // Q12C CHECK" in an English culture.
            itemSummary = "Review Booking: " + PCC + " " + Date.ToString("ddMMM") + " " +
                Time + " Q" + QueueNumber + QueueCategory + " " + Remark;

            return rbItemFound;
        }
        #endregion

        #region Constructors

        public ReviewBookingItem()
            : base()
        {
            this.ItemNumber = 0;
            this.Date = DateTime.MinValue;
            this.QueueNumber = 0;
            this.QueueCategory = string.Empty;
            this.PCC = string.Empty;
            this.Time = string.Empty;
            this.Remark = string.Empty;
        }

        public ReviewBookingItem(XmlNode rbNode)
            : this()
        {
            // Convert.ToInt32 gives 0 for null text and throws on non-numeric text; QNum below is
            // read the same way.
            this.ItemNumber = Convert.ToInt32(Utilities.GetChildNodeText(rbNode, "ItemNum"));
            this.Date = Utilities.GetDateTime(Utilities.GetChildNodeText(rbNode, "Dt"), string.Empty);
            this.QueueNumber = Convert.ToInt32(Utilities.GetChildNodeText(rbNode, "QNum"));
            this.QueueCategory = Utilities.GetChildNodeText(rbNode, "QCat");
            this.PCC = Utilities.GetChildNodeText(rbNode, "PCC");
            // Left-padding turns "930" into "0930", so times from the node compare equal in Equals
            // regardless of a leading zero.
            this.Time = Utilities.GetChildNodeText(rbNode, "Tm").PadLeft(4, '0');
            this.Remark = Utilities.GetChildNodeText(rbNode, "Text").Trim();
        }

        #endregion
    }
}
