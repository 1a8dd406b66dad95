/*
 * Message bus listener with an Init call and a new-search notification.
 */
namespace Fenvato.Controls.Services.MessageExchange
{
    public interface IMessageBusListenerService
    {
        void Init();
        void NewSearchNotify();
    }
}
