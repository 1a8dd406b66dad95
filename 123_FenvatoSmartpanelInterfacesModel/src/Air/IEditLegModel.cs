/*
 * Wraps an AirSegment for editing. Carrier, flight number, route and segment number have only
 * getters. Inclusion, departure date, cabin code, status and the FieldsToUpdate list of
 * EditLegUpdateField values are settable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IEditLegModel
    {
        AirSegment Segment { get; set; }

        bool IsIncluded { get; set; }

        int SegmentNumber { get; }

        string Carrier { get; }

        string FlightNumber { get; }

        DateTime DepartureDateEdit { get; set; }

        string From { get; }

        string To { get; }

        /// <summary>
        /// Gets or sets the cabin code.
        /// </summary>
        string CabinCode { get; set; }

        string SelectedSegmentStatusValue { get; set; }

        Collection<SegmentStatus> SegmentStatusListEdit { get; }

        bool IsError { get; }

        List<EditLegUpdateField> FieldsToUpdate { get; set; }

        /// <summary>
        /// Overload beside object.Equals: it is chosen only when the argument's static type is
        /// IEditLegModel, not when code calls Equals(object).
        /// </summary>
        bool Equals(IEditLegModel otherLeg);
    }
}
