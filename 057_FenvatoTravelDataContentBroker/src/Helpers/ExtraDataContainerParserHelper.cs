/*
 * Reads optional child elements of a fare XML node (Markup, TokenAry, FareRemarkAry,
 * AltGenQuoteDetails and APISRequirements) into one ExtraDataContainer. Each private aggregator
 * checks that its element exists and has content before passing it to a parse extension. Otherwise
 * it returns null, an empty list or false. The internal entry point runs all five aggregators and
 * combines their results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Models;
using Markup = Fenvato.TravelData.ShoppingBroker.Models.Markup;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    internal static class ExtraDataContainerParserHelper
    {
        internal static ExtraDataContainer ExternalHelperAggregator(System.Xml.XmlNode input, List<Person> passengers, Airfare fare)
        {
            ExtraDataContainer returnValue = null;

            var markup = MarkupContentAggregator(input);
            var tokenAry = TokenAryAggregator(input);
            var fareRemarkAry = FareRemarkAryAggregator(input);
            // The passengers and the fare are used only by the alternative-quote parser. The other
            // aggregators look at the XML alone.
            var altGenQuoteDetails = AltGenQuoteDetailsAggregator(input, passengers, fare);
            var dateOfBirthMandatoryForAllPassengers = DateOfBirthMandatoryForAllPassengersAggregator(input);

            if (returnValue == null)
            {
                // The container is created only when at least one of the first four results is
                // non-null. The date-of-birth flag alone never causes it to be created.
                // FareRemarkAryAggregator starts from an empty list, so a container is built
                // unless ParseFareRemarkAry returns null.
                if (markup != null || tokenAry != null || fareRemarkAry != null || altGenQuoteDetails != null)
                {
                    returnValue = new ExtraDataContainer();
                    returnValue.Markup = markup;
                    returnValue.TokenAry = tokenAry;
                    returnValue.FareRemarkAry = fareRemarkAry;
                    returnValue.AltGenQuoteDetails = altGenQuoteDetails;
                    returnValue.DateOfBirthMandatoryForAllPassengers = dateOfBirthMandatoryForAllPassengers;
                    
                }
            }

            return returnValue;
        }

        private static Markup MarkupContentAggregator(System.Xml.XmlNode input)
        {
            Markup returnValue = null;

            XElement element = input.ConvertToXElement().Element("Markup");

            // A Markup element that carries an InfoMessage child is skipped and yields null.
            if (element != null && element.Element("InfoMessage") == null)
            {
                returnValue = element.ParseMarkup();
            }

            return returnValue;
        }

        private static TokenAry TokenAryAggregator(System.Xml.XmlNode input)
        {
            TokenAry returnValue = null;

            XElement element = input.ConvertToXElement().Element("TokenAry");

            // Descendants returns only elements, so a TokenAry holding just text counts as empty
            // and yields null.
            if (element != null && element.Descendants().Count() > 0)
            {
                returnValue = element.ParseTokenAry();
            }

            return returnValue;
        }

        private static List<FareRemark> FareRemarkAryAggregator(System.Xml.XmlNode input)
        {
            // This method starts from an empty list, unlike the others, so a missing FareRemarkAry
            // element still gives a non-null result.
            List<FareRemark> returnValue = new List<FareRemark>();

            XElement element = input.ConvertToXElement().Element("FareRemarkAry");

            if (element != null && element.Descendants().Count() > 0)
            {
                returnValue = element.ParseFareRemarkAry();
            }

            return returnValue;
        }

        private static List<Airfare> AltGenQuoteDetailsAggregator(System.Xml.XmlNode input, List<Person> passengers, Airfare fare)
        {
            List<Airfare> returnValue = null;

            // Unlike the other aggregators, this one queries the XmlNode directly with XPath. It
            // tests ChildNodes, which include text nodes, so a text-only element still reaches the
            // parser.
            System.Xml.XmlNode element = input.SelectSingleNode("AltGenQuoteDetails");

            if (element != null && element.ChildNodes.Count > 0)
            {
                returnValue = element.ParseAltGenQuoteDetailsContainer(passengers, fare);
            }

            return returnValue;
        }

        private static bool DateOfBirthMandatoryForAllPassengersAggregator(System.Xml.XmlNode input)
        {
            bool returnValue = false;

            var element = input.ConvertToXElement().Element("APISRequirements");

            // Without an APISRequirements element that has child elements, date of birth is
            // reported as not mandatory.
            if (element != null && element.Descendants().Count() > 0)
            {
                returnValue = element.ParseDateOfBirthMandatoryForAllPassengers();
            }

            return returnValue;
        }
    }
}
