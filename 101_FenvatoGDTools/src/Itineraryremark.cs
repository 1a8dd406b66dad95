/*
 * Models one itinerary remark of a PNR, built either from explicit values or from the child
 * elements of an XML node. The XML constructor treats a remark as associated when a segment number
 * is present, and it maps an indicator code to a remark type. Equals compares two remarks on
 * association, segment, type and text, and the remark number is checked only on request.
 * VerifyItemExists uses Equals to find the first matching remark in a PNR that is not excluded,
 * and it also builds a readable summary.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// This class holds information about an itinerary remark
    /// </summary>
    public class ItineraryRemark : PnrItem
    {
        #region Private Variables
        private bool isAssociated;
        private int associatedSegmentNumber;
        private int remarkNumber;
        private ItineraryRemarkType remarkType;
        private string remark; 
        #endregion

        /// <summary>
        /// Values are stored as given, and segNum is kept even when isAssoc is false; Equals
        /// compares AssociatedSegmentNumber whatever the association.
        /// </summary>
        public ItineraryRemark(ItineraryRemarkType rmkType, int rmkNum, string rmk, bool isAssoc, int segNum)
        {
            this.RemarkType = rmkType;
            this.RemarkNumber = rmkNum;
            this.Remark = rmk;
            this.IsAssociated = isAssoc;
            this.AssociatedSegmentNumber = segNum;
        }

        public ItineraryRemark(XmlNode remarkNode)
        {
            this.IsAssociated = false;
            // Empty SegNum text marks the remark as unassociated, and AssociatedSegmentNumber then
            // stays at its default of 0.
            string segmentNumber = Utilities.GetChildNodeText(remarkNode, "SegNum");
            if(segmentNumber != string.Empty)
            {
                this.IsAssociated = true;
                this.AssociatedSegmentNumber = Convert.ToInt32(segmentNumber);
            }
            // If the RmkNum text is not a valid integer, Convert.ToInt32 throws and construction
            // fails.
            this.RemarkNumber = Convert.ToInt32(Utilities.GetChildNodeText(remarkNode, "RmkNum"));
            string rmkType = Utilities.GetChildNodeText(remarkNode, "RelatesToInd");
            // An indicator that matches none of these cases leaves RemarkType at the enum's
            // default value.
            switch(rmkType)
            {
                case "":
                    this.RemarkType = ItineraryRemarkType.FreeText;;
                    break;

                case "CI":
                    this.RemarkType = ItineraryRemarkType.CheckIn;;
                    break;

                case "DT":
                    this.RemarkType = ItineraryRemarkType.DepartureTerminal;;
                    break;

                case "AT":
                    this.RemarkType = ItineraryRemarkType.ArrivalTerminal;;
                    break;
            }
            this.Remark = Utilities.GetChildNodeText(remarkNode, "Rmk");
        }

        #region Public Properties
        public bool IsAssociated
        {
            get { return this.isAssociated; }
            set { this.isAssociated = value; }
        }

        public int AssociatedSegmentNumber
        {
            get { return this.associatedSegmentNumber; }
            set { this.associatedSegmentNumber = value; }
        }

        public int RemarkNumber
        {
            get { return this.remarkNumber; }
            set { this.remarkNumber = value; }
        }

        public ItineraryRemarkType RemarkType
        {
            get { return this.remarkType; }
            set { this.remarkType = value; }
        }

        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The direct cast throws for a non-remark object, so the null check only handles a null
        /// argument.
        /// </summary>
        public bool Equals(object obj, bool compareItemNumber)
        {
            bool result = false;
            ItineraryRemark ffCard = (ItineraryRemark)obj;
            if (null != ffCard)
            {
                if (this.IsAssociated == ffCard.IsAssociated && this.AssociatedSegmentNumber == ffCard.AssociatedSegmentNumber && this.RemarkType == ffCard.RemarkType && Utilities.CompareStrings(this.Remark, ffCard.Remark, true, true, true)) // we should not care about case nor punctuation for lack of ambiguity
                {
                    // With compareItemNumber false, remarks 3 and 5 that have equal other fields
                    // count as a match.
                    if (!compareItemNumber || (compareItemNumber && this.RemarkNumber == ffCard.RemarkNumber))
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first remark that is not null, not in itemsToExclude and equal under Equals,
        /// or null if there is none; itemSummary is set either way.
        /// </summary>
        public override object VerifyItemExists(PNR pnr, bool compareItemNumber, List<object> itemsToExclude, out string itemSummary)
        {
            object result = null;

            foreach (ItineraryRemark remark in pnr.ItineraryRemarks)
            {
                if (remark != null && !itemsToExclude.Contains(remark) && remark.Equals(this, compareItemNumber))
                {
                    result = remark;
                    break;
                }
            }
            if (this.IsAssociated)
                itemSummary = "Associated Remark: ";
            else
                itemSummary = "Unassociated Remark: ";
            // For example, an associated remark "WINDOW SEAT" gives "Associated Remark: WINDOW
            // SEAT".
            itemSummary = itemSummary + this.Remark;
            return result;
        }
        #endregion
    }
}
