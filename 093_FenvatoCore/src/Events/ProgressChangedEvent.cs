/*
 * Handler signature in sender and arguments form, carrying ProgressChangedArgs to subscribers.
 */
namespace Fenvato.Core.Events
{
    public delegate void ProgressChangedEvent(object sender, ProgressChangedArgs args);
}
