/*
 * Handler type of ISmartpointSdkService.TripQuoteChanged, passing TripQuoteChangedArgs together
 * with the sender.
 */
namespace Fenvato.Core.Events
{
    public delegate void TripQuoteChangedEvent(object sender, TripQuoteChangedArgs args);
}
