/*
 * Data for splitting an LCC booking between passengers, and for the result of the split.
 * SplitRequest collects authorization tokens, a booking list and a passenger list, and turns them
 * into XML through GetTokenAry and ToXml. SplitBookingModel owns one SplitRequest and fills its
 * passenger list from TravelData persons with LoadPassengerList. ConfirmModelSplit holds the
 * outcome: status, error, the original locator and the new ones.
 */
namespace Fenvato.ContentBrokerProxy.Models.SplitBooking
{
    using Fenvato.ContentBrokerProxy.Models.VSD;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData;
    using System.Linq;

    public class Bookinglist
    {
        public Bookinglist()
        { }

        public Bookinglist(string vendorCode, string referenceNumber)
        {
            this.VendorCode = vendorCode;
            this.ReferenceNumber = referenceNumber;
        }

        public string VendorCode { get; set; }
        public string ReferenceNumber { get; set; }
    }

    public class PassengerList
    {
        public PassengerList()
        { }

        public PassengerList(int number, string name, bool split)
        {
            this.Number = number;
            this.Name = name;
            this.Split = split;
        }

        public int Number { get; set; }
        public string Name { get; set; }
        public bool Split { get; set; }
    }

    public class SplitRequest
    {
        /// <summary>
        /// Root element that ToXml fills and returns; it is created once with the object, not once
        /// per call.
        /// </summary>
        private XElement splitLcc = new XElement("SplitLCC");

        public SplitRequest()
        {
            AuthorizationInfo = new AuthorizationInfo();
            ContextSharingTokenInfo = new ContextSharingTokenInfo();
            Bookinglist = new List<Bookinglist>();
            PassengerList = new List<PassengerList>();
        }

        public AuthorizationInfo AuthorizationInfo { get; set; }
        public ContextSharingTokenInfo ContextSharingTokenInfo { get; set; }
        public List<Bookinglist> Bookinglist { get; set; }
        public List<PassengerList> PassengerList { get; set; }

        /// <summary>
        /// Reads AuthorizationInfo and ContextSharingTokenInfo, which the constructor creates; if
        /// either is replaced with null this throws. Null token values produce empty elements.
        /// </summary>
        public XElement GetTokenAry()
        {
            XElement tokenAry = new XElement("TokenAry");
            tokenAry.Add(new XElement("AuthorizationToken", this.AuthorizationInfo.AuthorizationToken));
            tokenAry.Add(new XElement("PCC", this.AuthorizationInfo.PCC));
            tokenAry.Add(new XElement("GDS", this.AuthorizationInfo.GDS));
            tokenAry.Add(new XElement("ContextSharingToken", this.ContextSharingTokenInfo.SecurityContextToken));
            tokenAry.Add(new XElement("ContextSharingSessionId", this.ContextSharingTokenInfo.SessionToken));
            return tokenAry;
        }

        public XElement ToXml(string provider)
        {
            // SetElementValue adds a Provider child or replaces its value; a null provider removes
            // that child.
            this.splitLcc.SetElementValue("Provider", provider);

            XElement bookingList = new XElement("BookingList");
            this.Bookinglist.ForEach(b => bookingList.Add(new XElement("Booking", new XElement("ReferenceNumber", b.ReferenceNumber), new XElement("VendorCode", b.VendorCode))));
            this.splitLcc.Add(bookingList);

            XElement passengerList = new XElement("PassengerList");
            // Split is written through XML conversion as "true" or "false"; an empty list still
            // yields an empty PassengerList element.
            this.PassengerList.ForEach(p => passengerList.Add(new XElement("Pax", new XElement("Number", p.Number), new XElement("Name", p.Name), new XElement("Split", p.Split))));
            this.splitLcc.Add(passengerList);
            return splitLcc;
        }
    }

    public class SplitBookingModel
    {
        public SplitBookingModel()
        {
            this.SplitRequest = new SplitRequest();
        }

        public string Provider { get; set; }
        public string Carrier { get; set; }
        public SplitRequest SplitRequest { get; set; }

        /// <summary>
        /// Appends to the existing list without clearing it. Only a list of exactly two people
        /// marks anyone as split, and then only passenger number 2. Example: with numbers 1 and 2
        /// the flags are false and true; with three passengers all are false. Each name is the
        /// person's ToString result, and the type is named in full because the imported VSD
        /// namespace has its own Person.
        /// </summary>
        public void LoadPassengerList(ReadOnlyCollection<Fenvato.TravelData.Person> personList)
        {
            bool isTwoPaxList = personList.Count == 2;
            personList.ToList().ForEach(p =>
            {
                bool isSplit = isTwoPaxList && p.PassengerNumber == 2;
                this.SplitRequest.PassengerList.Add(new PassengerList(p.PassengerNumber, p.ToString(), isSplit));
            });
        }

    }

    public class ConfirmModelSplit
    {
        public ConfirmModelSplit()
        {
            this.SplittedElsavanLocator = new List<string>();
        }
        public string Status { get; set; }
        public string Error { get; set; }
        public string OriginalElsavanLocator { get; set; }
        public List<string> SplittedElsavanLocator { get; set; }
    }

}
