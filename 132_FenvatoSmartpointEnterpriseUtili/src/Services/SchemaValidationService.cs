using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Services
{
    /// <summary>
    /// Service to validate xml using a list of XSD files.
    /// </summary>
    public class SchemaValidationService
    {
        /// <summary> 
        /// Validates that the given string is a valid XML document
        /// conforming to the set of known schemas.
        /// </summary> 
        /// <param name="xmlToValidate">Xml to validate.</param>
        /// <param name="schemas">Schemas to use for validation.</param>
        public static void ValidateXml(string xmlToValidate, XmlSchemaSet schemas)
        {
            // Empty and null input are rejected here because XmlReader would otherwise fail with a
            // parse error instead of a validation error.
            if (string.IsNullOrEmpty(xmlToValidate))
            {
                throw new XmlSchemaValidationException("XML Validation " + XmlSeverityType.Error + ": XML is null or empty.");
            }

            using (StringReader stringReader = new StringReader(xmlToValidate))
            {
                var settings = new XmlReaderSettings
                {
                    IgnoreComments = true,
                    Schemas = schemas,
                    ValidationType = ValidationType.Schema
                };

                // Without this flag warnings, such as an element with no matching schema, are
                // never raised, so only errors would stop the load.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                // The handler throws on every event, so the first warning or error aborts the
                // load.
                settings.ValidationEventHandler += ValidationEventHandler;

                var reader = XmlReader.Create(stringReader, settings);

                XmlDocument document = new XmlDocument();
                // Loading the document drives the validating reader through the whole input. The
                // document itself is discarded.
                document.Load(reader);
            }
        }

        /// <summary>
        /// Adds an embedded resource with a schema file as a resource.
        /// </summary>
        /// <param name="resourceUri">Resource Uri.</param>
        /// <param name="targetNamespace">Target namespece for the embedded schema.</param>
        /// <param name="schemas">Schemas to use for validation.</param>
        public static void AddSchemaFromEmbeddedResource(string resourceUri, string targetNamespace, ref XmlSchemaSet schemas)
        {
            // GetCallingAssembly resolves the resource in the caller's assembly, not this one. A
            // resource name that is not found gives a null stream, and XmlReader.Create then
            // fails.
            using (var stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceUri))
            {
                using (XmlReader ncpdpSchemaReader = XmlReader.Create(stream))
                {
                    // The schema set is changed in place. The ref parameter also lets the caller
                    // pass its own variable.
                    schemas.Add(targetNamespace, ncpdpSchemaReader);
                }
            }
        }

        /// <summary>
        /// Handles Xml Validation events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Validation event arguments information.</param>
        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Warnings and errors are both turned into exceptions, and the severity is kept in the
            // message.
            throw new XmlSchemaValidationException("XML Validation " + e.Severity + ": " + e.Message);
        }
    }
}
