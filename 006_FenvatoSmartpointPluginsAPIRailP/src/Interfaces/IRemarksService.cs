/*
 * Contract for rail remark work on a booking file. It covers writing remarks into a document Span
 * and selecting rail-specific, viewable notepad and empty-block remarks. It also lists rail
 * segments, builds a segment's remark key, and decides whether remark text is hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces
{
    public interface IRemarksService
    {
        List<string> mandatoryAndMirRemarksStarts { get; }
        void GetRemarks(Span sectionSpan, BookingFile bookingFile);

        List<BookingFileRemark> GetRailSpecificRemarks(BookingFile currentBookingFile);
        List<BookingFileRemark> GetViewableNotepads(BookingFile bookingFile, List<BookingFileRemark> remarkstoPaint);

        List<BookingFileRemark> GetEmptyRailRemarkBlocks(List<BookingFileRemark> itemsToCreate);

        List<Segment> GetRailSegments(BookingFile currentBookingFile);
        string GetRemarkKey(OtherSegment segment);

        bool RemarkNeedsToBeHidden(string text);
    }
}
