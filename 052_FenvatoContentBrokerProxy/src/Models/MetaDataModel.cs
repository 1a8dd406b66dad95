/*
 * An internal class with no members; it carries no data.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    class MetaDataModel
    {
    }
}
