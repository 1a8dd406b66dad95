/*
 * Holds the id and name of a control group, as referenced by Component.GroupControl.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class GroupControlModel
    {
        public string GroupControlId { get; set; }
        public string GroupControlName { get; set; }        
    }
}
