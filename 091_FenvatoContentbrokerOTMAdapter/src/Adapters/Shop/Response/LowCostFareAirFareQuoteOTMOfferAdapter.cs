/*
 * Converts a collection of airfare quotes into OTM offers and appends them to an existing Offers
 * object. PerformConversion builds one Offer per quote in parallel; each Offer gets a Price_Air
 * from CreateOTMPrice_Air, baggage terms from CreateBaggageAllowances and products from
 * CreateOTMProductsList. Data that has no typed OTM field is written as LINQ to XML elements under
 * an "Any" root and attached through ExtensionPoint objects. The XML helpers share one pattern:
 * they always return the named element, and fill in attributes and children only when the source
 * is non-null and, for collections, non-empty. The quotes are only read, so no state is shared
 * between the parallel iterations except the result list.
 */
namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using Extensions;
    using Models.OTM;
    using Fenvato.TravelData;
    using Fenvato.TravelData.ContentBroker.Extensions;
    using Fenvato.TravelData.ContentBroker.Models;
    using Fenvato.TravelData.Domain.Air;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using FareRemark = Fenvato.TravelData.ContentBroker.Models.FareRemark;
    using Markup = Fenvato.TravelData.ShoppingBroker.Models.Markup;
    using MarkupTax = Fenvato.TravelData.ShoppingBroker.Models.MarkupTax;
    using CabinClass = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.CabinClass;

    /// <summary>
    /// Provides methods to convert TravelData airfare quotes to OTM offers.
    /// </summary>
    internal class LowCostFareAirFareQuoteOTMOfferAdapter
    {
        /// <summary>
        /// Gets converts the specified source and returns it to the target.
        /// </summary>
        /// <param name="airfareQuotes">The specification.<see cref="ReadOnlyCollection{AirfareQuote}"/> object</param>
        /// <param name="offers">The specification.<see cref="Offers"/> object</param>
        internal static void PerformConversion(ReadOnlyCollection<AirfareQuote> airfareQuotes, ref Offers offers)
        {
            // Result list shared by all parallel iterations; it is written only inside the lock on
            // lockOTMOffers, because List<T>.Add is not thread-safe.
            var OTMOffers = new List<Offer>();
            var lockOTMOffers = new object();

            // Each quote is converted on the thread pool, so the order of OTMOffers depends on
            // which iteration finishes first and need not match the order of airfareQuotes.
            Parallel.ForEach(airfareQuotes, fareQuote =>
            {
                Offer offer = new Offer();
                offer.Item = CreateOTMPrice_Air(fareQuote);
                offer.Items = CreateBaggageAllowances(fareQuote.Fares).ToArray();
                offer.Products = CreateOTMProductsList(fareQuote).ToArray();
                // Only the Add is locked; building the Offer touches nothing shared, so that work
                // stays parallel.
                lock (lockOTMOffers)
                {
                    OTMOffers.Add(offer);
                }
            });

            // Existing items are kept in front and the new offers are appended after them; offers
            // itself must be non-null, since its Items property is read without a check. For
            // example, 2 existing items plus 3 converted quotes give an array of 5.
            if (offers.Items != null && offers.Items.Any())
            {
                var items = offers.Items.ToList();
                items.AddRange(OTMOffers);
                offers.Items = items.ToArray();
                return;
            }

            // When Items is null or empty, it is replaced by the converted offers alone; an empty
            // airfareQuotes gives an empty array rather than null.
            offers.Items = OTMOffers.ToArray();
        }

        /// <summary>
        /// Builds the price part of an offer: one AirPrice_Detail per Airfare in fareQuote.Fares,
        /// in fare order, plus a quote-level extension holding data that has no typed OTM field.
        /// </summary>
        private static Price_Air CreateOTMPrice_Air(AirfareQuote fareQuote)
        {
            Price_Air targetAir = new Price_Air();
            Collection<AirPrice_Detail> market = new Collection<AirPrice_Detail>();
            // Fares is enumerated without a null check, so each quote must carry a fare
            // collection, even if it is empty.
            foreach (var sourceAirfare in fareQuote.Fares)
            {
                AirPrice_Detail airPriceDetail = CreateAirPrice_Detail(sourceAirfare);
                airPriceDetail.FareInfoAirSubGrp = CreateFareInfoAir_Details(sourceAirfare.FareComponents).ToArray();

                // Per-fare extension XML under an "Any" root: an AirFare element with the extra
                // data container and information list, followed by fee infos, specific passenger
                // type, fare construction and the fare's plating carrier.
                var extensionData = new XElement("Any");

                var airFareExt = new XElement("AirFare");
                // ExtraDataContainer is cast to the concrete ExtraDataContainer type, so any other
                // non-null runtime type throws InvalidCastException; a null value passes the cast
                // and yields an empty ExtraDataContainer element.
                airFareExt.Add(ExtraDataContainerXElement((ExtraDataContainer)sourceAirfare.ExtraDataContainer));
                airFareExt.Add(sourceAirfare.Information.StringListXElement("Information"));
                extensionData.Add(airFareExt);
                extensionData.Add(FeeInfosXElement(sourceAirfare.FeeInfos));
                extensionData.Add(new XElement("SpecificPassengerTypeCode", sourceAirfare.SpecificPassengerTypeCode));
                extensionData.Add(new XElement("FareConstruction", sourceAirfare.FareConstruction));
                extensionData.Add(new XElement("PlatingCarrier", sourceAirfare.PlatingCarrier));

                airPriceDetail.ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new[]
                    {
                        extensionData.GetXmlElement()
                    }
                };
                market.Add(airPriceDetail);
            }

            targetAir.AirPriceSubGrp = market.ToArray();

            // Quote-level extension: information and warning messages, the quote's plating carrier
            // and the brands flag, attached to Price_Air itself rather than to a single fare.
            var airFareQuoteExt = new XElement("Any");
            airFareQuoteExt.Add(fareQuote.InformationMessages.StringListXElement("InformationMessages"));
            airFareQuoteExt.Add(fareQuote.WarningMessages.StringListXElement("WarningMessages"));
            airFareQuoteExt.Add(new XElement("PlatingCarrier", fareQuote.PlatingCarrier));
            airFareQuoteExt.Add(new XElement("AreBrandsAvailable", fareQuote.AreBrandsAvailable));

            targetAir.ExtensionPoint_Summary = new ExtensionPoint
            {
                Any = new[]
                 {
                     airFareQuoteExt.GetXmlElement()
                 }
            };
            return targetAir;
        }

        /// <summary>
        /// Maps one Airfare to an AirPrice_Detail. Passenger data and the total, base and tax
        /// amounts fill typed fields, while base, total and tax price objects and an optional
        /// equivalent amount go into the Amount's extension XML. CreateOTMPrice_Air and
        /// AirSegmentFareLinksXElement both call it.
        /// </summary>
        private static AirPrice_Detail CreateAirPrice_Detail(Airfare airfare)
        {
            var extensionPoint = new XElement("Any");
            extensionPoint.Add(airfare.BasePrice.AmountXElement("BasePrice"));
            extensionPoint.Add(airfare.TotalPrice.AmountXElement("TotalPrice"));
            extensionPoint.Add(airfare.Taxes.AirTaxesXElement("Taxes"));

            Fenvato.TravelData.Domain.Common.Amount equivalentAmount = null;
            // An equivalent Amount is built only when both the value and its currency are present;
            // otherwise equivalentAmount stays null and is passed to AmountXElement as null.
            if (airfare.EquivalentAmount.HasValue && !string.IsNullOrEmpty(airfare.EquivalentAmountCurrency))
            {
                equivalentAmount = new Fenvato.TravelData.Domain.Common.Amount(airfare.EquivalentAmountCurrency, (decimal)airfare.EquivalentAmount.Value)
                {
                    DecimalDigits = airfare.EquivalentAmountDecimalPlaces,
                };
            }
            extensionPoint.Add(equivalentAmount.AmountXElement("EquivalentAmount"));

            // Counts and passenger types become strings through ToString, and each minorUnit is
            // the number of decimal places as text. For example, TotalAmountDecimalPlaces 2 gives
            // minorUnit "2".
            var airPriceDetail = new AirPrice_Detail
            {
                requestedPTC = airfare.RequestedPassengerType.ToString(),
                quantity = airfare.NumberOfPassengers.ToString(),
                ptc = airfare.PassengerType.ToString(),
                Amount = new Amount1
                {
                    Total = new CurrencyAmount
                    {
                        code = airfare.TotalAmountCurrency,
                        Value = Convert.ToDecimal(airfare.TotalAmount),
                        minorUnit = airfare.TotalAmountDecimalPlaces.ToString(),
                    },
                    Base = new CurrencyAmount
                    {
                        code = airfare.BaseAmountCurrency,
                        Value  = Convert.ToDecimal(airfare.BaseAmount),
                        minorUnit = airfare.BaseAmountDecimalPlaces.ToString()
                    },
                    Item = new Taxes1
                    {
                        code = airfare.TotalTaxAmountCurrency,
                        totalTaxes = Convert.ToDecimal(airfare.TotalTaxAmount),
                        totalTaxesSpecified = true
                    },
                    ExtensionPoint = new ExtensionPoint
                    {
                        Any = new[]
                        {
                            extensionPoint.GetXmlElement()
                        }
                    },
                }
            };

            return airPriceDetail;
        }

        /// <summary>
        /// Produces one FareInfoAir_Detail per fare component, in input order. Typed fields come
        /// from the component, its carrier and its FareInfo, the fare rules become formatted text,
        /// and the start and end locations are also written as extension XML.
        /// </summary>
        private static IEnumerable<FareInfoAir_Detail> CreateFareInfoAir_Details(IReadOnlyCollection<AirfareComponent> fareComponents)
        {
            Collection<FareInfoAir_Detail> fareComponentCollection = new Collection<FareInfoAir_Detail>();
            foreach (var component in fareComponents)
            {
                List<TextFormatted> textFormatted = new List<TextFormatted>();
                // Each rule string becomes one TextFormatted. With null or empty FareRules the
                // list stays empty, but a single TextParagraph with an empty FormattedText array
                // is still created below.
                if (component.FareRules is not null && component.FareRules.Any())
                {
                    textFormatted.AddRange(
                    component.FareRules.Select(
                        rule => new TextFormatted
                        {
                            Value = rule
                        }));
                }

                var textParagraphs = new[]
                {
                    new TextParagraph
                {
                    FormattedText = textFormatted.ToArray()
                }
                };
                var extensionData = new XElement("Any");
                extensionData.Add(component.StartLocation.IataLocationXelement("Origin"));
                extensionData.Add(component.EndLocation.IataLocationXelement("Destination"));

                // Null-conditional access lets a missing location, carrier, FareInfo or
                // FareRuleKey leave the matching field null. codeContext holds the text of the
                // IsAchCarrier flag, or null when there is no carrier.
                var fareInfoAir = new FareInfoAir_Detail
                {
                    origin = component.StartLocation?.Code,
                    destination = component.EndLocation?.Code,
                    netFareInd = component.NetFareQuoted,
                    FilingAirline = new AirlineCodeWithContext
                    {
                        Value = component.Carrier?.Code,
                        airlineName = component.Carrier?.Name,
                        codeContext = component.Carrier?.IsAchCarrier.ToString()
                    },
                    promotionalFareInd = component.RulesApply,
                    fareBasisCode = component.FareInfo?.FareBasisCode,
                    fareCategoryCode = component.FareInfo?.FareCategory,
                    fareFamily = component.FareInfo?.FareFamily,
                    key = component.FareInfo?.Key,
                    fareRuleCode = component.FareInfo?.FareRuleKey?.Value,
                    fareTypeCode = component.FareInfo?.FareRuleKey?.FareInfoReference,
                    fareTariffCode = component.FareInfo?.FareRuleKey?.ProviderCode,
                    effectiveDate = component.FareInfo?.EffectiveDate ?? DateTime.MinValue,
                    FareRuleDescriptionSubGrp = new FareRuleDescription_Detail()
                    {
                        TextParagraph = textParagraphs
                    },
                    ExtensionPoint_Summary = new ExtensionPoint
                    {
                        Any = new[]
                            {
                                extensionData.GetXmlElement()
                            }
                    }
                };

                fareComponentCollection.Add(fareInfoAir);
            }

            return fareComponentCollection;
        }

        /// <summary>
        /// Serializes the extra data container as an element with Markup, TokenAry and
        /// FareRemarkAry children plus scalar attributes. A null container gives an empty
        /// ExtraDataContainer element, so readers can still find it by name.
        /// </summary>
        private static XElement ExtraDataContainerXElement(ExtraDataContainer extraDataContainer)
        {
            XElement target = new XElement("ExtraDataContainer");
            if (extraDataContainer is not null)
            {
                target.Add(MarkupXElement(extraDataContainer.Markup));
                target.Add(TokenAryXElement(extraDataContainer.TokenAry));
                target.Add(FareRemarksElement(extraDataContainer.FareRemarkAry));
                // XElement.SetAttributeValue removes the attribute when the value is null, so null
                // properties leave no attribute at all rather than an empty one.
                target.SetAttributeValue("DateOfBirthMandatoryForAllPassengers", extraDataContainer.DateOfBirthMandatoryForAllPassengers);
                target.SetAttributeValue("Origin", extraDataContainer.Origin);
                target.SetAttributeValue("IsRail", extraDataContainer.IsRail);
                target.SetAttributeValue("Flexibility", extraDataContainer.Flexibility);
                target.SetAttributeValue("OriginalFlexibility", extraDataContainer.OriginalFlexibility);
                target.SetAttributeValue("SessionData", extraDataContainer.SessionData);
                target.SetAttributeValue("FamilyId", extraDataContainer.FamilyId);
            }

            return target;
        }

        /// <summary>
        /// Writes markup data as attributes plus a MarkupTaxDataAry child with one MarkupTax per
        /// tax entry; a null markup gives an empty Markup element.
        /// </summary>
        private static XElement MarkupXElement(Markup markup)
        {
            XElement target = new XElement("Markup");
            if (markup is not null)
            {
                target.SetAttributeValue("RuleId", markup.RuleId);
                target.SetAttributeValue("RuleDescription", markup.RuleDescription);
                // Amounts are formatted with the invariant culture so the decimal separator is
                // always a dot, for example "12.5" and never "12,5", whatever the thread's
                // culture.
                target.SetAttributeValue("MarkupFare", markup.MarkupFare.ToString(CultureInfo.InvariantCulture));
                target.SetAttributeValue("TotalMarkup", markup.TotalMarkup.ToString(CultureInfo.InvariantCulture));
                target.SetAttributeValue("TotalAmount", markup.TotalAmount.ToString(CultureInfo.InvariantCulture));
                target.SetAttributeValue("TotalAmountNoTaxes", markup.TotalAmountNoTaxes.ToString(CultureInfo.InvariantCulture));
                target.SetAttributeValue("TotDecPor", markup.TotDecPor);
                target.SetAttributeValue("InfoMessage", markup.InfoMessage);

                // The MarkupTaxDataAry element is added even when there are no taxes, so a
                // non-null markup always has this child, possibly empty.
                XElement markupTaxAry = new XElement("MarkupTaxDataAry");
                if (markup.MarkupTaxDataAry is not null && markup.MarkupTaxDataAry.Any())
                {
                    foreach (var tax in markup.MarkupTaxDataAry)
                    {
                        var markupTax = new XElement("MarkupTax");
                        markupTax.SetAttributeValue("TaxCode", tax.TaxCode);
                        markupTax.SetAttributeValue("Amt", tax.Amt.ToString(CultureInfo.InvariantCulture));
                        markupTaxAry.Add(markupTax);
                    }
                }

                target.Add(markupTaxAry);
            }

            return target;
        }

        /// <summary>
        /// Serializes the token container's scalar values as attributes and its three token lists
        /// as LowCostTokens, OnewayTokens and ReturnTokens children; a null container gives an
        /// empty TokenAry element.
        /// </summary>
        private static XElement TokenAryXElement(TokenAry tokenAry)
        {
            XElement target = new XElement("TokenAry");
            if (tokenAry is not null)
            {
                target.SetAttributeValue("ServiceKey", tokenAry.ServiceKey);
                // ModifyMods is turned into text only when present; when it is null the attribute
                // is left out.
                target.SetAttributeValue("ModifyMods", tokenAry.ModifyMods?.ToString());
                target.SetAttributeValue("ContextSharingSessionId", tokenAry.ContextSharingSessionId);
                target.SetAttributeValue("LanguageID", tokenAry.LanguageID);
                target.SetAttributeValue("ContextSharingToken", tokenAry.ContextSharingToken);
                target.SetAttributeValue("AuthorizationToken", tokenAry.AuthorizationToken);
                target.SetAttributeValue("LowCostProvider", tokenAry.LowCostProvider);
                target.SetAttributeValue("FulfillmentType", tokenAry.FulfillmentType);
                target.SetAttributeValue("SessionData", tokenAry.SessionData);

                target.Add(LowCostProviderTokensXElement(tokenAry.LowCostTokens, "LowCostTokens"));
                target.Add(LowCostSegmentTokensXElement(tokenAry.OnewayTokens, "OnewayTokens"));
                target.Add(LowCostSegmentTokensXElement(tokenAry.ReturnTokens, "ReturnTokens"));
            }

            return target;
        }

        /// <summary>
        /// Writes each provider token as a LowCostProviderToken element with name and value
        /// attributes, under an element named by the caller; null or empty input gives just the
        /// empty named element.
        /// </summary>
        private static XElement LowCostProviderTokensXElement(IReadOnlyCollection<LowCostProviderToken> lowCostTokens, string name)
        {
            XElement target = new XElement(name);
            if (lowCostTokens is not null && lowCostTokens.Any())
            {
                foreach (var token in lowCostTokens)
                {
                    var element = new XElement("LowCostProviderToken");
                    element.SetAttributeValue("LccTokenName", token.LccTokenName);
                    element.SetAttributeValue("LccTokenValue", token.LccTokenValue);

                    target.Add(element);
                }
            }

            return target;
        }

        /// <summary>
        /// Same shape as LowCostProviderTokensXElement, but each entry keeps a flight number and a
        /// token value; the caller's name separates the one-way list from the return list.
        /// </summary>
        private static XElement LowCostSegmentTokensXElement(IReadOnlyCollection<LowCostSegmentTokens> lowCostTokens, string name)
        {
            XElement target = new XElement(name);
            if (lowCostTokens is not null && lowCostTokens.Any())
            {
                foreach (var token in lowCostTokens)
                {
                    var element = new XElement("LowCostSegmentToken");
                    element.SetAttributeValue("Flightnumber", token.Flightnumber.ToString());
                    element.SetAttributeValue("LccTokenValue", token.LccTokenValue);

                    target.Add(element);
                }
            }

            return target;
        }

        /// <summary>
        /// Fare remarks are serialized by their own Serialize extension and appended in input order
        /// under FareRemarkAry.
        /// </summary>
        private static XElement FareRemarksElement(IReadOnlyCollection<FareRemark> fareRemarks)
        {
            XElement target = new XElement("FareRemarkAry");
            if (fareRemarks is not null && fareRemarks.Any())
            {
                foreach (var remark in fareRemarks)
                {
                    var element = remark.Serialize();
                    target.Add(element);
                }
            }

            return target;
        }

        /// <summary>
        /// Each fee becomes a FeeInfo element with Code and Key attributes and an Amount child.
        /// When a fee has no Amount, the Amount child is still written, but without attributes.
        /// </summary>
        private static XElement FeeInfosXElement(IReadOnlyCollection<FeeInfo> feeInfos)
        {
            XElement target = new XElement("FeeInfos");
            if (feeInfos is not null && feeInfos.Any())
            {
                foreach (var feeInfo in feeInfos)
                {
                    var element = new XElement("FeeInfo");
                    element.SetAttributeValue("Code", feeInfo.Code);
                    element.SetAttributeValue("Key", feeInfo.Key);

                    var amount = new XElement("Amount");
                    amount.SetAttributeValue("CurrencyCode", feeInfo.Amount?.CurrencyCode);
                    amount.SetAttributeValue("DecimalDigits", feeInfo.Amount?.DecimalDigits);
                    // The value is formatted with the invariant culture, so it is readable back
                    // the same way in any culture.
                    amount.SetAttributeValue("Value", feeInfo.Amount?.Value.ToString(CultureInfo.InvariantCulture));

                    element.Add(amount);
                    target.Add(element);
                }
            }

            return target;
        }

        /// <summary>
        /// Builds the baggage terms for an offer and always returns a list with exactly one
        /// TermsAndConditions_Transport. It holds one BaggageAllowance per distinct FareInfo key
        /// that has a piece count, or a single empty allowance when no component has one.
        /// </summary>
        private static List<TermsAndConditions_Transport> CreateBaggageAllowances(IReadOnlyCollection<Airfare> fares)
        {
            List<TermsAndConditions_Transport> termsAndConditions = new List<TermsAndConditions_Transport>();
            // Pre-check: at least one fare component must have a BaggageAllowance with
            // NumberOfPieces set; otherwise the else branch emits the placeholder allowance.
            if (fares is not null && fares.Any(f => f.FareComponents is not null && f.FareComponents.Any(fc => fc.FareInfo?.BaggageAllowance?.NumberOfPieces.HasValue == true)))
            {
                var baggageAllowances = new List<Models.OTM.BaggageAllowance>();
                // Components from all fares are flattened in fare order, so for a repeated
                // FareInfo key the first matching component decides the allowance.
                foreach (var fareComponent in fares.SelectMany(f => f.FareComponents).Where(fc => fc.FareInfo?.BaggageAllowance?.NumberOfPieces.HasValue == true))
                {
                    // Avoid duplicate fareKey
                    if (!baggageAllowances.Any(x => x.ExtensionPoint?.Any.XmlExtensionPointXElement("FareInfoKey").Value == fareComponent.FareInfo?.Key))
                    {
                        // The FareInfo key is stored in the allowance's extension XML because the
                        // typed BaggageAllowance has no key field; the duplicate check above reads
                        // it back from there.
                        var extensionBaggageAllowance = new XElement("Any");
                        extensionBaggageAllowance.Add(new XElement("FareInfoKey", fareComponent.FareInfo?.Key));
                        // Example: 2 pieces and 23 kilograms give maxPieces "2", weightLimit 23
                        // and unitOfWeight Kg. With no MaxWeight, the weight becomes 0 and the
                        // lifted comparison with Unknown is true, so Kg is marked as specified.
                        var baggageAllowance = new Models.OTM.BaggageAllowance
                        {
                            maxPieces = fareComponent.FareInfo?.BaggageAllowance?.NumberOfPieces?.ToString(),
                            weightLimit = (decimal)(fareComponent.FareInfo?.BaggageAllowance?.MaxWeight?.Value ?? 0),
                            unitOfWeightSpecified = fareComponent.FareInfo?.BaggageAllowance?.MaxWeight?.Unit != WeightUnitType.Unknown,
                            unitOfWeight = fareComponent.FareInfo?.BaggageAllowance?.MaxWeight?.Unit == WeightUnitType.Pounds ? UnitOfWeight.lb : UnitOfWeight.Kg,
                            ExtensionPoint = new ExtensionPoint
                            {
                                Any = new[]
                                {
                                    extensionBaggageAllowance.GetXmlElement()
                                }
                            },
                        };
                        baggageAllowances.Add(baggageAllowance);
                    }
                }

                var baggageAllowance_TermsAndConditions = new TermsAndConditions_Transport
                {
                    BaggageAllowance = baggageAllowances.ToArray()
                };
                termsAndConditions.Add(baggageAllowance_TermsAndConditions);
            }
            else
            {
                // A single empty allowance is sent rather than an empty array, so every offer
                // carries one baggage entry.
                termsAndConditions.Add(new TermsAndConditions_Transport
                {
                    BaggageAllowance = new Models.OTM.BaggageAllowance[] { new Models.OTM.BaggageAllowance() },
                });
            }

            return termsAndConditions;
        }

        /// <summary>
        /// Maps the itinerary: one Products per origin-destination, one Product_Transport per
        /// solution, and per segment one Segment entry plus one CabinClass entry added in the same
        /// order. A null or empty level simply yields fewer or emptier entries.
        /// </summary>
        private static IEnumerable<Products> CreateOTMProductsList(AirfareQuote fareQuote)
        {
            Collection<Products> travelOrderOffers = new Collection<Products>();
            if (fareQuote.OriginDestinations is not null && fareQuote.OriginDestinations.Any())
            {
                foreach (var originDestination in fareQuote.OriginDestinations)
                {
                    Products originDestinationMarket = new Products();
                    Collection<Product_Transport> originDestinationSolutionItems = new Collection<Product_Transport>();

                    if (originDestination.Solutions is not null && originDestination.Solutions.Any())
                    {
                        foreach (var originDestinationSolution in originDestination.Solutions)
                        {
                            Product_Transport originDestinationSolutionItem = new Product_Transport();
                            Collection<CabinClass> cabinClasses = new Collection<CabinClass>();
                            Collection<Segment_ID> segments = new Collection<Segment_ID>();
                            // The segments and cabinClasses arrays are filled in step, so index i
                            // of both describes the same segment; the cabin class is also tied to
                            // its segment through segmentRef.
                            if (originDestinationSolution.Segments is not null && originDestinationSolution.Segments.Any())
                            {
                                foreach (var segment in originDestinationSolution.Segments)
                                {
                                    var segmentItem = new Models.OTM.Segment
                                    {
                                        id = segment.Id.ToString(),
                                        @ref = segment.GetSegmentUK()
                                    };

                                    CabinClass cabinClass;
                                    // Fare extension data is attached only when the segment has a
                                    // fare basis or at least one fare link; otherwise
                                    // ExtensionPoint_Summary stays unset.
                                    if (segment.FareBasis is not null || (segment.FareLinks is not null && segment.FareLinks.Any()))
                                    {
                                        var extensionData = new XElement("Any");
                                        extensionData.Add(new XElement("FareBasis", segment.FareBasis));
                                        extensionData.Add(AirSegmentFareLinksXElement(segment.FareLinks, "FareLinks"));
                                        segmentItem.ExtensionPoint_Summary = new ExtensionPoint
                                        {
                                            Any = new[]
                                            {
                                                extensionData.GetXmlElement()
                                            }
                                        };
                                    }

                                    segments.Add(segmentItem);
                                    // classOfService takes the booking class code, while Value
                                    // holds the cabin mapped from the ClassOfService enum by
                                    // ClassOfServiceCabinClass.
                                    cabinClass = new CabinClass
                                    {
                                        segmentRef = segmentItem.@ref,
                                        classOfService = segment.BookingClass,
                                        Value = ClassOfServiceCabinClass(segment.ClassOfService)
                                    };

                                    cabinClasses.Add(cabinClass);
                                }
                            }

                            originDestinationSolutionItem.Items1 = segments.ToArray();
                            originDestinationSolutionItem.CabinClass = cabinClasses.ToArray();
                            originDestinationSolutionItems.Add(originDestinationSolutionItem);
                        }
                    }

                    originDestinationMarket.Items = originDestinationSolutionItems.ToArray();
                    travelOrderOffers.Add(originDestinationMarket);
                }
            }

            return travelOrderOffers;
        }

        /// <summary>
        /// Writes each segment fare link as an AirSegmentFareLink element with booking, fare basis,
        /// ticket designator and baggage attributes, a serialized AirPrice_Detail and a FareInfo
        /// child. Unlike the other list helpers it has no emptiness check, but an empty collection
        /// still yields only the empty named element.
        /// </summary>
        internal static XElement AirSegmentFareLinksXElement(ICollection<AirSegmentFareLink> fareLinks, string name)
        {
            XElement target = new XElement(name);
            if (fareLinks is not null)
            {
                foreach (var fareLink in fareLinks)
                {
                    XElement fareLinkTarget = new XElement("AirSegmentFareLink");
                    fareLinkTarget.SetAttributeValue("BookingClass", fareLink.BookingClass);
                    fareLinkTarget.SetAttributeValue("FareBasis", fareLink.FareBasis);
                    fareLinkTarget.SetAttributeValue("TicketDesignator", fareLink.TicketDesignator);
                    fareLinkTarget.SetAttributeValue("BaggageAllowance", fareLink.BaggageAllowance);

                    // CreateAirPrice_Detail is reused for the link's fare; when the fare is
                    // missing, an empty AirPrice_Detail is serialized so that each link element
                    // has the same child layout.
                    var target_Detail = fareLink.Fare is not null ? CreateAirPrice_Detail(fareLink.Fare) : new AirPrice_Detail();
                    fareLinkTarget.Add(target_Detail.Serialize());
                    fareLinkTarget.Add(FareInfoXElement(fareLink.FareInfo, "FareInfo"));
                    target.Add(fareLinkTarget);
                }
            }

            return target;
        }

        /// <summary>
        /// Serializes a FareInfo as attributes plus Origin, Destination, FareRuleKey and
        /// BaggageAllowance children; the last two are added even when their source is null, as
        /// empty elements.
        /// </summary>
        internal static XElement FareInfoXElement(FareInfo fareInfo, string name)
        {
            XElement target = new XElement(name);
            if (fareInfo is not null)
            {
                target.SetAttributeValue("Key", fareInfo.Key);
                target.SetAttributeValue("FareBasisCode", fareInfo.FareBasisCode);
                target.SetAttributeValue("PassengerType", fareInfo.PassengerType);
                // The "s" format gives the sortable, culture-independent pattern
                // yyyy-MM-ddTHH:mm:ss.
                target.SetAttributeValue("EffectiveDate", fareInfo.EffectiveDate.ToString("s"));
                target.SetAttributeValue("FareCategory", fareInfo.FareCategory);
                target.SetAttributeValue("FareFamily", fareInfo.FareFamily);

                target.Add(fareInfo.Origin.IataLocationXelement("Origin"));
                target.Add(fareInfo.Destination.IataLocationXelement("Destination"));

                XElement fareRuleKey = new XElement("FareRuleKey");
                if (fareInfo.FareRuleKey is not null)
                {
                    fareRuleKey.SetAttributeValue("Value", fareInfo.FareRuleKey.Value);
                    fareRuleKey.SetAttributeValue("FareInfoReference", fareInfo.FareRuleKey.FareInfoReference);
                    fareRuleKey.SetAttributeValue("ProviderCode", fareInfo.FareRuleKey.ProviderCode);
                }

                target.Add(fareRuleKey);

                XElement baggageAllowance = new XElement("BaggageAllowance");
                if (fareInfo.BaggageAllowance is not null)
                {
                    baggageAllowance.SetAttributeValue("NumberOfPieces", fareInfo.BaggageAllowance.NumberOfPieces?.ToString());
                    // The weight uses the invariant culture and the unit is written as its enum
                    // name; both are left out when MaxWeight is null.
                    baggageAllowance.SetAttributeValue("MaxWeight", fareInfo.BaggageAllowance.MaxWeight?.Value.ToString(CultureInfo.InvariantCulture));
                    baggageAllowance.SetAttributeValue("MaxWeightUnit", fareInfo.BaggageAllowance.MaxWeight?.Unit.ToString());
                }

                target.Add(baggageAllowance);
            }

            return target;
        }

        /// <summary>
        /// Maps a domain ClassOfService to the OTM cabin enum. Null and the enum's default value
        /// both give Cockpit, All and PremiumBusiness are mapped directly, and any other value is
        /// matched by its name text against CabinAir_Enum, falling back to Cockpit when no member
        /// of that name exists.
        /// </summary>
        private static CabinAir_Enum ClassOfServiceCabinClass(ClassOfService? classOfService)
        {
            switch (classOfService)
            {
                // Both a missing value and the default (zero) value of ClassOfService end up as
                // Cockpit.
                case null:
                case default(ClassOfService):
                    return Models.OTM.CabinAir_Enum.Cockpit;
                case ClassOfService.All:
                    return Models.OTM.CabinAir_Enum.All;
                case ClassOfService.PremiumBusiness:
                    return Models.OTM.CabinAir_Enum.PremiumBusiness;
                default:
                    // Enum.TryParse matches on the ToString text of the domain value, so a
                    // ClassOfService member maps only when CabinAir_Enum has a member with the
                    // same name.
                    if (!Enum.TryParse(classOfService?.ToString(), out Models.OTM.CabinAir_Enum cockpitCabinAir_Enum))
                    {
                        cockpitCabinAir_Enum = Models.OTM.CabinAir_Enum.Cockpit;
                    }

                    return cockpitCabinAir_Enum;
            }
        }
    }
}
