/*
 * A display name, a type string and a data string, all null until set.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class InformationModel
    {
        public string DisplayName { get; set; }
        public string Type { get; set; }
        public string Data { get; set; }
    }
}
