/*
 * An ID and value pair; TokenAry keeps a list of these in RCSResponse.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class ValueDescription
    {
        public ValueDescription()
        {
        }

        public ValueDescription(string id, string value)
        {
            this.ID = id;
            this.Value = value;
        }

        public string ID { get; set; }
        public string Value { get; set; }
    }
}
