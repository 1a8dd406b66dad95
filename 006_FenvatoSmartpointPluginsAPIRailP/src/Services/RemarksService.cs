/*
 * Chooses which booking remarks the PNR notepad shows and renders them into a WPF Span. Rail
 * segments supply keys from their descriptions, and the remarks found by those keys count as
 * rail-specific. A remark is hidden only when its text matches one of those and starts with a
 * configured prefix. FRSTART/FREND pairs left with nothing between them are also dropped, and the
 * numbers of all remarks not shown are written as one summary line before the shown ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Services
{
    public class RemarksService : IRemarksService
    {
        /// <summary>
        /// Holds the trimmed entries of a comma-separated resource, read once in the constructor.
        /// An empty entry would match every text, since any string starts with an empty string.
        /// </summary>
        public List<string> mandatoryAndMirRemarksStarts { get; private set; }

        public RemarksService()
        {
            mandatoryAndMirRemarksStarts = NonLocalizableResources.MANDATORY_AND_MIR_REMARKS_STARTS.Split(',').Select(x => x.Trim()).ToList();
        }

        public void GetRemarks(Span sectionSpan, BookingFile bookingFile)
        {
            if(bookingFile != null)
            {
                var noteBookRemarks = bookingFile.Remarks.ToList();

                if (noteBookRemarks.Any())
                {
                    // We create a current screen just for creating the rest of the elements
                    var currentPnrViewModel = GetCurrentPnrScreenVM();

                    // Remarks are matched to this visible list by Number, so the summary below
                    // holds the number of every remark filtered out.
                    var itemsToRender = GetViewableNotepads(bookingFile, noteBookRemarks);

                    // Then write the number of hidden remarks
                    var hiddenRemarks = noteBookRemarks
                        .Where(x => itemsToRender.All(y => !(y.Number == x.Number)))
                        .Select(x => x.Number)
                        .ToList()
                        .GetElsavanFormatFromListOfNumbers();

                    if (!string.IsNullOrWhiteSpace(hiddenRemarks))
                    {
                        // The summary line appears only when at least one remark was hidden, and
                        // always before the shown remarks.
                        sectionSpan.Inlines.Add(string.Format(NonLocalizableResources.HIDDEN_REMARKS_TEXT, hiddenRemarks));
                        sectionSpan.Inlines.Add(new LineBreak());
                    }

                    // And then all the rest of the shown remarks
                    foreach (var item in itemsToRender)
                    {
                        // Each shown remark gets its own view followed by a line break, in the
                        // order of the booking's remark list.
                        var pnrNotepadLine = GetPnrNotepadLine(currentPnrViewModel, item);
                        sectionSpan.Inlines.Add(pnrNotepadLine);
                        sectionSpan.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        public List<BookingFileRemark> GetRailSpecificRemarks(BookingFile currentBookingFile)
        {
            var customEntriesByOtherService = new CustomEntriesHelper();
            var remarksList = new List<BookingFileRemark>();
            var allRailSegments = GetRailSegments(currentBookingFile);

            // Remarks are gathered per rail segment, so two segments with the same key add the
            // same remarks twice. A null booking yields an empty list because GetRailSegments
            // returns no segments.
            foreach (OtherSegment item in allRailSegments.OfType<OtherSegment>().Where(x => x.IsRailSegment()))
            {
                var key = GetRemarkKey(item);
                remarksList.AddRange(customEntriesByOtherService.GetRemarksWithStartAndEnding(
                    currentBookingFile, key, CustomEntriesHelper.RemarkType.ByKeyword).ToList());
            }

            return remarksList;
        }

        public List<BookingFileRemark> GetViewableNotepads(BookingFile bookingFile, List<BookingFileRemark> remarkstoPaint)
        {
            var existingRemarks = GetRailSpecificRemarks(bookingFile);
            var itemsToCreate = new List<BookingFileRemark>();

            // With a null booking or a null list, an empty list is returned.
            if(bookingFile != null && remarkstoPaint != null)
            {
                foreach (var notePadItem in remarkstoPaint)
                {
                    bool remarkAlreadyExists = existingRemarks.Any(x => x.Text.Equals(notePadItem.Text, StringComparison.InvariantCultureIgnoreCase));

                    // The condition reduces to this: keep the remark unless its text equals a
                    // rail-specific remark, ignoring case, and also starts with a mandatory or MIR
                    // prefix.
                    if (!remarkAlreadyExists || (remarkAlreadyExists && !RemarkNeedsToBeHidden(notePadItem.Text)))
                        itemsToCreate.Add(notePadItem);
                }

                //Remove any isolated "blocks"
                List<BookingFileRemark> excludeElements = GetEmptyRailRemarkBlocks(itemsToCreate).ToList();

                foreach (BookingFileRemark item in excludeElements)
                {
                    itemsToCreate.Remove(item);
                }
            }    

            return itemsToCreate;
        }

        /// <summary>
        /// Finds each "FRSTART-" remark whose matching "FREND" text comes directly after it, and
        /// returns both. For example, "FRSTART-X" at index 4 and "FREND-X" at index 5 are returned,
        /// but not if any remark lies between them.
        /// </summary>
        public List<BookingFileRemark> GetEmptyRailRemarkBlocks(List<BookingFileRemark> itemsToCreate)
        {
            List<BookingFileRemark> toReturn = new List<BookingFileRemark>();

            if (itemsToCreate != null && itemsToCreate.Any())
            {
                var startBlocks = itemsToCreate.Where(x => x.Text.StartsWith("FRSTART-"))
                    .ToList();

                foreach (var startBlock in startBlocks)
                {
                    // Replace swaps every "FRSTART" in the text, and only the first remark with
                    // exactly the resulting text is used.
                    var endBlock = itemsToCreate.FirstOrDefault(x => x.Text.Equals(startBlock.Text.Replace("FRSTART", "FREND")));

                    // With no matching end, endBlock is null and IndexOf gives -1, so the start
                    // index is compared with -2 and the pair is never added.
                    if (itemsToCreate.IndexOf(startBlock) == itemsToCreate.IndexOf(endBlock) - 1)
                    {
                        toReturn.Add(startBlock);
                        toReturn.Add(endBlock);
                    }
                }
            }

            return toReturn;
        }

        public List<Segment> GetRailSegments(BookingFile currentBookingFile)
        {
            List<Segment> toReturn = new List<Segment>();

            if(currentBookingFile != null)
            {
                // Keeps only OtherSegment instances of type Other that report themselves as rail
                // segments. A null booking gives an empty list.
                toReturn = currentBookingFile.Segments
                                  .OfType<OtherSegment>()
                                  .Where(x => x.SegmentType == SegmentType.Other && //it has to be an other service
                                        x.IsRailSegment()
                                  )
                                  .ToList<Segment>();
            }

            return toReturn;
        }

        //OTHER PRIVATE VALUES AND FUNCTIONS

        private CurrentPnrScreenVM GetCurrentPnrScreenVM()
        {
            // This view model is not attached to any window; it only serves as the parent of each
            // notepad line's view model.
            return new CurrentPnrScreenVM(showAll: true,
                                          stayView: true,
                                          lastAgentView: true,
                                          hideAll: false);
        }

        private PnrNotepadLine GetPnrNotepadLine(CurrentPnrScreenVM currentPnrViewModel, BookingFileRemark item)
        {
            var pnrNotepadLineVM = new PnrNotepadLineVM(currentPnrViewModel, item);
            // The line view renders through its DataContext, which wraps the remark together with
            // the screen view model.
            return new PnrNotepadLine() { DataContext = pnrNotepadLineVM };
        }  

        public string GetRemarkKey(OtherSegment segment)
        {
            string key = String.Empty;

            if(segment != null && segment.IsRailSegment())
            {
                // The key is the third '/'-separated field of the description; for example,
                // "A/B/C/D" gives "C". A description with fewer than two slashes throws. Null and
                // non-rail segments give an empty key.
                key = string.Format("{0}", segment.Description.Split('/')[2]);
            }

            return key;
        }

        public bool RemarkNeedsToBeHidden(string text)
        {
            // The comparison ignores case and stops at the first matching prefix. An empty prefix
            // list hides nothing.
            foreach (var item in mandatoryAndMirRemarksStarts)
            {
                if (text.StartsWith(item, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            return false;
        }
    }
}
