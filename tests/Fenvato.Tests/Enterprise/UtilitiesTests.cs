/*
 * Checks two enterprise utilities. SchemaValidationService.ValidateXml returns quietly for XML
 * that matches a schema set and throws XmlSchemaValidationException otherwise.
 * EnumProductsHelper.GetProductEnum maps product names, including older aliases, to eProducts.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.Smartpoint.Enterprise.Utilities.Services;
using Xunit;

namespace Fenvato.Tests.Enterprise
{
    public class UtilitiesTests
    {
        [Fact]
        public void Xml_is_checked_against_the_schemas_and_a_warning_stops_it_too()
        {
            // A one-element schema for namespace urn:t: fare must carry a decimal amount
            // attribute, and elementFormDefault='qualified' puts the element itself in urn:t.
            var schemas = new XmlSchemaSet();
            schemas.Add("urn:t", XmlReader.Create(new StringReader(
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:t' elementFormDefault='qualified'>" +
                "<xs:element name='fare'><xs:complexType><xs:attribute name='amount' type='xs:decimal' use='required'/></xs:complexType></xs:element>" +
                "</xs:schema>")));

            SchemaValidationService.ValidateXml("<fare xmlns='urn:t' amount='12.50'/>", schemas);

            // 'twelve' is not an xs:decimal, so this failure is an error. An element in urn:other
            // has no schema in the set, which raises only a warning, yet the service still throws
            // and labels the message as a warning.
            var error = Assert.Throws<XmlSchemaValidationException>(() => SchemaValidationService.ValidateXml("<fare xmlns='urn:t' amount='twelve'/>", schemas));
            Assert.StartsWith("XML Validation Error", error.Message);
            var warning = Assert.Throws<XmlSchemaValidationException>(() => SchemaValidationService.ValidateXml("<fare xmlns='urn:other'/>", schemas));
            Assert.StartsWith("XML Validation Warning", warning.Message);
            // Empty input is expected to fail with the same exception type as a schema failure.
            Assert.Throws<XmlSchemaValidationException>(() => SchemaValidationService.ValidateXml(string.Empty, schemas));
        }

        [Fact]
        public void Product_names_take_their_older_aliases_and_refuse_unknown_ones()
        {
            Assert.Equal(eProducts.NonHostContentAir, EnumProductsHelper.GetProductEnum("LowCost"));
            Assert.Equal(eProducts.NonHostContentRail, EnumProductsHelper.GetProductEnum("nonhostrail"));
            Assert.Equal(eProducts.policy, EnumProductsHelper.GetProductEnum("policy"));
            // With its default second argument an unknown name throws. Passing false returns the
            // zero value of eProducts instead.
            Assert.Throws<Exception>(() => EnumProductsHelper.GetProductEnum("hotel"));
            Assert.Equal((eProducts)0, EnumProductsHelper.GetProductEnum("hotel", false));
        }
    }
}
