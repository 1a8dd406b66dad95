/*
 * Envelope that MessageBus serializes: the message object, plus the type full name used to choose
 * subscribers.
 */
using Newtonsoft.Json;

namespace Fenvato.MessageExchange
{
    public class MessageContainer
    {
        public string TypeName { get; set; }

        /// <summary>
        /// Since we don't know the type, we want JSON.NET to include the actual types in the serialized data
        /// </summary>
        [JsonProperty(TypeNameHandling = TypeNameHandling.All)]
        public object Message { get; set; }
    }
}
