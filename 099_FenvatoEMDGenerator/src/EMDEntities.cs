using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenvato.TravelData;

namespace Fenvato.EMDGenerator
{
    /// <summary>
    /// One row of the segment grids: an air segment to add an SVC to, or an SVC segment read from
    /// the booking to issue an EMD for.
    /// </summary>
    public class Gridbound
    {
        public string SegmentNumber { get; set; }
        public string EMDNumber { get; set; }
        public string Carrier { get; set; }
        public string PlatingCarrier { get; set; }
        public string Flight { get; set; }
        public string Date { get; set; }
        public string OriginalDate { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string Status { get; set; }
        public string RFICode { get; set; }
        public string RFISubCode { get; set; }
        public string RFISubCodeDescription { get; set; }
        public string Amount { get; set; }
    }

    /// <summary>A passenger of the booking with the check box it shows in the passenger list.</summary>
    public class SelectedPassenger : INotifyPropertyChanged
    {
        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("IsSelected"));
                    }
                }
            }
        }

        public string Name { get; set; }
        public Person AssociatedPerson { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>A ticket number of the booking with the name of the passenger it was issued to.</summary>
    public class TicketPassengerPair
    {
        public TicketPassengerPair(string name, string ticketNumber)
        {
            Name = name;
            TicketNumber = ticketNumber;
        }

        public string TicketNumber { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A carrier flown on a ticket (a coupon of its *TE display) with the ticket's plating carrier
    /// and the coupon's origin. Two associations with the same three values are the same one.
    /// </summary>
    public class PlatingCarrierCarrierAssociation
    {
        public string PlatingCarrier { get; set; }
        public string AssociatedCarrier { get; set; }
        public string Origin { get; set; }

        public override bool Equals(object obj)
        {
            PlatingCarrierCarrierAssociation other = obj as PlatingCarrierCarrierAssociation;
            return other != null && other.PlatingCarrier == PlatingCarrier && other.AssociatedCarrier == AssociatedCarrier && other.Origin == Origin;
        }

        public override int GetHashCode()
        {
            return (PlatingCarrier + "/" + AssociatedCarrier + "/" + Origin).GetHashCode();
        }
    }

    /// <summary>
    /// A remark line the user keeps in EMDConfiguration.xml: its entry prefix ("NP." or "DI.")
    /// and its text.
    /// </summary>
    public class RemarkEntry
    {
        public RemarkEntry(string name, string data)
        {
            Name = name;
            Data = data;
        }

        public string Name { get; set; }
        public string Data { get; set; }
    }

    /// <summary>A notepad remark of the booking.</summary>
    public class NotepadEntry : RemarkEntry
    {
        public NotepadEntry(string name, string data)
            : base(name, data)
        {
        }
    }

    /// <summary>
    /// A carrier of CarriersAndRFIInfo.xml with the EMD types it accepts; carriers sort by code.
    /// </summary>
    public class EMDCarrierData : IComparable<EMDCarrierData>
    {
        public EMDCarrierData()
        {
            EMDTypes = new List<EMDType>();
        }

        public string Code { get; set; }
        public string Name { get; set; }
        public List<EMDType> EMDTypes { get; set; }

        /// <summary>The carrier as the carrier list shows it, for example "AA - American".</summary>
        public string CodeAndName
        {
            get { return Code + " - " + Name; }
        }

        public int CompareTo(EMDCarrierData other)
        {
            return other == null ? 1 : string.CompareOrdinal(Code, other.Code);
        }
    }

    /// <summary>An EMD type of a carrier: reason for issuance code (RFIC), sub code (RFISC) and its name.</summary>
    public class EMDType
    {
        public string Code { get; set; }
        public string SubCode { get; set; }
        public string Name { get; set; }
    }
}
