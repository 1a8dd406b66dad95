using Newtonsoft.Json;

namespace Fenvato.Smartpoint.Helpers.Json
{
    /// <summary>
    /// Thin wrapper over Json.NET. A null or empty input, or a JSON null, gives a null result, and
    /// malformed JSON throws.
    /// </summary>
    public class JsonDataAccess<T> where T: class
    {
        /// <summary>
        /// constructor
        /// </summary>
        public JsonDataAccess()
        {
        }

        /// <summary>
        /// Deserialize json to object
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public T DeserializeObject(string json)
        {
            T result =JsonConvert.DeserializeObject<T>(json);
            return result;
        }       
    }
}
