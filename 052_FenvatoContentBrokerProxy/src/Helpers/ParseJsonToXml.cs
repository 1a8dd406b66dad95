/*
 * Turns a JSON booking request into a BookLCC XML element, and fills a separate token-array
 * element by reference along the way. ParseToXml deserializes the JSON into a BookRequestModel. It
 * then adds the selected family, the flattened segments and the passengers, followed by an
 * ExtraInformation block built from price differences, embedded XML strings and merged required
 * controls. ParseFamilies replaces the caller's token array with the family's parsed TokenAry, and
 * GetFulFillmentData reads a FulfillmentCode from that array, so the family must be parsed first.
 * Authorization and context-sharing values are appended to the token array last. Because that
 * array is the same instance placed inside the Family element, those values appear in the returned
 * tree too.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using Fenvato.ContentBrokerProxy.Models;
using Fenvato.ContentBrokerProxy.Properties;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    /// <summary>
    /// Keeps no fields, so calls do not affect each other; the only state passed between steps is
    /// the token-array element handed around by reference inside ParseToXml.
    /// </summary>
    public class ParseJsonToXml
    {
        public  ParseJsonToXml(){}
        /// <summary>
        /// Method that parse a JSON to Xml
        /// </summary>
        /// <param name="requestObject">Json</param>
        /// <param name="tokenAry">TokenAry</param>
        /// <returns>Xml Element</returns>
        public XElement ParseToXml(string requestObject, ref XElement tokenAry)
        {
            // Created before any check, so the method returns an element in every case that does
            // not throw.
            XElement mxRoot = new XElement("BookLCC");
            // TypeNameHandling.None makes Newtonsoft ignore any $type metadata in the JSON, so the
            // created object graph always follows BookRequestModel's declared types.
            BookRequestModel bookRequest = JsonConvert.DeserializeObject<BookRequestModel>(requestObject, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None });
            // When this check fails, only the bare BookLCC element is returned and tokenAry keeps
            // whatever the caller passed in.
            if (!string.IsNullOrEmpty(requestObject))
            {             
                // SetElementValue adds nothing for a null value, so any property left null in the
                // JSON produces no child element rather than an empty one.
                mxRoot.SetElementValue("Provider", bookRequest.Provider);
                mxRoot.SetElementValue("Carrier", bookRequest.Carrier);
                mxRoot.SetElementValue("BookOnHold", bookRequest.BookOnHold);
                mxRoot.SetElementValue("StoreFare", bookRequest.StoreFare);
                mxRoot.SetElementValue("ContentType", bookRequest.ContentType);
                mxRoot.SetElementValue("BookReqType", bookRequest.BookReqType);
                mxRoot.SetElementValue("FakeBooking", bookRequest.FakeBooking);
                // ParseFamilies reassigns tokenAry to the family's parsed TokenAry. This call must
                // stay ahead of GetFulFillmentData and the token additions below, because both
                // work on that new element.
                mxRoot.Add(ParseFamilies(bookRequest.FamilySelected, ref tokenAry));
                mxRoot.Add(ParseSegments(bookRequest.OriginDestinations));
                mxRoot.Add(ParsePassengers(bookRequest.Passengers));

                // Gathers the booking side data in a fixed child order: PriceDifferences, the
                // three embedded XML fragments, RequiredControls, LCCBookingRef and then, if
                // present, FileFinishingValues.
                var extraInformation = new XElement("ExtraInformation");
                extraInformation.Add(GetPriceDifferencesXml(bookRequest));
                // GetXElement returns null for a null or empty string, and XElement.Add ignores
                // null, so a missing fragment leaves no trace. A non-empty string must hold one
                // well-formed root element, or parsing throws.
                extraInformation.Add(GetXElement(bookRequest.MetadataPriceRequest));
                extraInformation.Add(GetXElement(bookRequest.BookTravellerAry));
                extraInformation.Add(ParseRequiredControl(bookRequest.Components));
                // Unlike SetElementValue, this constructor form always emits the element, leaving
                // it empty when LccBookingRef is null.
                extraInformation.Add(new XElement("LCCBookingRef", bookRequest.LccBookingRef));

                // Runs after the fragments above and before FileFinishingValues is written. It
                // creates FileFinishingValues when missing and fills the payment fields from the
                // components and the token array, so the check below sees a non-null object once
                // this returns.
                GetFulFillmentData(ref bookRequest, tokenAry);

                if (bookRequest.FileFinishingValues != null)
                {
                    // Only these seven fields are written. Card details that GetCreditCardData may
                    // have copied into FileFinishingValues do not enter the XML here.
                    XElement fileFinishingValues = new XElement("FileFinishingValues");

                    fileFinishingValues.Add(new XElement("SegmentNumbers", bookRequest.FileFinishingValues.SegmentNumbers));
                    fileFinishingValues.Add(new XElement("CarrierCode", bookRequest.FileFinishingValues.CarrierCode));
                    fileFinishingValues.Add(new XElement("Provider", bookRequest.FileFinishingValues.Provider));
                    fileFinishingValues.Add(new XElement("FulfillmentType", bookRequest.FileFinishingValues.FulfillmentType));
                    fileFinishingValues.Add(new XElement("PaymentTypeDescription", bookRequest.FileFinishingValues.PaymentTypeDescription));
                    fileFinishingValues.Add(new XElement("HoldFulfillmentTypes", bookRequest.FileFinishingValues.HoldFulfillmentTypes));
                    fileFinishingValues.Add(new XElement("PassengersRequiringSeats", bookRequest.FileFinishingValues.PassengersRequiringSeats));

                    extraInformation.Add(fileFinishingValues);
                }

                // Added last, so ExtraInformation follows FamilyAry, Segments and Passengers in
                // document order.
                mxRoot.Add(extraInformation);

                // ParseFamilies attached this parsed element to the Family element while it had no
                // parent, so XElement.Add used the instance itself rather than a copy. These
                // additions therefore show up inside the returned Family element as well as in the
                // caller's reference.
                tokenAry.Add(new XElement("AuthorizationToken", bookRequest.AuthorizationInfo.AuthorizationToken));
                tokenAry.Add(new XElement("PCC", bookRequest.AuthorizationInfo.PCC));
                tokenAry.Add(new XElement("GDS", bookRequest.AuthorizationInfo.GDS));
                tokenAry.Add(new XElement("ContextSharingToken", bookRequest.ContextSharingTokenInfo.SecurityContextToken));
                tokenAry.Add(new XElement("ContextSharingSessionId", bookRequest.ContextSharingTokenInfo.SessionToken));
                // ModifyMods is an optional XML string; when null or empty, nothing is appended.
                tokenAry.Add(GetXElement(bookRequest.ModifyMods));
            }
                        
            return mxRoot;
        }

        /// <summary>
        /// Builds PriceDifferences as one TotalDifference carrying amount, currency and refund flag
        /// as attributes, followed by FareDifferences with one Fare per FareModel.
        /// PriceDifferences, TotalDifferences and FareDifferences are all dereferenced directly, so
        /// the request has to include them.
        /// </summary>
        private XElement GetPriceDifferencesXml(BookRequestModel bookRequest)
        {
            var priceDifferencesElement = new XElement("PriceDifferences");
            var totalDifferenceElement = new XElement("TotalDifference");
            var fareDifferenceElement = new XElement("FareDifferences");

            totalDifferenceElement.SetAttributeValue("Amount", bookRequest.PriceDifferences.TotalDifferences.Amount);
            totalDifferenceElement.SetAttributeValue("CurrencyCode", bookRequest.PriceDifferences.TotalDifferences.CurrencyCode);
            // SetAttributeValue omits an attribute whose value is null, so a missing flag or
            // currency simply leaves that attribute out.
            totalDifferenceElement.SetAttributeValue("isRefund", bookRequest.PriceDifferences.TotalDifferences.isRefund);

            priceDifferencesElement.Add(totalDifferenceElement);

            foreach (FareModel fareDifference in bookRequest.PriceDifferences.FareDifferences)
            {
                var fareElement = new XElement("Fare");

                fareElement.SetAttributeValue("Ptc", fareDifference.Ptc);
                fareElement.SetAttributeValue("Quantity", fareDifference.Quantity);
                // Each Fare holds OriginalFare, NewFare and ChangeFee children in this order, all
                // with the same inner layout from GetFareXElement.
                fareElement.Add(GetFareXElement(fareDifference.OriginalFare, "OriginalFare"));
                fareElement.Add(GetFareXElement(fareDifference.NewFare, "NewFare"));
                fareElement.Add(GetFareXElement(fareDifference.ChangeFee, "ChangeFee"));
                fareDifferenceElement.Add(fareElement);
            }

            priceDifferencesElement.Add(fareDifferenceElement);

            return priceDifferencesElement;
        }

        /// <summary>
        /// Shared by all three fare kinds: elementName only picks the tag, while amount, currency
        /// and a Components list are written the same way for each.
        /// </summary>
        private XElement GetFareXElement(PriceDifferenceFareModel fare, string elementName)
        {
            var fareElement = new XElement(elementName);
            fareElement.SetAttributeValue("Amount", fare.Amount);
            fareElement.SetAttributeValue("CurrencyCode", fare.CurrencyCode);

            // Always emitted, so a fare with no components still carries an empty Components
            // element.
            var componentsElement = new XElement("Components");

            foreach (PriceDifferenceFareComponentModel component in fare.Components)
            {
                componentsElement.Add(GetComponentXElement(component));
            }

            fareElement.Add(componentsElement);

            return fareElement;
        }

        /// <summary>
        /// Writes every component value as an attribute on one Component element, with no child
        /// elements.
        /// </summary>
        private XElement GetComponentXElement(PriceDifferenceFareComponentModel component)
        {
            var componentElement = new XElement("Component");
            componentElement.SetAttributeValue("Amount", component.Amount);
            componentElement.SetAttributeValue("DecimalPlaces", component.DecimalPlaces);
            componentElement.SetAttributeValue("Currency", component.Currency);
            componentElement.SetAttributeValue("NegativeIndicator", component.NegativeIndicator);
            componentElement.SetAttributeValue("Quantity", component.Quantity);
            // Lists are flattened to one space-separated attribute, e.g. [1, 2] becomes "1 2" and
            // an empty list becomes an empty string.
            componentElement.SetAttributeValue("JourneyRefNumberRPHList", string.Join(" ", component.JourneyRefNumberRPHList));
            componentElement.SetAttributeValue("PassengerRPHList", string.Join(" ", component.PassengerRPHList));
            return componentElement;
        }

        /// <summary>
        /// Reads from the token array produced by ParseFamilies and from the request's components,
        /// writing results only into bookRequest.FileFinishingValues.
        /// </summary>
        private void GetFulFillmentData(ref BookRequestModel bookRequest, XElement tokenAry)
        {
            // Stays empty when the token array has no FulfillmentCode element, so
            // HoldFulfillmentTypes is then set to "".
            string fulfillmentCode = string.Empty;
            if (bookRequest.FileFinishingValues == null)
            {
                bookRequest.FileFinishingValues = new Models.VSD.FileFinishingValues();
            }
            // Descendants searches the whole subtree, and the first FulfillmentCode in document
            // order is used.
            if (tokenAry.Descendants("FulfillmentCode").Any())
            {
                fulfillmentCode = tokenAry.Descendants("FulfillmentCode").FirstOrDefault().Value;
            }
            // Everything below runs only when a component named PaymentType exists; otherwise the
            // only effect is the FileFinishingValues creation above.
            if (bookRequest.Components.Any(x=>x.Name.Equals("PaymentType"))) 
            {
                // With several PaymentType components, the first one in list order wins.
                string paymentTypeDescription = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("PaymentType")).Value;
                // The null-conditional yields null when no FulfillmentType component exists, so
                // FulfillmentType can be null while PaymentTypeDescription is set.
                string fulfillmentType = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("FulfillmentType"))?.Value;


                bookRequest.FileFinishingValues.FulfillmentType = fulfillmentType;
                bookRequest.FileFinishingValues.PaymentTypeDescription = paymentTypeDescription;
                bookRequest.FileFinishingValues.HoldFulfillmentTypes = fulfillmentCode;

                // Case-sensitive, culture-invariant match against the resource constant; any other
                // payment type leaves the card fields of FileFinishingValues untouched.
                if (!string.IsNullOrWhiteSpace(paymentTypeDescription)
                    && paymentTypeDescription.Equals(NonLocalizableResources.FORM_OF_PAYMENT_CREDIT_CARD_CODE, StringComparison.InvariantCulture))
                {
                    GetCreditCardData(bookRequest);
                }
            }
        }

        /// <summary>
        /// Copies each card field from the first component with that exact name, using "" for a
        /// missing one. For example, with no CCZip component, CCZip becomes "" rather than null.
        /// FileFinishingValues is non-null here because GetFulFillmentData created it first.
        /// </summary>
        private static void GetCreditCardData(BookRequestModel bookRequest)
        {
            string cCNumber = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCNumber"))?.Value ?? string.Empty;
            string cCName = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCName"))?.Value ?? string.Empty;
            string cCVerification = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCVerification"))?.Value ?? string.Empty;
            string cCExp = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCExp"))?.Value ?? string.Empty;
            string cCAddress = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCAddress"))?.Value ?? string.Empty;
            string cCZip = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCZip"))?.Value ?? string.Empty;
            string cCCity = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCCity"))?.Value ?? string.Empty;
            string cCCountry = bookRequest.Components.FirstOrDefault(x => x.Name.Equals("CCCountry"))?.Value ?? string.Empty;

            bookRequest.FileFinishingValues.CCNumber = cCNumber;
            bookRequest.FileFinishingValues.CCName = cCName;
            bookRequest.FileFinishingValues.CCVerification = cCVerification;
            bookRequest.FileFinishingValues.CCExp = cCExp;
            bookRequest.FileFinishingValues.CCAddress = cCAddress;
            bookRequest.FileFinishingValues.CCZip = cCZip;
            bookRequest.FileFinishingValues.CCCity = cCCity;
            bookRequest.FileFinishingValues.CCCountry = cCCountry;
        }

        /// <summary>
        /// Merges components into one RequiredControl per distinct Name plus AssocParam pair. For
        /// example, Seat/1 with Pax 1 and value "TRUE", followed by Seat/1 with Pax 2 and value
        /// "12A", gives one control whose ValueAry holds Pax id=1 value="true" and Pax id=2
        /// value="12A".
        /// </summary>
        public XElement ParseRequiredControl(List<Component> components)
        {
            var requiredControlsXml = new XElement("RequiredControls");
            try
            {
                // List order matters: the first component of each pair defines that control's
                // Data, charges and keys, while later components of the pair only add Pax entries.
                foreach (var component in components)
                {
                    // Searches only the controls built so far in this call. The string casts give
                    // null for a missing child, so a null Name or AssocParam (omitted by
                    // SetElementValue) matches another null.
                    var matchedRequiredControl = requiredControlsXml
                                                .Descendants("RequiredControl")
                                                .Select(r => new { r, data = r.Element("Data") })
                                                .Where(a => (string)a.data.Element("Name") == component.Name
                                                    && (string)a.data.Element("AssocParam") == component.AssocParam)
                                                .Select(a => a.r)
                                                .FirstOrDefault();

                    if (matchedRequiredControl == null)
                    {
                        // A component with an empty Value still creates the control here; it just
                        // starts with an empty ValueAry.
                        var requiredControlXml = AddRequiredControl(component);
                        requiredControlsXml.Add(requiredControlXml);
                    }
                    else// When we have the RequiredControl we could set the Pax value if it's not empty
                        if (!string.IsNullOrEmpty(component.Value))
                    {
                        // First() always finds a match because AddRequiredControl adds a ValueAry
                        // to every Data element, even an empty one.
                        var valueAryXml = matchedRequiredControl.Descendants("ValueAry").First();

                        var paxXml = new XElement("Pax");
                        paxXml.SetAttributeValue("id", component.Pax);

                        // Normalizes boolean text so "TRUE" or "False" becomes "true" or "false",
                        // keeping any other value verbatim. The assignment also changes the Value
                        // on the caller's component object.
                        if (component.Value.Equals("true", StringComparison.InvariantCultureIgnoreCase)
                            || component.Value.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                        {
                            component.Value = component.Value.ToLower();
                        }

                        paxXml.SetAttributeValue("value", component.Value);
                        valueAryXml.Add(paxXml);
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
            return requiredControlsXml;
        }

        /// <summary>
        /// Builds one RequiredControl: a Data element with the descriptors, an optional
        /// GroupControl and a ValueAry, then an optional ChargeAry, KeyAry and journey Key, in that
        /// order.
        /// </summary>
        private XElement AddRequiredControl(Component component)
        {
            var dataXml = new XElement("Data");
            var paxXml = new XElement("Pax");
            var requiredControllXml = new XElement("RequiredControl");
            var valueAryXml = new XElement("ValueAry");

            dataXml.SetElementValue("Name", component.Name);
            dataXml.SetElementValue("PerDir", component.PerDir);
            dataXml.SetElementValue("PerPax", component.PerPax);
            dataXml.SetElementValue("ControlGroupName", component.ControlGroupName);
            dataXml.SetElementValue("IsOpt", component.IsOpt);
            // The XML tag is Type, but its value comes from TypeDescription.
            dataXml.SetElementValue("Type", component.TypeDescription);
            dataXml.SetElementValue("ProviderDefinedType", component.ProviderDefinedType);
            dataXml.SetElementValue("TypeDisplay", component.TypeDisplay);
            dataXml.SetElementValue("AssocParam", component.AssocParam);

            // GroupControl is emitted only when set, with id and name as child elements rather
            // than attributes.
            if (component.GroupControl != null)
            {
                dataXml.Add(new XElement("GroupControl",
                                 new XElement("GroupControlId", component.GroupControl.GroupControlId),
                                 new XElement("GroupControlName", component.GroupControl.GroupControlName)));
            }

            // ValueAry is always attached below, but it receives a Pax only for a non-empty value;
            // later components of the same pair can still add to it.
            if (!string.IsNullOrEmpty(component.Value))
            {
                paxXml.SetAttributeValue("id", component.Pax);

                if (component.Value.Equals("true", StringComparison.InvariantCultureIgnoreCase)
                    || component.Value.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Same boolean normalization as in ParseRequiredControl, and it likewise
                    // overwrites the component's Value.
                    component.Value = component.Value.ToLower();
                }

                paxXml.SetAttributeValue("value", component.Value);
                valueAryXml.Add(paxXml);
            }

            dataXml.Add(valueAryXml);
            requiredControllXml.Add(dataXml);

            // ChargeAry appears only when at least one charge exists, so an empty list and a null
            // list give the same output.
            if (component.ChargesAry != null && component.ChargesAry.Count() > 0)
            {
                var chargeAryXml = new XElement("ChargeAry");

                foreach (ChargeModel charge in component.ChargesAry)
                {
                    var chargeXml = new XElement("Charge");
                    var amtAryXml = new XElement("AmtAry");
                    // The amount is the text of an Amt element nested in AmtAry, and the currency
                    // is a sibling Cur element; the other charge flags are attributes.
                    var amtXml = new XElement("Amt", charge.Amount);

                    chargeXml.SetAttributeValue("value", charge.Value);
                    chargeXml.SetAttributeValue("perpax", charge.PerPassenger);
                    chargeXml.SetAttributeValue("perdir", charge.PerDirection);
                    chargeXml.SetAttributeValue("perseg", charge.PerSegment);
                    var curXml = new XElement("Cur", charge.Currency);

                    amtAryXml.Add(amtXml);
                    chargeXml.Add(amtAryXml);
                    chargeXml.Add(curXml);
                    chargeAryXml.Add(chargeXml);
                }

                requiredControllXml.Add(chargeAryXml);
            }

            // KeyAry needs both its container and a non-empty Keys list; otherwise no KeyAry
            // element is written.
            if (component.KeyAry != null && component.KeyAry.Keys != null && component.KeyAry.Keys.Count() > 0)
            {
                var keyAryXml = new XElement("KeyAry");
                keyAryXml.SetAttributeValue("Origin", component.KeyAry.Origin);
                keyAryXml.SetAttributeValue("Destination", component.KeyAry.Destination);

                foreach (KeyAryKeyModel keyAryKey in component.KeyAry.Keys)
                {
                    var keyXml = new XElement("Key", keyAryKey.Value);
                    keyXml.SetAttributeValue("AirSegmentRef", keyAryKey.AirSegmentReference);
                    keyXml.SetAttributeValue("PaxRef", keyAryKey.PassengerReference);
                    keyXml.SetAttributeValue("Type", keyAryKey.PassengerType);
                    keyXml.SetAttributeValue("Id", keyAryKey.Id);
                    keyAryXml.Add(keyXml);
                }

                requiredControllXml.Add(keyAryXml);
            }

            // This journey Key is a direct child of RequiredControl, separate from the Key
            // elements inside KeyAry, and uses lowercase attribute names.
            if (component.JourneyGroup != null)
            {
                XElement keyElement = new XElement("Key");
                keyElement.SetAttributeValue("journeyId", component.JourneyGroup.JourneyId);
                keyElement.SetAttributeValue("segmentId", component.JourneyGroup.SegmentId);
                keyElement.SetAttributeValue("name", component.JourneyGroup.ControlName);

                requiredControllXml.Add(keyElement);
            }

            return requiredControllXml;
        }

        /// <summary>
        /// Wraps the one selected family in a FamilyAry. As a side effect, it replaces the caller's
        /// tokenAry with the family's parsed TokenAry, discarding what was passed in.
        /// </summary>
        public XElement ParseFamilies(FamilyModel familySelected, ref XElement tokenAry)
        {
            XElement familyAryXml = new XElement("FamilyAry");
            XElement familyXml = new XElement("Family");
            // Parsed before the try block, so TokenAry must be well-formed XML with a single root
            // or the method throws before building anything.
            tokenAry = XElement.Parse(familySelected.TokenAry);
            try
            {
                familyXml.SetAttributeValue("Selected", familySelected.IsSelected);
                familyXml.SetElementValue("FamilyId", familySelected.Id);
                familyXml.SetElementValue("CabinClass", familySelected.CabinClass);
                familyXml.SetElementValue("FamilyDescription", familySelected.Title);
                // Derived flag: true only when MixedFamily is non-null and has at least one entry.
                familyXml.SetElementValue("IsMixedFamily", familySelected.MixedFamily != null && familySelected.MixedFamily.Count > 0);
                familyXml.SetElementValue("TotalAmount", familySelected.TotalAmount);
                familyXml.SetElementValue("Currency", familySelected.Currency);
                familyXml.SetElementValue("IsEnabled", familySelected.IsEnabled);
                familyXml.SetElementValue("ImageUrl", familySelected.ImageUrl);
                // The freshly parsed element has no parent, so it is attached itself rather than
                // as a copy. This is what lets ParseToXml append to tokenAry later and have the
                // values appear here.
                familyXml.Add(tokenAry);

                // Each PtcPricingModel gets its own new PriceBreakDown element, added to the
                // Family after the token array.
                if (familySelected.PriceAry != null && familySelected.PriceAry.Count > 0)
                {
                    foreach (PtcPricingModel ptcPricing in familySelected.PriceAry)
                    {
                        XElement priceBreakDownXml = new XElement("PriceBreakDown");
                        priceBreakDownXml.SetElementValue("PaxType", ptcPricing.PaxType);
                        priceBreakDownXml.SetElementValue("PaxQuantity", ptcPricing.PaxQuantity);
                        priceBreakDownXml.SetElementValue("BasePerPax", ptcPricing.BasePerPax);
                        priceBreakDownXml.SetElementValue("TaxesPerPax", ptcPricing.TaxesPerPax);
                        priceBreakDownXml.SetElementValue("FareMarkupPerPax", ptcPricing.FareMarkupPerPax);
                        priceBreakDownXml.SetElementValue("TaxMarkupPerPax", ptcPricing.TaxMarkupPerPax);
                        priceBreakDownXml.SetElementValue("MarkupPerPax", ptcPricing.MarkupPerPax);
                        priceBreakDownXml.SetElementValue("TotalBase", ptcPricing.TotalBase);
                        priceBreakDownXml.SetElementValue("TotalTaxes", ptcPricing.TotalTaxes);
                        priceBreakDownXml.SetElementValue("TotalMarkup", ptcPricing.TotalMarkup);
                        priceBreakDownXml.SetElementValue("Total", ptcPricing.Total);
                        priceBreakDownXml.SetElementValue("TotalMarkupExcluded", ptcPricing.TotalMarkupExcluded);
                        priceBreakDownXml.SetElementValue("Currency", ptcPricing.Currency);
                        priceBreakDownXml.SetElementValue("SmartFee", ptcPricing.SmartFee);
                        priceBreakDownXml.SetElementValue("FlightPass", ptcPricing.FlightPass);
                        priceBreakDownXml.SetElementValue("FlightPass", ptcPricing.FlightPass);
                        priceBreakDownXml.SetElementValue("TotalPerPax", ptcPricing.TotalPerPax);

                        // TaxesBreakDown is only checked for a count, so it must be non-null; a
                        // TaxesBreakDown element is written only when it has entries.
                        if (ptcPricing.TaxesBreakDown.Count > 0)
                        {
                            XElement taxesBreakdown = new XElement("TaxesBreakDown");
                            foreach (var taxBreakDownPerPax in ptcPricing.TaxesBreakDown)
                            {
                                XElement taxBreakdown = new XElement("Tax");
                                taxBreakdown.SetElementValue("DisplayText", taxBreakDownPerPax.DisplayText);
                                taxBreakdown.SetElementValue("TotalAmount", taxBreakDownPerPax.TotalAmount);
                                taxBreakdown.SetElementValue("Currency", taxBreakDownPerPax.Currency);
                                taxBreakdown.SetElementValue("PerPaxAmount", taxBreakDownPerPax.PerPaxAmount);
                                taxBreakdown.SetElementValue("Type", taxBreakDownPerPax.Type);
                                taxBreakdown.SetElementValue("Code", taxBreakDownPerPax.Code);
                                taxBreakdown.SetElementValue("PTCCodeDisplay", taxBreakDownPerPax.PTCCodeDisplay);
                                taxesBreakdown.Add(taxBreakdown);
                            }
                            priceBreakDownXml.Add(taxesBreakdown);
                        }
                        familyXml.Add(priceBreakDownXml);
                    }
                }
            }
            catch
            {
                throw;
            }
            familyAryXml.Add(familyXml);
            return familyAryXml;
        }

        /// <summary>
        /// Flattens all origin-destinations into one Segments list in input order; the grouping
        /// into origin-destinations is not kept in the XML.
        /// </summary>
        public XElement ParseSegments(List<OriginDestinationModel> originDestinationList)
        {
            XElement segmentsXml = new XElement("Segments");
            try
            {
                foreach (OriginDestinationModel originDestination in originDestinationList)
                {
                    foreach (SegmentModel segment in originDestination.Segments)
                    {
                        XElement segmentXml = new XElement("Segment");
                        XElement additionalInformationXml = new XElement("AdditionalInformation");
                        segmentXml.SetElementValue("SegmentId", segment.Id);
                        segmentXml.SetElementValue("IsSelected", segment.IsSelected);
                        segmentXml.SetElementValue("Carrier", segment.Carrier);
                        segmentXml.SetElementValue("FlightNumber", segment.FlightNumber);
                        segmentXml.SetElementValue("StartDate", segment.StartDate);
                        // Several XML names differ from the model: OriginCityCode becomes
                        // OriginCode, DestinationAirport becomes AirportDestinationDescription,
                        // and Icon becomes IconUrl.
                        segmentXml.SetElementValue("OriginCode", segment.OriginCityCode);
                        segmentXml.SetElementValue("DestinationCode", segment.DestinationCityCode);
                        segmentXml.SetElementValue("Status", segment.Status);
                        segmentXml.SetElementValue("StartTime", segment.StartTime);
                        segmentXml.SetElementValue("EndTime", segment.EndTime);
                        segmentXml.SetElementValue("OriginCityName", segment.OriginCityName);
                        segmentXml.SetElementValue("DestinationCityName", segment.DestinationCityName);
                        segmentXml.SetElementValue("ConnectingFromSegment", segment.ConnectingFromSegment);
                        segmentXml.SetElementValue("ConnectingToSegment", segment.ConnectingToSegment);
                        segmentXml.SetElementValue("AvailDispType", segment.AvailDispType);
                        segmentXml.SetElementValue("AvailavilityType", segment.AvailavilityType);
                        segmentXml.SetElementValue("AirportDestinationDescription", segment.DestinationAirport);
                        segmentXml.SetElementValue("AirportOriginDescription", segment.OriginAirport);
                        segmentXml.SetElementValue("CabinClass", segment.CabinClass);
                        segmentXml.SetElementValue("Duration", segment.Duration);
                        segmentXml.SetElementValue("IconUrl", segment.Icon);
                        segmentXml.SetElementValue("IconUrl", segment.Icon);

                        // Operator is written as OperatedBy. The AdditionalInformation element is
                        // always added, even when all four values are null and it stays empty.
                        additionalInformationXml.SetElementValue("Aircraft", segment.Aircraft);
                        additionalInformationXml.SetElementValue("OperatedBy", segment.Operator);
                        additionalInformationXml.SetElementValue("BaggeAllowance", segment.BaggeAllowance);
                        additionalInformationXml.SetElementValue("Stepovers", segment.Stepovers);

                        segmentXml.Add(additionalInformationXml);
                        segmentsXml.Add(segmentXml);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return segmentsXml;
        }

        /// <summary>
        /// Emits one Person per passenger in list order, each with four child values; any null
        /// value is left out.
        /// </summary>
        public XElement ParsePassengers(List<PersonModel> passengersList)
        {
            XElement passengersXml = new XElement("Passengers");
            try
            {
                foreach (PersonModel passenger in passengersList)
                {
                    XElement personXml = new XElement("Person");
                    personXml.SetElementValue("PassengerNumber", passenger.PassengerNumber);
                    personXml.SetElementValue("PassengerTypeCode", passenger.PassengerTypeCode);
                    personXml.SetElementValue("Age", passenger.Age);
                    personXml.SetElementValue("DateOfBirth", passenger.DateOfBirth);
                    passengersXml.Add(personXml);
                }
            }
            catch (Exception)
            {

                throw;
            }
            return passengersXml;
        }

        /// <summary>
        /// Builds a single Family element in the same field layout as ParseFamilies, but returns it
        /// without a FamilyAry wrapper and hands no token array back to the caller.
        /// </summary>
        private XElement getFamily(FamilyModel element)
        {
            XElement priceBreakDownXml = new XElement("PriceBreakDown");
            XElement familyXml = new XElement("Family");

            try
            {
                familyXml.SetAttributeValue("Selected", element.IsSelected);
                familyXml.SetElementValue("FamilyId", element.Id);
                familyXml.SetElementValue("CabinClass", element.CabinClass);
                familyXml.SetElementValue("FamilyDescription", element.Title);
                familyXml.SetElementValue("IsMixedFamily", element.MixedFamily != null && element.MixedFamily.Count > 0);
                familyXml.SetElementValue("TotalAmount", element.TotalAmount);
                familyXml.SetElementValue("Currency", element.Currency);
                familyXml.SetElementValue("IsEnabled", element.IsEnabled);
                familyXml.SetElementValue("ImageUrl", element.ImageUrl);
                // TokenAry is parsed into a new element each call and attached to this Family
                // only.
                familyXml.Add(XElement.Parse(element.TokenAry));

                if (element.PriceAry.Count > 0)
                {
                    foreach (PtcPricingModel ptcPricing in element.PriceAry)
                    {
                        priceBreakDownXml.SetElementValue("PaxType", ptcPricing.PaxType);
                        priceBreakDownXml.SetElementValue("PaxQuantity", ptcPricing.PaxQuantity);
                        priceBreakDownXml.SetElementValue("BasePerPax", ptcPricing.BasePerPax);
                        priceBreakDownXml.SetElementValue("TaxesPerPax", ptcPricing.TaxesPerPax);
                        priceBreakDownXml.SetElementValue("FareMarkupPerPax", ptcPricing.FareMarkupPerPax);
                        priceBreakDownXml.SetElementValue("TaxMarkupPerPax", ptcPricing.TaxMarkupPerPax);
                        priceBreakDownXml.SetElementValue("MarkupPerPax", ptcPricing.MarkupPerPax);
                        priceBreakDownXml.SetElementValue("TotalBase", ptcPricing.TotalBase);
                        priceBreakDownXml.SetElementValue("TotalTaxes", ptcPricing.TotalTaxes);
                        priceBreakDownXml.SetElementValue("TotalMarkup", ptcPricing.TotalMarkup);
                        priceBreakDownXml.SetElementValue("Total", ptcPricing.Total);
                        priceBreakDownXml.SetElementValue("TotalMarkupExcluded", ptcPricing.TotalMarkupExcluded);
                        priceBreakDownXml.SetElementValue("Currency", ptcPricing.Currency);
                        priceBreakDownXml.SetElementValue("SmartFee", ptcPricing.SmartFee);
                        priceBreakDownXml.SetElementValue("FlightPass", ptcPricing.FlightPass);
                        priceBreakDownXml.SetElementValue("FlightPass", ptcPricing.FlightPass);
                        priceBreakDownXml.SetElementValue("TotalPerPax", ptcPricing.TotalPerPax);

                        if (ptcPricing.TaxesBreakDown.Count > 0)
                        {
                            XElement taxesBreakdown = new XElement("TaxesBreakDown");
                            foreach (var taxBreakDownPerPax in ptcPricing.TaxesBreakDown)
                            {
                                XElement taxBreakdown = new XElement("Tax");
                                taxBreakdown.SetElementValue("DisplayText", taxBreakDownPerPax.DisplayText);
                                taxBreakdown.SetElementValue("TotalAmount", taxBreakDownPerPax.TotalAmount);
                                taxBreakdown.SetElementValue("Currency", taxBreakDownPerPax.Currency);
                                taxBreakdown.SetElementValue("PerPaxAmount", taxBreakDownPerPax.PerPaxAmount);
                                taxBreakdown.SetElementValue("Type", taxBreakDownPerPax.Type);
                                taxBreakdown.SetElementValue("Code", taxBreakDownPerPax.Code);
                                taxBreakdown.SetElementValue("PTCCodeDisplay", taxBreakDownPerPax.PTCCodeDisplay);
                                taxesBreakdown.Add(taxBreakdown);
                            }
                            priceBreakDownXml.Add(taxesBreakdown);
                        }
                        familyXml.Add(priceBreakDownXml);
                    }
                }
            }
            catch
            {
                throw;
            }
            return familyXml;

        }

        /// <summary>
        /// Returns null for a null or empty string, which XElement.Add then ignores; otherwise the
        /// text must parse as one well-formed element.
        /// </summary>
        private XElement GetXElement(string element)
        {
            if (string.IsNullOrEmpty(element)) return null;
            return XElement.Parse(element);
        }

        /// <summary>
        /// Serializes any object with XmlSerializer built for its runtime type, then reparses the
        /// text as an XElement. A null argument fails at GetType.
        /// </summary>
        private XElement SerializeToXml(object objectToSerialize)
        {
            var xmlSerializer = new XmlSerializer(objectToSerialize.GetType());
            // OmitXmlDeclaration keeps the text to a bare element, which is the form
            // XElement.Parse below receives.
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true, Encoding = Encoding.UTF8 };
            var stringBuilder = new StringBuilder();

            // Disposing the writer flushes it, so the StringBuilder holds the complete document
            // before it is read; reading earlier could give truncated XML.
            using (var xmlWriter = XmlWriter.Create(stringBuilder, settings))
            {
                xmlSerializer.Serialize(xmlWriter, objectToSerialize);
            }

            return XElement.Parse(stringBuilder.ToString());
        }
    }
}
