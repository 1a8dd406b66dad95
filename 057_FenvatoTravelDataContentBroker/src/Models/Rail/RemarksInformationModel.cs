/*
 * Gathers the data a rail booking's remarks need: booking ids, hold and payment data, fares,
 * journeys, passengers, tickets, fulfillment and ancillaries. It exposes derived read-only strings
 * built from them. Most derived getters guard against null lists or a null Fulfillment and fall
 * back to an empty string; FulfillmentCode and PaymentCode return null instead. Money values are
 * summed over the fare or ancillary lists and formatted with two decimals in the invariant
 * culture, so the separator is a period. Date and time text comes from the nullable LastHoldDate,
 * or from the current clock for CreationDate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class RemarksInformationModel
    {
        private List<TicketingModel> ticketing;

        private List<PassengerInformationModel> passengers;

        private string deliveryMethod;

        /// <summary>
        /// Only CancelRefundInfo and RemarkFreeFormatText get starting values. Every list property
        /// starts null, which is why the derived getters test for null.
        /// </summary>
        public RemarksInformationModel()
        {
            this.CancelRefundInfo = new CancelRefundResult();
            this.RemarkFreeFormatText = string.Empty;
        }

        public string Status { get; set; }
        public string CurrentAction { get; set; }
        public string Action { get; set; }

        public BookingId BookingId { get; set; }
        public string BookingFee { get; set; }
        public DateTime? LastHoldDate { get; set; }

        /// <summary>
        /// Uses the culture-invariant sortable "s" pattern with dashes turned into slashes, giving
        /// text shaped like yyyy/MM/ddTHH:mm:ss. No hold date gives an empty string.
        /// </summary>
        public string HoldLastHoldDate
        {
            get
            {
                if (!LastHoldDate.HasValue)
                {
                    return string.Empty;
                }

                return LastHoldDate.Value.ToString("s").Replace("-", "/");
            }
        }

        public string LastHoldTimeString
        {
            get
            {
                if (this.LastHoldDate == null)
                {
                    return string.Empty;
                }

                // This property takes its text from ToHHMMFormatString, while LastHoldDateString
                // takes its text from ToDDMMMFormatString.
                return this.LastHoldDate.Value.ToHHMMFormatString();
            }
        }

        /// <summary>
        /// FinalPaymentDate produces the same text from the same value.
        /// </summary>
        public string LastHoldDateString
        {
            get
            {
                if (this.LastHoldDate == null)
                {
                    return string.Empty;
                }

                return this.LastHoldDate.Value.ToDDMMMFormatString();
            }
        }

        /// <summary>
        /// The setter stores the list and then calls CalculateTicketNumbers. Changing items inside
        /// a list that is already assigned does not trigger that call.
        /// </summary>
        public List<TicketingModel> Ticketing
        {
            get
            {
                return this.ticketing;
            }
            set
            {
                this.ticketing = value;
                this.CalculateTicketNumbers();
            }
        }

        private void CalculateTicketNumbers()
        {
        }

        public List<PassengerInformationModel> Passengers
        {
            get
            {
                return this.passengers;
            }
            set
            {
                this.passengers = value;
            }
        }

        public List<RailFareModel> Fares { get; set; }

        public List<JourneyModel> Journeys { get; set; }

        public List<RailOfferModel> Offers { get; set; }

        public FulfillmentModel Fulfillment { get; set; }

        public CancelRefundResult CancelRefundInfo { get; set; }

        public string HoldCreationDate { get; set; }

        public string HoldFulfillmentType { get; set; }

        public string FulfillmentsAllowed { get; set; }

        public string HoldPaymentDescription { get; set; }

        public string HoldPaymentType { get; set; }

        public string Provider { get; set; }

        public double GrandTotal { get; set; }

        public string HoldLastDate { get; set; }

        public bool ExistRailRemarksError { get; set; }

        public string Vendor { get; set; }

        public string VendorDescription { get; set; }

        /// <summary>
        /// Reads only the first payment detail. A missing Fulfillment, a null or empty
        /// PaymentDetails list, or an empty code all give an empty string. PaymentTypeValue and
        /// PaymentTypeDescription apply the same checks to their own fields.
        /// </summary>
        public string PaymentType
        {
            get
            {
                if (this.Fulfillment == null || this.Fulfillment.PaymentDetails == null
                    || !this.Fulfillment.PaymentDetails.Any() || string.IsNullOrEmpty(this.Fulfillment.PaymentDetails.First().PaymentTypeCode))
                {
                    return string.Empty;
                }

                return this.Fulfillment.PaymentDetails.First().PaymentTypeCode;
            }
        }

        public string PaymentTypeValue
        {
            get
            {
                if (this.Fulfillment == null || this.Fulfillment.PaymentDetails == null
                    || !this.Fulfillment.PaymentDetails.Any() || string.IsNullOrEmpty(this.Fulfillment.PaymentDetails.First().PaymentTypeValue))
                {
                    return string.Empty;
                }

                return this.Fulfillment.PaymentDetails.First().PaymentTypeValue;
            }
        }

        public string PaymentTypeDescription
        {
            get
            {
                if (this.Fulfillment == null || this.Fulfillment.PaymentDetails == null
                    || !this.Fulfillment.PaymentDetails.Any() || string.IsNullOrEmpty(this.Fulfillment.PaymentDetails.First().PaymentTypeDescription))
                {
                    return string.Empty;
                }

                return this.Fulfillment.PaymentDetails.First().PaymentTypeDescription;
            }
        }

        public string SegmentNumbers { get; set; }

        public string PassengersRequiringSeats { get; set; }

        public string BookRequestAction { get; set; }

        public string FareBasis
        {
            get
            {
                // An empty (not null) Fares list gives an empty string here.
                if (this.Fares == null || this.Fares.FirstOrDefault() == null || this.Fares.FirstOrDefault().Reference == null)
                {
                    return string.Empty;
                }

                return this.Fares.FirstOrDefault().Reference;
            }
        }

        /// <summary>
        /// Turns dashes into spaces and keeps at most 35 characters; because the replacement keeps
        /// the length, the cut uses the original length. "Off-Peak-Return" becomes "Off Peak
        /// Return" (15 characters, not cut), and a 50-character description keeps its first 35.
        /// </summary>
        public string RateDescription
        {
            get
            {
                if (this.Fares != null && this.Fares.FirstOrDefault() != null && this.Fares.FirstOrDefault().Description != null && this.Fares.FirstOrDefault().Description != string.Empty)
                {
                    return this.Fares.FirstOrDefault().Description.Replace("-", " ").Substring(
                        0,
                        this.Fares.FirstOrDefault().Description.Length > 35 ? 35 : this.Fares.FirstOrDefault().Description.Length);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Taken from the first fare only; the currencies of later fares are not consulted. Gives
        /// an empty string when Fares is null or its first item is null.
        /// </summary>
        public string Currency
        {
            get
            {
                string currency = string.Empty;
                if (this.Fares != null && this.Fares.FirstOrDefault() != null)
                {
                    currency = this.Fares.FirstOrDefault().Price.Currency;
                }

                return currency;
            }
        }

        /// <summary>
        /// Sums Price.Amount over every fare. Fares of 12.5 and 7.25 give "19.75", and a null Fares
        /// list gives "0.00". FinalPaymentAmount computes the same value.
        /// </summary>
        public string SalesAmount
        {
            get
            {
                return (this.Fares != null ? Fares.Sum(x => x.Price.Amount) : 0).ToString("#0.00", CultureInfo.InvariantCulture);
            }
        }

        public string FinalPaymentAmount
        {
            get
            {
                return (this.Fares != null ? Fares.Sum(x => x.Price.Amount) : 0).ToString("#0.00", CultureInfo.InvariantCulture);
            }
        }

        public string DepositAmount
        {
            get
            {
                return string.Empty;
            }
        }

        public string DepositAmountDue
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives an empty string when LastHoldDate has no value; otherwise the same text as
        /// LastHoldDateString.
        /// </summary>
        public string FinalPaymentDate
        {
            get
            {
                if (this.LastHoldDate == null && !this.LastHoldDate.HasValue)
                {
                    return string.Empty;
                }

                return this.LastHoldDate.Value.ToDDMMMFormatString();
            }
        }

        /// <summary>
        /// Same check as FinalPaymentDate; otherwise the same text as LastHoldTimeString.
        /// </summary>
        public string FinalPaymentTime
        {
            get
            {
                if (this.LastHoldDate == null && !this.LastHoldDate.HasValue)
                {
                    return string.Empty;
                }

                return this.LastHoldDate.Value.ToHHMMFormatString();
            }
        }

        public string DeliveryMethod
        {
            get
            {
                return this.deliveryMethod;
            }
            set
            {
                this.deliveryMethod = value;
            }
        }

        /// <summary>
        /// Returns the first TicketAdvisory entry of the first ticket. No tickets, or a null
        /// advisory list, give an empty string; an empty advisory list gives null from
        /// FirstOrDefault.
        /// </summary>
        public string GetTicketLinkBySegment(string startingDate, string StartingTime, string ArrivalTime, string TrainNumber)
        {
            string urlReturned = string.Empty;
            TicketingModel ticketSelected = null;

            if (this.Ticketing != null && this.Ticketing.Any())
            {
                ticketSelected = this.Ticketing.FirstOrDefault();
            }

            if (ticketSelected != null)
            {
                if (ticketSelected.TicketAdvisory != null)
                {
                    urlReturned = ticketSelected.TicketAdvisory.FirstOrDefault();
                }
            }
            return urlReturned;
        }

        /// <summary>
        /// Read from the local clock on every access, so two reads can differ. Uses the same
        /// slash-separated sortable layout as HoldLastHoldDate.
        /// </summary>
        public string CreationDate
        {
            get
            {
                return DateTime.Now.ToString("s").Replace("-", "/");
            }
        }

        public string DifferentCCHolderName
        {
            get
            {
                return string.Empty;
            }
        }

        public string CorporateId
        {
            get
            {
                return string.Empty;
            }
        }

        public string RemarkFreeFormatText { get; set; }

        /// <summary>
        /// Returns null, not an empty string, when there is no fulfillment or its Type is empty or
        /// whitespace.
        /// </summary>
        public string FulfillmentCode
        {
            get
            {
                if (this.Fulfillment == null || string.IsNullOrWhiteSpace(this.Fulfillment.Type))
                {
                    return null;
                }

                return this.Fulfillment.Type;
            }
        }

        /// <summary>
        /// Prefers the first payment detail's code. When that code is missing or whitespace, it
        /// falls back to HoldPaymentType, and returns null if that is blank too. With an empty
        /// PaymentDetails list and HoldPaymentType "CC" the result is "CC". Unlike PaymentType, a
        /// whitespace-only code counts as missing here.
        /// </summary>
        public string PaymentCode
        {
            get
            {
                if (this.Fulfillment == null || this.Fulfillment.PaymentDetails == null
                    || !this.Fulfillment.PaymentDetails.Any() || string.IsNullOrWhiteSpace(this.Fulfillment.PaymentDetails.First().PaymentTypeCode))
                {
                    if (!string.IsNullOrWhiteSpace(this.HoldPaymentType))
                    {
                        return HoldPaymentType;
                    }
                    else
                    {
                        return null;
                    }
                }

                return this.Fulfillment.PaymentDetails.First().PaymentTypeCode;
            }
        }

        public string FreeText { get; set; }

        public string ModifiableRemarks { get; set; }

        public string VendorLocator { get; set; }

        public string ProviderLocator { get; set; }

        public string VendorRemarkKey { get; set; }

        /// <summary>
        /// Numbers journeys from 1: three journeys give "1-3", one gives "1", and a null or empty
        /// list gives an empty string. RangePassengerNumber applies the same rule to Passengers.
        /// </summary>
        public string RangeSegmentNumber
        {
            get
            {
                int countJourneys = 0;
                if (this.Journeys != null && this.Journeys.Any())
                {
                    countJourneys = Journeys.Count;

                    if (countJourneys > 1)
                    {
                        return string.Format("1-{0}", countJourneys);
                    }
                    else
                    {
                        return "1";
                    }
                }

                return string.Empty;
            }
        }

        public string RangePassengerNumber
        {
            get
            {
                int countPassenger = 0;
                if (this.Passengers != null && this.Passengers.Any())
                {
                    countPassenger = Passengers.Count;

                    if (countPassenger > 1)
                    {
                        return string.Format("1-{0}", countPassenger);
                    }
                    else
                    {
                        return "1";
                    }
                }

                return string.Empty;
            }
        }

        public string TotalPrice
        {
            get
            {
                return 0.00f.ToString("#0.00", CultureInfo.InvariantCulture);
            }
        }

        public string TotalPricePerPTC(string PTC)
        {
            return 0.ToString("#0.00", CultureInfo.InvariantCulture);
        }

        public List<Base.AncillaryDetails> Ancillaries { get; set; }

        /// <summary>
        /// Sums Amount over all ancillaries; amounts 3 and 4.5 give "7.50", and a null list gives
        /// "0.00".
        /// </summary>
        public string TotalAncillariesPrice
        {
            get
            {
                var totalAncillaries = Ancillaries != null ? Ancillaries.Sum(x => x.Amount) : 0;

                return totalAncillaries.ToString("#0.00", CultureInfo.InvariantCulture);
            }
        }
    }
}
