/*
 * Contract for rewriting the notepad-remark buttons in the PNR viewer. It works either from a
 * terminal window or from an explicit booking file, screen view model and connection.
 */
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Interfaces
{
    public interface IButtonRewriterService
    {
        void RewriteNotepadRemarksButtonsInPnrViewer(ISmartTerminalWindow currentTerminalWindow);
        void RewriteNotepadRemarksButtonsInPnrViewer(BookingFile currentBookingFile, CurrentPnrScreenVM currentViewModel, Connection currentConnection);
    }
}
