/*
 * Internal helpers that round-trip objects through XmlSerializer and XElement, list the kinds of
 * informational message, and locate a config file next to the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Fenvato.TravelData.ContentBroker.Helpers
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
        /// A null value throws NullReferenceException at GetType, and the catch blocks rethrow
        /// every exception, so the caller sees each failure.
        /// </summary>
        internal static XElement SerializeObject(object unserializedValue)
        {
            try
            {
                var formatter = new XmlSerializer(unserializedValue.GetType());
                using (var stream = new StringWriter())
                {
                    formatter.Serialize(stream, unserializedValue);
                    // The object is written to a string and parsed back, so the result holds only
                    // the root element and its content, not the XML declaration.
                    return XElement.Load(new StringReader(stream.ToString()));
                }
            }
            catch (InvalidOperationException operationException)
            {
                throw operationException;
            }
            catch (NullReferenceException referenceException)
            {
                throw referenceException;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal static object DeserializeObject(XElement serializedValue, Type objectType)
        {
            try
            {
                var formatter = new XmlSerializer(objectType);
                using (var stream = serializedValue.CreateReader())
                {
                    // The element's root name and namespace must match what XmlSerializer expects
                    // for objectType; otherwise Deserialize throws InvalidOperationException,
                    // which is rethrown.
                    return formatter.Deserialize(stream);
                }
            }
            catch (InvalidOperationException operationException)
            {
                throw operationException;
            }
            catch (NullReferenceException referenceException)
            {
                throw referenceException;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static string configFilePath = string.Empty;

        internal static string GetConfigFilePath()
        {
            // The empty string marks the path as not yet computed. Concurrent first calls compute
            // the same value, so the race only repeats work.
            if (string.IsNullOrEmpty(configFilePath))
            {
                configFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Fenvato.TravelData.ContentBroker.config");
            }

            return configFilePath;
        }
    }
}
