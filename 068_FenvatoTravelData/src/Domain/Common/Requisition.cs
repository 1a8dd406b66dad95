/*
 * Holds a requisition's number, category and type. The setters are internal, and category and type
 * stay null until assigned within the assembly.
 */
using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    public class Requisition
    {
        #region public properties

        public string Number { get; internal set; }

        public RequisitionCategory? Category { get; internal set; }

        public RequisitionType? Type { get; internal set; }

        #endregion
    }
}
