/*
 * Describes one ticket: its number, form and type, issue time and place, the journeys and
 * travelers it covers by reference number, status, advisories, traffic type and sales amount.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ITicketing
  {
    string TicketNumber { get; set; }
    string FormType { get; set; }
    DateTime? IssueDateTime { get; set; }
    string IssueLocation { get; set; }
    IList<string> JourneyRefNumber { get; set; }
    /// <summary>
    /// The coupon count is held as a string, not a number.
    /// </summary>
    string NumberOfCoupons { get; set; }
    bool? ReverseTktgSegmentsInd { get; set; }
    DateTime? TicketTimeLimit { get; set; }
    IList<string> TravelerRefNumber { get; set; }
    string TicketType { get; set; }
    TicketingStatus Status { get; set; }
    IList<FreeText> TicketAdvisory { get; set; }
    string TrafficType { get; set; }
    float SalesAmount { get; set; }
    /// <summary>
    /// Has no setter, unlike the other members, so IsExchanged cannot be assigned through this
    /// interface.
    /// </summary>
    bool IsExchanged { get; }
  }
}
