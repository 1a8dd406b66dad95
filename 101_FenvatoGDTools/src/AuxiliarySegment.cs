/*
 * Builds a non-air itinerary segment from an XML node, mapping its Type code to
 * AuxiliarySegmentType and copying status, vendor, counts, start and end points and add-on text
 * into fields. The two constructors read the same child elements, except that status and vendor
 * come from differently named elements. Start city and airport names are looked up through
 * DBAccess on first read and cached in fields. FocalpointSegmentText assembles a one-line segment
 * display from these fields and the base class's segment number and dates.
 */
namespace Fenvato.GDTools
{
    #region NameSpaces
    using System;
    using System.Xml;

    using Fenvato.LocalData;
    #endregion

    public class AuxiliarySegment : Segment
    {
        #region Properties

        #region Accessors
        public string Text
        {
            get { return this.text; }
        }
        #endregion
        public string EndPoint
        {
            get { return this.endPoint; }
        }
        #region Accessors
        public AuxiliarySegmentType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        #endregion
        #region Accessors
        public string Vendor
        {
            get { return this.vendor; }
        }
        #endregion
        #region Accessors
        public string StartPoint
        {
            get { return this.startPoint; }
        }
        #endregion
        #region Accessors
        public string StartCityName
        {
            get
            {
                // The lookup runs only while the cache is empty and a start point exists, so a
                // lookup that leaves the name empty is retried on the next read.
                if (this.startCityName == string.Empty && this.StartPoint != string.Empty)
                {
                    startCityName = DBAccess.DecodeAssociatedCity(this.StartPoint);
                    // Falls back to GetCityName when the associated-city decode yields an empty
                    // string or the literal "UNKNOWN"; whatever the fallback returns is cached as
                    // it is.
                    if (this.startCityName == string.Empty || this.startCityName == "UNKNOWN")
                        this.startCityName = DBAccess.GetCityName(this.StartPoint);
                }

                return this.startCityName;
            }
        }
        #endregion

        #region Accessors
        public string StartAirportName
        {
            get
            {
                // Cached the same way as StartCityName, but with no fallback lookup when the
                // decode comes back empty.
                if (this.startAirportName == string.Empty && this.StartPoint != string.Empty)
                {
                    startAirportName = DBAccess.DecodeAirport(this.StartPoint, false);
                }

                return this.startAirportName;
            }
        }
        #endregion

        #region Accessors
        public int NumberOfPersons
        {
            get { return this.numPersons; }
        }
        #endregion
        #region Accessors
        public int NumberOfNights
        {
            get { return this.numNights; }
        }
        #endregion
        #region Accessors
        public int NumberOfRooms
        {
            get { return this.numRooms; }
        }
        #endregion

        #region Accessors
        public string FocalpointSegmentText
        {
            get
            {
                // Example: segment 2, Hotel, vendor "XY", status "HK", 1 person, start point
                // "abc", dates 5 to 7 March in an English culture gives " 2. HTL XY HK1 ABC
                // 05MAR-07MAR" with Text appended directly. No space separates status from the
                // person count, or the end date from Text.
                string segmentText = " " + this.SegmentNumber.ToString();

                // A type with no case here adds no type token, so the same segment would read " 2
                // XY HK1 ...".
                switch (this.Type)
                {
                    case AuxiliarySegmentType.Hotel:
                        segmentText += ". HTL";
                        break;
                    case AuxiliarySegmentType.Car:
                        segmentText += ". CAR";
                        break;
                    case AuxiliarySegmentType.ATX:
                        segmentText += ". ATX";
                        break;
                    case AuxiliarySegmentType.SUR:
                        segmentText += ". SUR";
                        break;
                    case AuxiliarySegmentType.TUR:
                        segmentText += ". TUR";
                        break;
                    case AuxiliarySegmentType.SVC:
                        segmentText += ". SVC";
                        break;
                }

                segmentText = segmentText + " " + this.Vendor + " " + this.StatusCode +
                    this.NumberOfPersons.ToString() + " " + this.StartPoint.ToUpper() + " " +
                    this.GetStartDate().ToString("ddMMM").ToUpper() + "-" + this.GetEndDate().ToString("ddMMM").ToUpper() +
                    this.Text;

                return segmentText;
            }
        }
        #endregion

        #endregion

        #region Instance Variables
        /// <summary>
        /// Set from the Type child element. It stays at the enum's zero default when the code is
        /// not one of the six handled.
        /// </summary>
        private AuxiliarySegmentType type;
        private string vendor;
        private string startPoint;
        private string endPoint;
        private string sellType;
        #endregion

        #region Instance Variables
        private int numPersons = 0;
        private int numNights = 0;
        private int numRooms = 0;
        #endregion

        #region Instance Variables
        private string startCityName = string.Empty;
        private string startAirportName = string.Empty;
        private DateTime startDate = DateTime.MinValue;
        private DateTime endDate = DateTime.MinValue;

        /// <summary>
        /// Addon Text
        /// </summary>
        private string text = string.Empty;
        #endregion
      
        #region Constructor
        /// <summary>
        /// Reads the element-named XML form, taking status from Status and vendor from Vnd.
        /// </summary>
        public AuxiliarySegment(XmlNode auxNode)
            :
            base(SegmentType.Auxiliary, auxNode)
        {
            string auxType = Utilities.GetChildNodeText(auxNode, "Type");
            // A missing or unrecognised Type code matches no case and leaves type at its default.
            switch (auxType)
            {
                case "HTL":
                    this.type = AuxiliarySegmentType.Hotel;
                    break;
                case "CAR":
                    this.type = AuxiliarySegmentType.Car;
                    break;
                case "ATX":
                    this.type = AuxiliarySegmentType.ATX;
                    break;
                case "TUR":
                    this.type = AuxiliarySegmentType.TUR;
                    break;
                case "SUR":
                    this.type = AuxiliarySegmentType.SUR;
                    break;
                case "SVC":
                    this.type = AuxiliarySegmentType.SVC;
                    break;
            }

            this.StatusCode = Utilities.GetChildNodeText(auxNode, "Status");
            this.vendor = Utilities.GetChildNodeText(auxNode, "Vnd");
            // TryParse sets numPersons to 0 when NumPersons is missing or is not a whole number.
            int.TryParse(Utilities.GetChildNodeText(auxNode, "NumPersons"), out this.numPersons);
            // NumNights is parsed only when present and non-empty, so numNights otherwise stays 0.
            // Convert.ToInt32 throws on text that is not a whole number.
            if (Utilities.GetChildNodeText(auxNode, "NumNights") != null && Utilities.GetChildNodeText(auxNode, "NumNights") != string.Empty)
                this.numNights = Convert.ToInt32(Utilities.GetChildNodeText(auxNode, "NumNights"));
            this.startPoint = Utilities.GetChildNodeText(auxNode, "StartPt");
            this.endPoint = Utilities.GetChildNodeText(auxNode, "EndPt");
            this.sellType = Utilities.GetChildNodeText(auxNode, "SellType");
            this.text = Utilities.GetChildNodeText(auxNode, "Text");
        }

        /// <summary>
        /// Makes the same reads as the other constructor, except that status comes from SEG_STA and
        /// vendor from VEN_COD.
        /// </summary>
        public AuxiliarySegment(XmlNode auxNode, bool isWSNode)
            :
            base(SegmentType.Auxiliary, auxNode)
        {
            this.StatusCode = Utilities.GetChildNodeText(auxNode, "SEG_STA");
            this.vendor = Utilities.GetChildNodeText(auxNode, "VEN_COD");

            string auxType = Utilities.GetChildNodeText(auxNode, "Type");
            switch (auxType)
            {
                case "HTL":
                    this.type = AuxiliarySegmentType.Hotel;
                    break;
                case "CAR":
                    this.type = AuxiliarySegmentType.Car;
                    break;
                case "ATX":
                    this.type = AuxiliarySegmentType.ATX;
                    break;
                case "TUR":
                    this.type = AuxiliarySegmentType.TUR;
                    break;
                case "SUR":
                    this.type = AuxiliarySegmentType.SUR;
                    break;
                case "SVC":
                    this.type = AuxiliarySegmentType.SVC;
                    break;
            }

            // As above, a missing or non-numeric NumPersons leaves numPersons at 0.
            int.TryParse(Utilities.GetChildNodeText(auxNode, "NumPersons"), out this.numPersons);

            if (Utilities.GetChildNodeText(auxNode, "NumNights") != null && Utilities.GetChildNodeText(auxNode, "NumNights") != string.Empty)
                this.numNights = Convert.ToInt32(Utilities.GetChildNodeText(auxNode, "NumNights"));
            this.startPoint = Utilities.GetChildNodeText(auxNode, "StartPt");
            this.endPoint = Utilities.GetChildNodeText(auxNode, "EndPt");
            this.sellType = Utilities.GetChildNodeText(auxNode, "SellType");
            text = Utilities.GetChildNodeText(auxNode, "Text");
        }

        #endregion
    }
}
