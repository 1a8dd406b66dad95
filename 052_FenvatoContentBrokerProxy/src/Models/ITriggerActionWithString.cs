/*
 * Extends the trigger action contract with a string value to set.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public interface ITriggerActionWithString : ITriggerAction
    {
        string Value { set; get; }
    }
}
