/*
 * Extends the trigger action contract with a boolean value to set.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public interface ITriggerActionWithBoolean : ITriggerAction
    {
        bool Value { set; get; }
    }
}
