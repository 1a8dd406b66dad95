/*
 * An origin and destination with their KeyAryKeyModel entries; Component.KeyAry holds one.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class KeyAryModel
    {
        public string Origin { get; set; }
        public string Destination { get; set; }
        public List<KeyAryKeyModel> Keys { get; set; }        
    }
}
