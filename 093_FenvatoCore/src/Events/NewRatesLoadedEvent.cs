/*
 * Handler signature in sender and arguments form, taking RatesReloadedArgs for a rates-loaded
 * notification.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Events
{
    public delegate void NewRatesLoadedEvent(object sender, RatesReloadedArgs args);
}
