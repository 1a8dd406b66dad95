/*
 * Settable control name, id and property name that an action targets.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public interface ITriggerAction
    {
        string ControlName { set; get; }
        int ControlId { set; get; }
        string PropertyName { set; get; }
    }
}
