/*
 * Holds a private Id, set to empty by its private constructor.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class UniqueIdModel
    {
        string Id { get; set; }
        private UniqueIdModel()
        {
            Id = string.Empty;
        }
    }
}
