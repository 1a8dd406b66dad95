/*
 * A value and display text pair; Component.ItemAry holds a list of them.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ItemModel
    {
       public string Value { get; set; } 

       public string Display { get; set; }
    }
}
