/*
 * Represents one travel segment with its class codes, equipment, fulfilment options, services,
 * vendor messages, companies, flags and seat allocations. The constructor creates every collection
 * empty and leaves ReservationRequired, SeatAssignable and both companies null, so null there
 * means not given. GetCodeClass picks the class code for a fare. A lone code is returned as is.
 * With several codes, a private helper matches the fare by ticket type code, then by reference
 * against code, then by reference against description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    ///     Represent a journeyLeg, a requestedSegment or a in offer result segment
    /// </summary>
    public class Segment : TravelSegment, ISegment
    {
        #region constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="id"></param>
        public Segment(string id)
        {
            Id = id;
            ClassCodes = new List<ClassCode>();
            Equipment = new List<Equipment>();
            Fulfillments = new List<FulfillmentCode>();
            Services = new List<Service>();
            VendorMessages = new List<VendorMessage>();
            OperatingCompany = null;
            MarketingCompany = null;
            ReservationRequired = null;
            SeatAssignable = null;
            SmokingAllowed = false;
            PlaceAllocations = new List<PlaceAllocation>();
        }

        /// <summary>
        /// Chains with an empty Id, so the collections are still created.
        /// </summary>
        public Segment() : this(string.Empty)
        {
        }

        #endregion constructors

        #region ISegment Members

        public IEnumerable<ClassCode> ClassCodes
        {
            get;
            set;
        }

        public float? Co2Emissions
        {
            get;
            set;
        }

        public IEnumerable<Equipment> Equipment
        {
            get;
            set;
        }

        public IEnumerable<FulfillmentCode> Fulfillments
        {
            get;
            set;
        }

        public string Id
        {
            set;
            get;
        }

        public Supplier MarketingCompany
        {
            set;
            get;
        }

        public Company OperatingCompany
        {
            set;
            get;
        }

        /// <summary>
        /// Offer.MustUpdatePrice treats only an explicit true here as requiring a reservation; null
        /// counts as no.
        /// </summary>
        public bool? ReservationRequired
        {
            get;
            set;
        }

        public bool? SeatAssignable
        {
            get;
            set;
        }

        public IEnumerable<Service> Services
        {
            get;
            set;
        }

        public IEnumerable<VendorMessage> VendorMessages
        {
            get;
            set;
        }

        public bool SmokingAllowed
        {
            get;
            set;
        }

        public string TrainNumber
        {
            get;
            set;
        }

        public string TransportCode
        {
            get;
            set;
        }

        public TransportMode TransportMode
        {
            get;
            set;
        }

        public TrainServiceType TrainServiceType
        {
            get;
            set;
        }

        /// <summary>
        /// An IList, so allocations can be added in place to the empty list the constructor
        /// creates.
        /// </summary>
        public IList<PlaceAllocation> PlaceAllocations
        {
            get;
            set;
        }

        public bool? OpenSegment { get; set; }
        public int SegNumPNR { get; set; }

        public Status Status
        {
            get;
            set;
        }

        public string GetCodeClass(Fare fare)
        {
            string toReturn = string.Empty;
            // No codes, or a null collection, yield an empty string.
            if (ClassCodes != null && ClassCodes.Count() > 0)
            {
                if (ClassCodes.Count() == 1)
                {
                    // A single code is returned whatever the fare, so fare may be null in this
                    // case.
                    toReturn = ClassCodes.First().Code;
                }
                else
                {
                    // With several codes, fare must be non-null, and no match leaves the empty
                    // string.
                    IEnumerable<ClassCode> res = GetClassCodesForFare(fare);
                    if (res.Count() > 0)
                    {
                        toReturn = res.First().Code;
                    }
                }
            }
            return toReturn;
        }

        #endregion ISegment Members

        #region Methods

        private IEnumerable<ClassCode> GetClassCodesForFare(IFare fare)
        {
            if (ClassCodes != null && ClassCodes.Count() > 0)
            {
                if (ClassCodes.Count() == 1)
                {
                    return ClassCodes;
                }
                else
                {
                    // Tries three rules in order and keeps the first that matches anything:
                    // TicketTypeCode against Code, then Reference against Code, then Reference
                    // against Description. Example: codes {1, First} and {2, Second} with
                    // TicketTypeCode "X" and Reference "Second" fail the first two rules and give
                    // [2].
                    List<ClassCode> result = ClassCodes.Where(c => c.Code == fare.TicketTypeCode).ToList();
                    if (!result.Any())
                    {
                        result = ClassCodes.Where(c => c.Code == fare.Reference).ToList();
                    }
                    if (!result.Any())
                    {
                        result = ClassCodes.Where(c => c.Description == fare.Reference).ToList();
                    }
                    return result;
                }
            }
            else
            {
                return new List<ClassCode>();
            }
        }

        #endregion
    }
}
