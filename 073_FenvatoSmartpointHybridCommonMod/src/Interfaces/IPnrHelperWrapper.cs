/*
 * Declares access to the current Pnr: its record locator, booking file and contextual toolbar. It
 * also covers refreshing the viewer, resetting the last locator, checking for open tickets and
 * subscribing to booking-file-displayed events.
 */
using System;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IPnrHelperWrapper
    {
        ObservableCollection<SmartPnrContextualToolbarButton> GetCurrentPnrContextualToolbar();

        string GetCurrentRecordLocator();

        string RefreshPnrViewer();

        void SubscribeOnBookingFileDisplayed(Action<object, Fenvato.Smartpoint.Controls.Pnr.BookingFileDisplayedEventArgs> action);

        BookingFile GetCurrentBookingFile();

        void ResetLastPnrLocator();

        bool IsOpenTicketsAvailable();
    }
}
