/*
 * Swaps the notepad-remarks button of the PNR viewer for one whose submit action renders remarks
 * through the remarks service. It does so only when the booking has rail-specific remarks. The
 * window overload digs the booking file and view model out of the terminal window's PNR viewer and
 * passes them to the booking-file overload, which performs the swap. Each swap removes the button
 * found by id and inserts a rebuilt copy at the same position, keeping its id, text and tooltip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Services
{
    public class ButtonRewriterService : IButtonRewriterService
    {
        private IRemarksService remarksService;

        /// <summary>
        /// The remarks service decides whether a booking has rail remarks, and it renders them when
        /// the new button runs.
        /// </summary>
        public ButtonRewriterService(IRemarksService remarksService)
        {
            this.remarksService = remarksService;
        }

        /// <summary>
        /// Returns without change when the viewer, its booking file or its document is missing,
        /// when the document's data context is not a CurrentPnrScreenVM, or when no rail-specific
        /// remark exists.
        /// </summary>
        public void RewriteNotepadRemarksButtonsInPnrViewer(ISmartTerminalWindow currentTerminalWindow)
        {
            if(currentTerminalWindow.SmartpointUserControl.PnrViewerControl != null)
            {
                var currentBookingFile = currentTerminalWindow.SmartpointUserControl.PnrViewerControl.BookingFile;

                if(currentBookingFile != null && AnyRailSpecificRemark(currentBookingFile))
                {
                    var currentConnection = currentTerminalWindow.SmartpointUserControl.Connection;

                    if (currentTerminalWindow.SmartpointUserControl.PnrViewerControl.PnrDocument != null)
                    {
                        var currentViewModel = GetCurrentPnrScreenVM(currentTerminalWindow);

                        if (currentViewModel != null)
                            RewriteNotepadRemarksButtonsInPnrViewer(currentBookingFile, currentViewModel, currentConnection);
                    }
                }
            }
        }

        public void RewriteNotepadRemarksButtonsInPnrViewer(BookingFile currentBookingFile, CurrentPnrScreenVM currentViewModel, Common.Connection currentConnection)
        {
            if (currentBookingFile != null && currentViewModel != null && AnyRailSpecificRemark(currentBookingFile))
            {
                // The button is replaced twice: first with a handler that does nothing, then with
                // the rendering handler. The second call finds the button inserted by the first,
                // since both keep the id "ShowNotepadRemarks".
                ReplacePNRButton(currentViewModel, "ShowNotepadRemarks", GetEmptyNotepadRemarks);

                var allRemarks = currentBookingFile.Remarks.ToList();

                ReplacePNRButton(currentViewModel, "ShowNotepadRemarks", GetNotepadRemarks);
            }
        }

        private bool AnyRailSpecificRemark(BookingFile currentBookingFile)
        {
            return remarksService.GetRailSpecificRemarks(currentBookingFile).Any();
        }

        /// <summary>
        /// Does nothing when no button has the given id. Only the first match is replaced, and
        /// inserting at the saved index keeps the order of the button list.
        /// </summary>
        private void ReplacePNRButton(CurrentPnrScreenVM currentViewModel, string buttonId, System.Action<BookingFile, Span> newButtonFunction)
        {
            var buttonToReplace = GetButtonToReplace(currentViewModel, buttonId);

            if (buttonToReplace != null)
            {
                var buttonIndex = currentViewModel.ListButtonsControls.IndexOf(buttonToReplace);
                var old_CommandButtonId = buttonToReplace.CommandButtonId;
                var old_CommandButtonTooltip = buttonToReplace.CommandButtonTooltip;
                var old_CommandButtonText = buttonToReplace.CommandButtonText;

                currentViewModel.ListButtonsControls.Remove(buttonToReplace);
                var buttonBase = CreatePNRButton(currentViewModel, old_CommandButtonId,
                    old_CommandButtonTooltip, old_CommandButtonText, newButtonFunction);
                currentViewModel.ListButtonsControls.Insert(buttonIndex, buttonBase);
            }
        }

        private PnrSectionModel GetButtonToReplace(CurrentPnrScreenVM currentViewModel, string buttonId)
        {
            return currentViewModel.ListButtonsControls.FirstOrDefault(pnrSection => pnrSection.CommandButtonId.Equals(buttonId));
        }

        private PnrSectionModel CreatePNRButton(CurrentPnrScreenVM currentViewModel, string buttonId, string buttonToolTip, string buttonText,
                    System.Action<BookingFile, Span> submitFunction)
        {
            // The rebuilt button starts not loaded and not visible, with a new empty Span, so
            // nothing rendered into the old button's Span carries over.
            return new PnrSectionModel()
            {
                CommandButtonId = buttonId,
                CommandButtonText = buttonText,
                CommandButtonTooltip = buttonToolTip,
                PnrControlLoaded = false,
                PnrControlVisible = false,
                CurrentPnrVM = currentViewModel,
                PnrSpanControl = new Span(),
                PnrButtonSubmit = submitFunction
            };
        }

        /// <summary>
        /// Matches the Action&lt;BookingFile, Span&gt; shape and leaves the span untouched.
        /// </summary>
        private void GetEmptyNotepadRemarks(BookingFile currentBookingFile, Span sectionSpan)
        {
        }

        private void GetNotepadRemarks(BookingFile currentBookingFile, Span sectionSpan)
        {
            // Appends the hidden-remarks summary and the visible remarks into the given span.
            remarksService.GetRemarks(sectionSpan, currentBookingFile);
        }

        private CurrentPnrScreenVM GetCurrentPnrScreenVM(ISmartTerminalWindow currentTerminalWindow)
        {
            // The 'as' cast yields null for any other data context type, which the caller checks
            // before using it.
            return currentTerminalWindow.SmartpointUserControl.PnrViewerControl.PnrDocument.DataContext as CurrentPnrScreenVM;
        }
    }
}
