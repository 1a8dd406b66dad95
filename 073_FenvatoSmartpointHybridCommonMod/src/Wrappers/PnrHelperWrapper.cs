/*
 * Wraps the shared PnrHelper instance to expose the current booking file, record locator and
 * contextual toolbar, to refresh the viewer and to report open tickets. RefreshPnrViewer uses the
 * refreshInProgress field as a guard, so a call made while a refresh is running does not start
 * another. IsOpenTicketsAvailable walks each passenger's ticket data, fetched through the current
 * terminal connection's factory.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    public class PnrHelperWrapper : IPnrHelperWrapper
    {
        /// <summary>
        /// Ticket type filter passed to GetValidTicketInfoMods for each passenger.
        /// </summary>
        private const string TicketTypes = "A";
        /// <summary>
        /// Coupon status is matched with a case-sensitive Equals, so only the exact value OPEN
        /// counts.
        /// </summary>
        private const string OpenTicketStatus = "OPEN";
        /// <summary>
        /// True only between the start of a refresh and its finally block; this guards against
        /// reentrant refresh calls.
        /// </summary>
        private bool refreshInProgress = false;
        public ObservableCollection<SmartPnrContextualToolbarButton> GetCurrentPnrContextualToolbar()
        {
            return PnrHelper.Instance.CurrentPnrViewerControl.PnrContextualToolbar;
        }

        /// <summary>
        /// Gets the current record locator from current pnr viewer control
        /// </summary>
        /// <returns>Record locator string</returns>
        public string GetCurrentRecordLocator()
        {
            var pnrWrapper = PnrHelper.Instance?.CurrentPnrViewerControl;
            return pnrWrapper?.BookingFile?.RecordLocator;
        }

        public string RefreshPnrViewer()
        {
            // The locator is read before refreshing, so both branches return the value as it was
            // when the call began.
            var recordLocator = PnrHelper.Instance.LastPnrRecordLocator;
            if (!refreshInProgress)
            {
                refreshInProgress = true;
                return InternalRefreshPnrViewer(recordLocator);
            }
            else
                return recordLocator;
        }


        private string InternalRefreshPnrViewer (string recordLocator)
        {
            try
            {
                PnrHelper.Instance.RefreshCurrentBookingFile();
                return recordLocator;
            }
            finally
            {
                // Reset in finally so that a throwing RefreshCurrentBookingFile does not block
                // every later refresh.
                refreshInProgress = false;
            }
        }


        public void SubscribeOnBookingFileDisplayed(Action<object, BookingFileDisplayedEventArgs> action)
        {
            // Each call adds a new handler, and nothing shown removes one, so subscribing the same
            // action twice makes it run twice per event.
            PnrHelper.Instance.OnBookingFileDisplayed += new EventHandler<BookingFileDisplayedEventArgs>((object sender, BookingFileDisplayedEventArgs arguments) =>
            {
                action(sender, arguments);
            });
        }

        public Fenvato.TravelData.BookingFile GetCurrentBookingFile()
        {
            return PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
        }

        /// <summary>
        /// Resets the pnr helper last pnr record locator
        /// </summary>
        public void ResetLastPnrLocator()
        {
            PnrHelper.Instance.LastPnrRecordLocator = string.Empty;
        }

        public string PnrViewerResponse()
        {
            return PnrHelper.Instance.CaptureFlowDocumentReader(UIHelper.Instance.CurrentSmartpointUserControl);
        }

        /// <summary>
        /// Checks whether open tickets are available or not
        /// </summary>
        /// <returns>Boolean value</returns>
        public bool IsOpenTicketsAvailable()
        {
            // Any missing link in this chain leaves the list null and the result false.
            var passengersList = PnrHelper.Instance?.CurrentPnrViewerControl?.BookingFile?.Passengers;
            var isOpenSegment = false;
            if (passengersList != null)
            {
                foreach (var pax in passengersList)
                {
                    // The cast throws if the connection's factory is not a ElsavanFactory; a null
                    // factory just skips the passenger.
                    var factory = (ElsavanFactory)UIHelper.Instance.CurrentTEControl?.Connection?.CommunicationFactory;
                    var ticketInfo = factory?.GetValidTicketInfoMods(pax, TicketTypes);

                    if (ticketInfo?.TicketData != null)
                    {
                        // The result becomes true if any ticket of any passenger has a segment
                        // with status OPEN. The OR keeps an earlier true, while the loop still
                        // visits every passenger.
                        isOpenSegment = isOpenSegment || ticketInfo.TicketData.Any(tktData => tktData?.TicketSegments != null && tktData.TicketSegments.Any(tktSegment => tktSegment != null && tktSegment.CouponStatus != null && tktSegment.CouponStatus.Equals(OpenTicketStatus)));
                    }
                }
            }

            return isOpenSegment;
        }
    }
}
