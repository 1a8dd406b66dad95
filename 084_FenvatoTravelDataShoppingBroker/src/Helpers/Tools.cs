/*
 * Round-trips objects through XML with XmlSerializer, locates the shopping broker configuration
 * file, and defines a set of info-message kinds.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Fenvato.TravelData.ShoppingBroker.Helpers
{
    internal static class Tools
    {
        public enum InfoMessageTypes
        {
            NoPlatingCarrierIncluded,
            NoPassengerTypeSectionFound,
            NoCabinClassFound,
            NoRulesFound,
            NoFareRangeAsssociated,
            NoSegmentsIncluded,
            NoOriginFound,
            NoDestinationFound,
            NoDepartureDateFound
        }
        /// <summary>
        /// Serialises into a string first and then reloads that text as an XElement, so the result
        /// is a standalone element. A null argument fails at GetType with a NullReferenceException,
        /// which is rethrown to the caller like every other exception.
        /// </summary>
        internal static XElement SerializeObject(object unserializedValue)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(unserializedValue.GetType());
                StringWriter textWriter = new StringWriter();
                xmlSerializer.Serialize(textWriter, unserializedValue);
                return XElement.Load(new StringReader(textWriter.ToString()));
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (NullReferenceException nex)
            {
                throw nex;
            }
            catch (Exception appEx)
            {
                throw appEx;
            }
        }

        /// <summary>
        /// The type must be usable by XmlSerializer and its root name must match the element.
        /// Otherwise Deserialize throws InvalidOperationException, which reaches the caller.
        /// </summary>
        internal static object DeserializeObject(XElement serializedValue, Type objectType)
        {
            try
            {
                XmlSerializer xmlSerial = new XmlSerializer(objectType);
                return xmlSerial.Deserialize(serializedValue.CreateReader());
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (NullReferenceException nex)
            {
                throw nex;
            }
            catch (Exception appEx)
            {
                throw appEx;
            }
        }

        /// <summary>
        /// Cached after the first call; the empty string means the path has not been computed yet.
        /// </summary>
        private static string configFilePath = string.Empty;
        /// <summary>
        /// Resolves the config file in the folder of the assembly running this code. An assembly
        /// loaded from folder X gives X combined with "Fenvato.TravelData.ShoppingBroker.config".
        /// </summary>
        internal static string GetConfigFilePath()
        {
            if (string.IsNullOrEmpty(configFilePath))
                configFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Fenvato.TravelData.ShoppingBroker.config");

            return configFilePath;
        }
    }
}
