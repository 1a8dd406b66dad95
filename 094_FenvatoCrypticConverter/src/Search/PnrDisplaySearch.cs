/*
 * Holds settable criteria for displaying or listing PNRs: an action, identifying fields such as
 * name, record locator, branch, Pcc and host, queue options, passenger filters, a remarks
 * qualifier and a list number. There is no constructor, so strings start null, bools false, and
 * DepartureDate at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

using Fenvato.TravelData;

namespace Fenvato.CrypticConverter.Search
{
    public class PnrDisplaySearch
    {
        #region Public Properties

        public PnrDisplayAction Action { get; set; }

        #region General
        public string Name { get; set; }
        public string RecordLocator { get; set; }
        public string Branch { get; set; }
        public string Pcc { get; set; }
        public Gds Host { get; set; }
        #endregion General

        #region Queue Search
        public DateTime DepartureDate { get; set; }
        public bool AllBranches { get; set; }
        #endregion Queue Search

        #region Passenger Search
        public bool InfantsOnly { get; set; }
        public bool GroupsOnly { get; set; }
        #endregion Passenger Search

        #region Remark Search
        public string RemarksQualifier { get; set; }
        #endregion Remark Search

        public int PnrListNumber { get; set; }

        #endregion Public Properties
    }
}
