/*
 * Turns two kinds of vendor XML into view models for a booking flow: a vendor-specific-data
 * response becomes a BookingAssistantModel, and a price response becomes a PriceModel. Each entry
 * point first stores its XML in a field and then runs a fixed series of loaders. Those loaders
 * write into the shared public fields or into PriceData, and the result object is assembled last.
 * Segment grouping and fare-family grouping are shared by both paths. Amounts are parsed with the
 * invariant culture. Many required elements are read without null checks, so a missing one
 * surfaces as an exception rather than an empty value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

using Fenvato.ContentBrokerProxy.Models;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {        
        public BookingAssistantModel BookingData;
        public PriceModel PriceData;
        /// <summary>
        /// Created up front so BookingData.Settings is not null on the constructor path, which
        /// never reloads these settings.
        /// </summary>
        public VendorSpecificDataSettingsModel VSDSettings = new VendorSpecificDataSettingsModel();
        public List<OriginDestinationModel> OriginDestinations;
        public List<FamilyModel> Families;
        public List<PersonModel> Passengers;
        public Dictionary<int, StepModel> Steps;
        /// <summary>
        /// Holds the Id of the most recently built family whose first attribute was true.
        /// CreateFamilyModel overwrites it on every selected family, so when several are selected
        /// the last one processed wins.
        /// </summary>
        private String FamilySelected;
        public Dictionary<string, List<List<RequiredControlModel>>> PassengersCollection;
        public Dictionary<string, List<RequiredControlModel>> OthersCollection;
        public Dictionary<string, List<RequiredControlModel>> ContactControlsCollection;
        public Dictionary<string, List<RequiredControlModel>> BillingControlsCollection;
        public List<PassengerDataModel> PassengerDataModel;
        public Dictionary<int, Component> Components;
        public Dictionary<string, SettingsModel> assocParamsSettings;
        /// <summary>
        /// Created up front so BookingData.PriceDifferences is never null, even on the constructor
        /// path, which does not load price differences.
        /// </summary>
        public PriceDifferencesModel PriceDifferences = new PriceDifferencesModel();
        public bool AllowPaymentByCard;
        public bool CreditCardFeePreLoaded;
        public bool PricingEnabled;
        public bool TestMode;
        public bool ProviderHoldEnabled;
        public bool ProviderCancelEnabled;
        public bool CarrierCancel;
        public string CarrierHoldType;
        public string ProviderCredentialsTypeDescription;
        public double CreditCardFee;
        /// <summary>
        /// Kept in a field so the loaders that take no argument can read the current
        /// vendor-specific-data response.
        /// </summary>
        private XElement vendorSpecificDataResponse;
        /// <summary>
        /// Set by ParsePriceResponse before any price loader runs; every LoadPrice method reads
        /// from it.
        /// </summary>
        private XElement priceResponse;
        private RequiredControlModel OthersSeatMap;
        private Dictionary<int, List<TriggerModel>> triggersList = new Dictionary<int, List<TriggerModel>>();

        public LoaderHelper()
        {

        }

        /// <summary>
        /// Runs the vendor-specific-data loaders without the settings and price-difference steps,
        /// leaving those two at their initial objects. LoadBookingData must stay last because it
        /// only collects what the earlier loaders put into fields.
        /// </summary>
        public LoaderHelper(XElement vendorSpecificData)
        {
            this.vendorSpecificDataResponse = vendorSpecificData;

            //Load models information
            this.LoadAssocParamSettings();
            this.LoadSegments(vendorSpecificData);
            this.LoadFamilies(vendorSpecificData);
            this.LoadPassengers(vendorSpecificData);
            this.LoadComponents(vendorSpecificData);
            this.LoadBookingData();
        }

        /// <summary>
        /// A new PriceModel is created on each call, so nothing from an earlier price response
        /// carries over. The loaders only fill separate parts of PriceData, so their order does not
        /// affect the result. Each loader reads priceResponse, which is why it is assigned first.
        /// </summary>
        public PriceModel ParsePriceResponse(XElement response)
        {
            priceResponse = response;
            PriceData = new PriceModel();

            LoadPriceVendorMessages();

            LoadPriceGrandsAndFares();

            LoadPriceExtraItemsList();

            LoadPriceBreakDown();

            LoadPriceSegments();

            LoadPriceFamilies();

            LoadPriceDifferences();

            LoadPriceBookTravellerAry();

            LoadScreenDisplayText();

            return PriceData;
        }

        private void LoadPriceBookTravellerAry()
        {
            // Stores the whole first BookTravellerAry element as XML text, tags included, so the
            // caller can hand it on unchanged. An empty string means the element was absent.
            if (priceResponse.Descendants("BookTravellerAry").Any())
            {
                PriceData.BookTravellerAry = priceResponse.Descendants("BookTravellerAry").FirstOrDefault().ToString();
            }
            else
            {
                PriceData.BookTravellerAry = string.Empty;
            }
        }

        private void LoadPriceVendorMessages()
        {
            // Each VendorMessage must carry all four attributes. A missing one throws a
            // NullReferenceException from .Value, and the rest of the price parse stops.
            foreach (XElement message in priceResponse.Descendants("VendorMessage"))
            {
                VendorMessageModel vendorMessage = new VendorMessageModel
                {
                    Type = message.Attribute("Type").Value,
                    Code = message.Attribute("Code").Value,
                    SupplierCode = message.Attribute("SupplierCode").Value,
                    ProviderCode = message.Attribute("ProviderCode").Value,
                    Text = message.Value
                };

                PriceData.VendorMessages.Add(vendorMessage);
            }
        }
        private void LoadScreenDisplayText()
        {
            // One entry per direct child of each ScreenDisplayText element, keyed by the child's
            // name. For a namespaced element the key takes the "{namespace}local" form produced by
            // XName.ToString.
            foreach (XElement displayText in priceResponse.Descendants("ScreenDisplayText").Elements())
            {
                PriceData.ScreenDisplayTexts.Add(displayText.Name.ToString(), displayText.Value);
            }
        }

        private void LoadPriceDifferences()
        {
            foreach (XElement item in priceResponse.Descendants("PriceDifferences").Descendants("Item"))
            {
                PriceDifferenceItemModel priceListItemModel = new PriceDifferenceItemModel();

                priceListItemModel.Code = item.Attribute("Code").Value;
                priceListItemModel.DisplayText = item.Attribute("DisplayText").Value;
                priceListItemModel.Description = item.Attribute("Description").Value;

                // OriginalAmount and FinalAmount accept only digits and a decimal point in
                // invariant form. A sign or a thousands separator makes the parse fail and leaves
                // the property at its default. For example, "1,250.00" stays unset while "1250.00"
                // gives 1250.
                if (double.TryParse(item.Attribute("OriginalAmount").Value,
                           NumberStyles.AllowDecimalPoint,
                           NumberFormatInfo.InvariantInfo,
                    out double origAmount))
                {
                    priceListItemModel.OriginalAmount = origAmount;
                }

                if (double.TryParse(item.Attribute("FinalAmount").Value,
                           NumberStyles.AllowDecimalPoint,
                           NumberFormatInfo.InvariantInfo,
                    out double finalAmount))
                {
                    priceListItemModel.FinalAmount = finalAmount;
                }

                // Only the difference may be signed. For example, "-12.50" parses to -12.5 here,
                // but the same text in OriginalAmount would be left unset.
                if (double.TryParse(item.Attribute("AmountDifference").Value,
                           NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                           NumberFormatInfo.InvariantInfo,
                    out double diffAmount))
                {
                    priceListItemModel.AmountDifference = diffAmount;
                }

                PriceData.PriceDifferences.Add(priceListItemModel);
            }
        }

        private void LoadPriceFamilies()
        {
            // When no FamilyAry exists, PriceData.Families keeps whatever the new PriceModel
            // starts with.
            if (priceResponse.Descendants("FamilyAry").Any())
            {
                // Uses the first FamilyAry element at any depth, matching the Any check above.
                PriceData.Families = GetFamilies(priceResponse.Descendants("FamilyAry").FirstOrDefault());
            }
        }

        private void LoadPriceSegments()
        {
            // Both checks are needed. A Segments element with no Segment inside it is skipped, so
            // grouping only runs when there is at least one segment. Only the first Segments
            // element is grouped.
            if (priceResponse.Descendants("Segments").Any() && priceResponse.Descendants("Segments").Descendants("Segment").Any())
            {
                PriceData.OriginDestinations = GetOriginDestination(priceResponse.Descendants("Segments").FirstOrDefault());
            }
        }

        private void LoadPriceBreakDown()
        {
            // Price must be a direct child of the response, or Element("Price") returns null and
            // this line throws. If there are several PriceBreakDown elements, only the first is
            // read.
            if (priceResponse.Element("Price").Elements("PriceBreakDown").Any())
            {
                foreach (XElement item in priceResponse.Element("Price").Element("PriceBreakDown").Elements("Item"))
                {
                    PriceBreakDownItemModel itemModel = new PriceBreakDownItemModel();
                    // Breakdown amounts are stored as the raw attribute text with no numeric
                    // parsing, so formatting is left to whatever displays them.
                    itemModel.TotalAmount = item.Attribute("TotalAmount").Value;
                    itemModel.PerPaxAmount = item.Attribute("PerPaxAmount").Value;
                    itemModel.DisplayText = item.Attribute("DisplayText").Value;
                    itemModel.Currency = item.Attribute("Currency").Value;
                    itemModel.Type = item.Attribute("Type").Value;
                    itemModel.Code = item.Attribute("Code").Value;
                    PriceData.PriceBreakDown.Items.Add(itemModel);

                }

                foreach (XElement taxBreakDown in priceResponse.Element("Price").Element("PriceBreakDown").Elements("TaxBreakDown"))
                {
                    TaxBreakDownModel taxModel = new TaxBreakDownModel();
                    taxModel.Type = taxBreakDown.Attribute("Type").Value;

                    // Count uses int.TryParse with the current culture's integer rules. Text that
                    // does not parse leaves Count at its default instead of failing the whole
                    // price parse.
                    if (int.TryParse(taxBreakDown.Attribute("Count").Value, out int count))
                    {
                        taxModel.Count = count;
                    }

                    foreach (XElement item in taxBreakDown.Elements("Item"))
                    {
                        TaxBreakDownItemModel taxItemModel = new TaxBreakDownItemModel();
                        taxItemModel.TotalAmount = item.Attribute("TotalAmount").Value;
                        taxItemModel.PerPaxAmount = item.Attribute("PerPaxAmount").Value;
                        taxItemModel.DisplayText = item.Attribute("DisplayText").Value;
                        taxItemModel.Currency = item.Attribute("Currency").Value;
                        taxItemModel.Type = item.Attribute("Type").Value;
                        taxItemModel.Code = item.Attribute("Code").Value;

                        taxModel.Items.Add(taxItemModel);
                    }

                    PriceData.PriceBreakDown.TaxesBreakDown.Add(taxModel);
                }
            }

        }

        private void LoadPriceGrandsAndFares()
        {
            // Currency, GrandTotal, FareBase, FareTax and FareTotal are required: FirstOrDefault
            // returns null when one is missing, and .Value then throws. LCCBookingRef is the only
            // optional value in this group and falls back to "".
            PriceData.Currency = priceResponse.Descendants("Currency").FirstOrDefault().Value;
            XElement lccRefElement = priceResponse.Descendants("LCCBookingRef").FirstOrDefault();
            PriceData.LCCBookingRef = lccRefElement != null ? lccRefElement.Value : "";
            // Each total is taken from the first matching element at any depth. A value that fails
            // to parse, such as a negative number, leaves that total at its default rather than
            // throwing.
            if (double.TryParse(priceResponse.Descendants("GrandTotal").FirstOrDefault().Value,
                                    NumberStyles.AllowDecimalPoint,
                                    NumberFormatInfo.InvariantInfo,
                          out double grandTotal))
            {
                PriceData.GrandTotal = grandTotal;
            }

            if (double.TryParse(priceResponse.Descendants("FareBase").FirstOrDefault().Value,
                                    NumberStyles.AllowDecimalPoint,
                                    NumberFormatInfo.InvariantInfo,
                          out double fareBase))
            {
                PriceData.FareBase = fareBase;
            }

            if (double.TryParse(priceResponse.Descendants("FareTax").FirstOrDefault().Value,
                                    NumberStyles.AllowDecimalPoint,
                                    NumberFormatInfo.InvariantInfo,
                          out double fareTax))
            {
                PriceData.FareTax = fareTax;
            }

            if (double.TryParse(priceResponse.Descendants("FareTotal").FirstOrDefault().Value,
                                    NumberStyles.AllowDecimalPoint,
                                    NumberFormatInfo.InvariantInfo,
                          out double fareTotal))
            {
                PriceData.FareTotal = fareTotal;
            }
        }

        private void LoadPriceExtraItemsList()
        {
            foreach (XElement extra in priceResponse.Descendants("ExtraItem"))
            {
                ExtraItemModel extraItemModel = new ExtraItemModel();
                // Amount and PerPaxAmount are optional. The Any check short-circuits before
                // Element(...).Value, so an absent element leaves the amount at its default.
                if (extra.Elements("Amount").Any() && double.TryParse(extra.Element("Amount").Value,
                                                            NumberStyles.AllowDecimalPoint,
                                                            NumberFormatInfo.InvariantInfo,
                                                  out double extraAmount))
                {
                    extraItemModel.Amount = extraAmount;
                }

                if (extra.Elements("PerPaxAmount").Any() &&
                    double.TryParse(extra.Element("PerPaxAmount").Value,
                                    NumberStyles.AllowDecimalPoint,
                                    NumberFormatInfo.InvariantInfo,
                          out double extraAmountPerPassenger))
                {
                    extraItemModel.AmountPerPassenger = extraAmountPerPassenger;
                }

                // Currency, DisplayText and Name are required child elements, and so is PerPax on
                // the next line. Code, just below, is the only text field that falls back to an
                // empty string.
                extraItemModel.Currency = extra.Element("Currency").Value;
                extraItemModel.DisplayText = extra.Element("DisplayText").Value;
                extraItemModel.Name = extra.Element("Name").Value;
                // PerPassenger is true only when PerPax parses as the boolean true.
                extraItemModel.PerPassenger = bool.TryParse(extra.Element("PerPax").Value, out bool isPerPassenger) && isPerPassenger;
                extraItemModel.Code = extra.Elements("Code").Any()?extra.Element("Code").Value:string.Empty;

                PriceData.ExtraAry.Add(extraItemModel);
            }
        }

        /// <summary>
        /// Full vendor-specific-data path. Settings come first, then the association settings,
        /// price differences, segments, families, passengers and components. BookingData is
        /// assembled last from the fields those steps filled. Segments and families are only
        /// reassigned when present, so on a reused instance they can keep values from a previous
        /// call.
        /// </summary>
        public BookingAssistantModel ParseVendorSpecificData(XElement vendorSpecificData)
        {
            this.vendorSpecificDataResponse = vendorSpecificData;
            //Load models information
            this.LoadVSDSettings(vendorSpecificData);
            this.LoadAssocParamSettings();
            this.LoadPriceDifferences(vendorSpecificData);
            this.LoadSegments(vendorSpecificData);
            this.LoadFamilies(vendorSpecificData);
            this.LoadPassengers(vendorSpecificData);
            this.LoadComponents(vendorSpecificData);
            this.LoadBookingData();

            return this.BookingData;
        }


        private void LoadBookingData()
        {
            // A fresh model is built on every call. The lists and dictionaries are shared by
            // reference with this instance's fields, so later changes to those fields' contents
            // show through. StepVisible starts at 1 on every build.
            BookingData = new BookingAssistantModel();
            BookingData.Settings = VSDSettings;
            BookingData.OriginDestinations = OriginDestinations;
            BookingData.PriceDifferences = PriceDifferences;
            BookingData.Families = this.Families;
            BookingData.Passengers = this.Passengers;
            BookingData.Components = this.Components;
            BookingData.Steps = this.Steps;
            BookingData.StepVisible = 1;
        }
        private void LoadSegments(XElement vendorSpecificData)
        {
            // If there are no segments, OriginDestinations is left as it was, which is null on a
            // new instance.
            if (vendorSpecificData != null && vendorSpecificData.Descendants("Segments").Any() && vendorSpecificData.Descendants("Segments").Descendants("Segment").Any())
            {
                OriginDestinations = GetOriginDestination(vendorSpecificData.Element("Segments"));
            }
        }

        private List<OriginDestinationModel> GetOriginDestination(XElement segments)
        {
            // Consecutive connected segments are grouped into one journey. A segment with both
            // connecting flags false becomes its own journey. Otherwise segments collect until one
            // has ConnectingToSegment false, and that closes the group. Example: LHR-FRA
            // (from=false, to=true), FRA-JFK (from=true, to=false), JFK-LHR (both false) gives
            // LHR-JFK with two segments and JFK-LHR with one. A group still open when the segments
            // run out produces no journey.
            var originDestinations = new List<OriginDestinationModel>();

            var connectingFromSegmentList = new List<SegmentModel>();
            String connectingFromSegmentOrigin = "";
            foreach (XElement segment in segments.Descendants("Segment"))
            {
                // ConnectingFromSegment and ConnectingToSegment must be direct children whose text
                // Convert.ToBoolean accepts ("true" or "false" in any case). Other text throws a
                // FormatException.
                if (!Convert.ToBoolean(segment.Element("ConnectingFromSegment").Value) &&
                    !Convert.ToBoolean(segment.Element("ConnectingToSegment").Value))
                {
                    var segmentModel = CreateSegmentModel(segment);
                    connectingFromSegmentList.Add(segmentModel);
                    originDestinations.Add(new OriginDestinationModel()
                    {
                        Origin = segmentModel.OriginCityCode,
                        Destination = segmentModel.DestinationCityCode,
                        Segments = connectingFromSegmentList
                    });
                    // A new list is started after each journey is added, so each
                    // OriginDestinationModel keeps its own segment list.
                    connectingFromSegmentList = new List<SegmentModel>();
                }
                else
                {
                    var segmentModel = CreateSegmentModel(segment);

                    connectingFromSegmentList.Add(segmentModel);


                    // The first segment of a group fixes the journey's origin, and the segment
                    // that closes the group supplies its destination.
                    if (connectingFromSegmentList.Count == 1)
                    {
                        //Set first connecting segment
                        connectingFromSegmentOrigin = segmentModel.OriginCityCode;

                    }
                    if (!Convert.ToBoolean(segment.Element("ConnectingToSegment").Value))
                    {
                        originDestinations.Add(new OriginDestinationModel()
                        {
                            Origin = connectingFromSegmentOrigin,
                            Destination = segmentModel.DestinationCityCode,
                            Segments = connectingFromSegmentList
                        });
                        connectingFromSegmentList = new List<SegmentModel>();
                    }
                }
            }
            return originDestinations;
        }

        private SegmentModel CreateSegmentModel(XElement segment)
        {
            var segmentModel = new SegmentModel();

            try
            {

                if (segment != null)
                {
                    // Each element read with First() is required, and a missing one throws an
                    // InvalidOperationException. Lookups search the whole segment subtree and take
                    // the first match. SegmentNumber, FlightNumber and TrainNumber are optional
                    // and default to empty.
                    segmentModel.Carrier = segment.Descendants("Carrier").First().Value;
                    SetFlightOrTrainNumber(segment, segmentModel);
                    segmentModel.SegmentNumber = GetDescendantValue(segment, "SegmentNumber");
                    segmentModel.IsSelected = Convert.ToBoolean(segment.Descendants("IsSelected").First().Value);
                    segmentModel.StartDate = segment.Descendants("StartDate").First().Value;
                    segmentModel.OriginCityCode = segment.Descendants("OriginCode").First().Value;
                    segmentModel.DestinationCityCode = segment.Descendants("DestinationCode").First().Value;
                    segmentModel.Status = segment.Descendants("Status").First().Value;
                    segmentModel.StartTime = segment.Descendants("StartTime").First().Value;
                    segmentModel.EndTime = segment.Descendants("EndTime").First().Value;
                    segmentModel.OriginCityName = segment.Descendants("OriginCityName").First().Value;
                    segmentModel.DestinationCityName = segment.Descendants("DestinationCityName").First().Value;
                    segmentModel.ConnectingFromSegment = Convert.ToBoolean(segment.Descendants("ConnectingFromSegment").First().Value);
                    segmentModel.ConnectingToSegment = Convert.ToBoolean(segment.Descendants("ConnectingToSegment").First().Value);
                    segmentModel.AvailDispType = segment.Descendants("AvailDispType").First().Value;
                    segmentModel.AvailavilityType = segment.Descendants("AvailavilityType").First().Value;
                    segmentModel.DestinationAirport = segment.Descendants("AirportDestinationDescription").First().Value;
                    segmentModel.OriginAirport = segment.Descendants("AirportOriginDescription").First().Value;
                    segmentModel.Duration = segment.Descendants("Duration").First().Value;
                    segmentModel.CabinClass = segment.Descendants("CabinClass").First().Value;
                    segmentModel.Icon = segment.Descendants("IconUrl").First().Value;

                    // AdditionalInformation is optional. When it is present, all four of its
                    // children are required.
                    if (segment.Descendants("AdditionalInformation").Any())
                    {
                        //Find AdditionalInformation Element
                        XElement additionalInfo = segment.Descendants("AdditionalInformation").First();

                        segmentModel.Aircraft = additionalInfo.Descendants("Aircraft").First().Value;
                        segmentModel.Operator = additionalInfo.Descendants("OperatedBy").First().Value;
                        segmentModel.BaggeAllowance = additionalInfo.Descendants("BaggeAllowance").First().Value;
                        segmentModel.Stepovers = additionalInfo.Descendants("Stepovers").First().Value;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return segmentModel;
        }

        private void SetFlightOrTrainNumber(XElement segment, SegmentModel segmentModel)
        {
            // Either number may be absent, in which case it is an empty string.
            string flightNumber = GetDescendantValue(segment, "FlightNumber");
            string trainNumber = GetDescendantValue(segment, "TrainNumber");

            // When the flight number is not a non-zero integer, the train number is used instead.
            // For example, "1234" is kept as is. An empty string, "0" or "AB12" all parse to 0, so
            // the TrainNumber text (possibly empty) is used. Id and FlightNumber always end up
            // with the same value.
            int.TryParse(flightNumber, out int result);
            segmentModel.Id = segmentModel.FlightNumber = result.Equals(0) ? trainNumber : flightNumber;
        }

        private string GetDescendantValue(XElement xElement, string tagName)
        {
            // Returns the text of the first matching element at any depth, or an empty string when
            // there is none. An element's Value joins the text of everything nested inside it.
            return xElement.Descendants(tagName).Any() ? xElement.Descendants(tagName).First().Value : string.Empty;
        }

        private void LoadFamilies(XElement vendorSpecificData)
        {
            if (vendorSpecificData != null && vendorSpecificData.Descendants("FamilyAry").Any())
            {
                Families = GetFamilies(vendorSpecificData.Element("FamilyAry"));
            }
        }

        /// <summary>
        /// Ordinary families are kept in document order. Every mixed family goes into one combined
        /// entry appended at the end. That entry takes its fields from the chosen mixed family, is
        /// retitled "MIXED FARE", and lists every mixed family, including the one it was built
        /// from. Example: X (ordinary), Y (mixed), Z (mixed, selected) gives [X, entry built from Z
        /// with MixedFamily = [Y, Z]].
        /// </summary>
        private List<FamilyModel> GetFamilies(XElement families)
        {
            var familyList = new List<FamilyModel>();
            FamilyModel mixedFamily = null;
            foreach (XElement family in families.Descendants("Family"))
            {
                var familyModel = CreateFamilyModel(family);

                // IsMixedFamily must be a direct child holding "true" or "false". A missing
                // element throws a NullReferenceException, and other text throws a
                // FormatException.
                if (Convert.ToBoolean(family.Element("IsMixedFamily").Value))
                {                 

                    if (mixedFamily == null)
                    {
                        // The combined entry is built once, on the first mixed family met. It is
                        // then reused for the rest, so its base fields come from the whole set of
                        // mixed families, not just those seen so far.
                        mixedFamily = getSelectedMixedFare(families.Descendants("Family"));

                        mixedFamily.Title = "MIXED FARE";
                        mixedFamily.MixedFamily = new List<FamilyModel>();
                    }

                    mixedFamily.MixedFamily.Add(familyModel);
                }
                else
                {
                    familyList.Add(familyModel);
                }
            }
            if (mixedFamily != null)
            {
                familyList.Add(mixedFamily);
            }
            return familyList;
        }

        private FamilyModel getSelectedMixedFare(IEnumerable<XElement> mixedFareList)
        {
            FamilyModel mixedFamilyModel = null;
            // Keeps only families whose IsMixedFamily text equals "true" in any case.
            List<XElement> mixedFarerList = mixedFareList.Where(x => x.Descendants("IsMixedFamily").Any() && x.Element("IsMixedFamily").Value.Equals("true", StringComparison.InvariantCultureIgnoreCase)).ToList();


            foreach (XElement family in mixedFarerList)
            {
                // The first attribute is read without a null check, so each mixed family needs at
                // least one attribute. When several mixed families have a true first attribute,
                // the last one is used. When none does, the first mixed family is used.
                if (Convert.ToBoolean(family.Element("IsMixedFamily").Value) && Convert.ToBoolean(family.FirstAttribute.Value))
                {
                    mixedFamilyModel = CreateFamilyModel(family);
                }
            }
            return mixedFamilyModel == null ? CreateFamilyModel(mixedFarerList.FirstOrDefault()) : mixedFamilyModel;
        }

        private FamilyModel CreateFamilyModel(XElement family)
        {
            var familyModel = new FamilyModel();

            try
            {

                // Each optional element falls back to the model's own default when absent. Title
                // and Description both come from FamilyDescription, and SubTitle repeats Title.
                familyModel.Id = family.Element("FamilyId") != null ? family.Element("FamilyId").Value : familyModel.Id;
                familyModel.Title = family.Element("FamilyDescription") != null ? family.Element("FamilyDescription").Value : familyModel.Title;
                familyModel.SubTitle = familyModel.Title;
                familyModel.IsEnabled = family.Element("IsEnabled") != null ? Convert.ToBoolean(family.Element("IsEnabled").Value) : familyModel.IsEnabled;

                // Selection is read from the first attribute, whatever its name. Its text must be
                // a value Convert.ToBoolean accepts.
                if (family.HasAttributes)
                {
                    familyModel.IsSelected = Convert.ToBoolean(family.FirstAttribute.Value);
                }
                if (familyModel.IsSelected)
                {
                    FamilySelected = familyModel.Id;
                }

                familyModel.TotalAmount = family.Element("TotalAmount") != null ? Convert.ToDouble(family.Element("TotalAmount").Value, CultureInfo.InvariantCulture) : familyModel.TotalAmount;
                familyModel.Description = family.Element("FamilyDescription") != null ? family.Element("FamilyDescription").Value : familyModel.Description;
                familyModel.Currency = family.Element("Currency") != null ? family.Element("Currency").Value : familyModel.Currency;
                familyModel.ImageUrl = family.Element("ImageUrl") != null ? family.Element("ImageUrl").Value : familyModel.ImageUrl;
                familyModel.CabinClass = family.Element("CabinClass") != null ? family.Element("CabinClass").Value : familyModel.CabinClass;
                // TokenAry is kept as the whole element's XML text, tags included, not just its
                // inner value.
                familyModel.TokenAry = family.Element("TokenAry") != null ? family.Element("TokenAry").ToString() : familyModel.TokenAry;

                // One pricing entry is added per PriceBreakDown anywhere under the family, in
                // document order. Without any, PriceAry keeps the model's default.
                if (family.Descendants("PriceBreakDown").Any())
                {
                    familyModel.PriceAry = new List<PtcPricingModel>();
                    foreach (XElement priceBreakDown in family.Descendants("PriceBreakDown"))
                    {
                        familyModel.PriceAry.Add(CreatePtcPricingModel(priceBreakDown));
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return familyModel;
        }
    }
}
