using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using Fenvato.CommonLibrary.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    ///  A set of common methods used when creating the Booking file strings.
    /// </summary>
    internal static partial class BookingFileCreationHelper
    {
        #region Helpers

        /// <summary> 
        /// Adds the fare filing cause of error when the value is set to Y.
        /// </summary> 
        private static void AddFareFilingError(string value, FareFilingCauseOfError causeOfError, List<FareFilingCauseOfError> causes)
        {
            //A-15 consider both lower and upper case
            if (string.IsNullOrEmpty(value))
                return;

            // Only a single "Y" in either case counts; null, empty or any other text adds nothing.
            if (value.Equals(@"Y", StringComparison.OrdinalIgnoreCase))
            {
                causes.Add(causeOfError);
            }
        }

        /// <summary>
        /// Returns a string with the formatted Car Address.
        /// </summary>
        /// <param name="address">Car Address.</param>
        /// <returns>string with the formatted Car Address.</returns>
        private static string GetCarAddressString(CarAddress address)
        {
            // Only fields with values add a prefixed part, in this fixed order: street, city,
            // state, country, postal code, phone, site, location.
            string addressString = string.Empty;
            addressString += CombineString(@"*A-", address.Street);
            addressString += CombineString(@"*C-", address.City);
            addressString += CombineString(@"*S-", address.StateCode);
            addressString += CombineString(@"*Y-", address.CountryCode);
            addressString += CombineString(@"*P-", address.PostalCode);
            addressString += CombineString(@"*T-", address.PhoneNumber);
            addressString += CombineString(@"*I-", address.SiteIdentification);
            addressString += CombineString(@"*L-", address.LocationName);

            return addressString;
        }

        /// <summary>
        /// Appends the segment data.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendSegmentData(Segment segment, XmlNode itemArrayNode)
        {
            // Dispatch uses the exact runtime type name, so a subclass of any of these segment
            // types falls through to the exception.
            string segmentType = segment.GetType().Name;
            switch (segmentType)
            {
                case @"AirSegment":
                    {
                        AppendAirSegmentData(segment as AirSegment, itemArrayNode);
                        break;
                    }
                case @"CarRentalSegment":
                    {
                        AppendCarRentalSegmentData(segment as CarRentalSegment, itemArrayNode);
                        break;
                    }
                case @"HotelSegment":
                    {
                        AppendHotelSegmentData(segment as HotelSegment, itemArrayNode);
                        break;
                    }
                case @"OtherSegment":
                    {
                        AppendOtherSegmentData(segment as OtherSegment, itemArrayNode);
                        break;
                    }
                default:
                    {
                        throw new ArgumentException("segment is not a supported type");
                    }
            }
        }

        /// <summary>
        /// Appends the air segment data.
        /// </summary>
        /// <param name="airSegment">The air segment.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendAirSegmentData(AirSegment airSegment, XmlNode itemArrayNode)
        {
            itemArrayNode.AddNode(@"EditTypeInd", @"A");

            XmlNode airqualNode = itemArrayNode.AddNode(@"AirQual");
            airqualNode.AddNode(@"StartDt", airSegment.StartDateTime.ToWebServiceDateString());
            airqualNode.AddNode(@"AirV", airSegment.Carrier.Code);
            airqualNode.AddNode(@"StartAirp", airSegment.Origin.Code);
            airqualNode.AddNode(@"EndAirp", airSegment.Destination.Code);
            airqualNode.AddNode(@"FltNum", airSegment.FlightNumber);
            airqualNode.AddNode(@"BIC", airSegment.BookingClass);
        }

        /// <summary>
        /// Appends the car rental segment data.
        /// </summary>
        /// <param name="carSegment">The car segment.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendCarRentalSegmentData(CarRentalSegment carSegment, XmlNode itemArrayNode)
        {
            itemArrayNode.AddNode(@"EditTypeInd", @"C");

            XmlNode carqualNode = itemArrayNode.AddNode(@"CarQual");
            carqualNode.AddNode(@"StartDt", carSegment.StartDateTime.ToWebServiceDateString());
            carqualNode.AddNode(@"Vnd", carSegment.Vendor.Code);
            carqualNode.AddNode(@"Airp", carSegment.Location.Code);
            carqualNode.AddNode(@"Type", carSegment.CarType.ToCode());
        }

        /// <summary>
        /// Appends the hotel segment data.
        /// </summary>
        /// <param name="hotelSegment">The hotel segment.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendHotelSegmentData(HotelSegment hotelSegment, XmlNode itemArrayNode)
        {
            itemArrayNode.AddNode(@"EditTypeInd", @"H");

            XmlNode htlqualNode = itemArrayNode.AddNode(@"HtlQual");

            htlqualNode.AddNode(@"StartDt", hotelSegment.StartDateTime.ToWebServiceDateString());
            htlqualNode.AddNode(@"Vnd", hotelSegment.Vendor.Code);
            htlqualNode.AddNode(@"Airp", hotelSegment.PropertyLocation.Code);
            htlqualNode.AddNode(@"PropNum", hotelSegment.PropertyNumber);
            htlqualNode.AddNode(@"RateCode", hotelSegment.RateCode);
        }

        /// <summary>
        /// Appends the other segment data.
        /// </summary>
        /// <param name="otherSegment">The other segment.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendOtherSegmentData(OtherSegment otherSegment, XmlNode itemArrayNode)
        {
            // An other segment with subtype "HTL" is qualified as a hotel with edit type "H", the
            // same as a HotelSegment; any other subtype gets an empty edit type and only date and
            // vendor.
            if (otherSegment.SegmentSubtype == @"HTL")
            {
                itemArrayNode.AddNode(@"EditTypeInd", @"H");
                XmlNode htlqualNode = itemArrayNode.AddNode(@"HtlQual");
                htlqualNode.AddNode(@"StartDt", otherSegment.StartDateTime.ToWebServiceDateString());
                htlqualNode.AddNode(@"Vnd", otherSegment.VendorCode);
                htlqualNode.AddNode(@"Airp", otherSegment.StartLocation.Code);
                // Property number is 3 to 5 upper-case letters or digits after "/P-", so
                // lower-case text after "/P-" does not match.
                Regex regex = new Regex(@"\/P-[A-Z0-9]{3,5}");
                Match match = regex.Match(otherSegment.Description);
                // When the description has no "/P-" property number, no PropNum is added.
                if (match.Success)
                {
                    string propNum = match.Groups[0].Captures[0].Value.Replace(@"/P-", "");
                    htlqualNode.AddNode(@"PropNum", propNum);
                }
                regex = new Regex(@"\/CD-([a-zA-Z0-9]{1,6})(\+([a-zA-Z0-9]{1,6}))*");
                match = regex.Match(otherSegment.Description);
                //this condition checks if the rateCode has value or not
                if (match.Success)
                {
                    // Group 0 is the first successful group, so this keeps the whole match,
                    // including any "+code" parts, and only drops the "/CD-" prefix. Example:
                    // "/CD-ABC+DEF" gives "ABC+DEF".
                    string rateCode = match.Groups.Cast<Group>().First(x => x.Success).Value.Replace(@"/CD-", "");
                    htlqualNode.AddNode(@"RateCode", rateCode);
                }
            }
            else
            {
                itemArrayNode.AddNode(@"EditTypeInd", "");
                XmlNode othqualNode = itemArrayNode.AddNode(@"OthQual");
                othqualNode.AddNode(@"StartDt", otherSegment.StartDateTime.ToWebServiceDateString());
                othqualNode.AddNode(@"Vnd", otherSegment.VendorCode);
            }
        }

        /// <summary>
        /// Appends the segment selection by fare component.
        /// </summary>
        /// <param name="storePriceNode">The store price node.</param>
        /// <param name="brandMetadata">The brand metadata</param>
        /// <param name="privateFarePcc">The private fare PCC.</param>
        /// <param name="privateFareAccountCode">The private fare account code.</param>
        /// <param name="privateFareContractCode">The private fare contract code.</param>
        /// <param name="includePublishedFares">if set to <c>true</c> [include published fares].</param>
        /// <param name="includeAgencyPrivateFares">if set to <c>true</c> [include agency private fares].</param>
        /// <param name="includeAirlinePrivateFares">if set to <c>true</c> [include airline private fares].</param>
        /// <param name="includeOnlyFaresWithAccountCodeMatch">if set to <c>true</c> [include only fares with account code match].</param>
        /// <param name="gds">The GDS of the PNR creation factory.</param>
        private static void AppendStorePriceSegmentSelectionByFareComponent(XmlNode storePriceNode, List<BrandMetadata> brandMetadata,
                                                                            string privateFarePcc, string privateFareAccountCode,
                                                                            string privateFareContractCode,
                                                                            bool includePublishedFares, bool includeAgencyPrivateFares,
                                                                            bool includeAirlinePrivateFares,
                                                                            bool includeOnlyFaresWithAccountCodeMatch,
                                                                            Gds gds)
        {
            XmlNode segmentSelectionNode = storePriceNode.AddNode(@"SegSelection");
            segmentSelectionNode.AddNode(@"ReqAirVPFs", @"Y");
            XmlNode segmentArrayNode = segmentSelectionNode.AddNode(@"SegRangeAry");

            int? startSegmentNumber = null;
            for (int i = 0; i < brandMetadata.Count; i++)
            {
                // brandMetadata must already be ordered by segment number; adjacency is tested
                // only against the next entry, so an unordered list splits or merges spans
                // wrongly.
                int segmentNumber = brandMetadata.ElementAt(i).SegmentNumber;
                // Segments count as adjacent only when their numbers differ by exactly one, so a
                // gap such as 2 then 4 always ends a fare span even with the same
                // FareInfoReference.
                bool isNextSegment = (brandMetadata.Count != i + 1) && brandMetadata.ElementAt(i + 1).SegmentNumber == brandMetadata.ElementAt(i).SegmentNumber + 1;

                // does the fare continue on the next segment?
                bool isFareContinued = isNextSegment
                    && brandMetadata.ElementAt(i).FareInfoReference != null
                    && brandMetadata.ElementAt(i).FareInfoReference == brandMetadata.ElementAt(i + 1).FareInfoReference;

                if (isFareContinued)
                {
                    // start the fare span if not already started
                    if (startSegmentNumber == null)
                    {
                        // Stores the list index, not the segment number; the closing range maps it
                        // back through brandMetadata, so the span's first segment number is used
                        // as StartSeg.
                        startSegmentNumber = i;
                    }
                    continue;
                }

                // a fare on a single segment
                if (startSegmentNumber == null)
                {
                    AddSegmentSelectionRange(segmentArrayNode, segmentNumber, segmentNumber, string.Empty, privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares, includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds);
                    continue;
                }

                // Closes a span that began at an earlier index. Example: segments 1, 2, 3 share
                // one FareInfoReference and segment 4 has another, giving ranges 01-03 and 04-04.
                AddSegmentSelectionRange(segmentArrayNode, brandMetadata.ElementAt(startSegmentNumber.Value).SegmentNumber, segmentNumber, string.Empty, privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares, includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds);
                // Reset so the next segment starts a new span; without it a later single-segment
                // fare would be emitted as a range from the old start.
                startSegmentNumber = null;
            }

        }

        /// <summary>
        /// Appends the segment selection.
        /// </summary>
        /// <param name="storePriceNode">The store price node.</param>
        /// <param name="segmentNumbers">The segment numbers.</param>
        /// <param name="fareBasisCodes">The fare basis codes.</param>
        /// <param name="privateFarePcc">The private fare PCC.</param>
        /// <param name="privateFareAccountCode">The private fare account code.</param>
        /// <param name="privateFareContractCode">The private fare contract code.</param>
        /// <param name="includePublishedFares">if set to <c>true</c> [include published fares].</param>
        /// <param name="includeAgencyPrivateFares">if set to <c>true</c> [include agency private fares].</param>
        /// <param name="includeAirlinePrivateFares">if set to <c>true</c> [include airline private fares].</param>
        /// <param name="includeOnlyFaresWithAccountCodeMatch">if set to <c>true</c> [include only fares with account code match].</param>
        /// <param name="gds">The GDS of the PNR creation factory.</param>
        /// <param name="SegmentSelection">to avoid dependency</param>
        private static void AppendStorePriceSegmentSelection(XmlNode storePriceNode, Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes,
                                                                string privateFarePcc, string privateFareAccountCode,
                                                                string privateFareContractCode,
                                                                bool includePublishedFares, bool includeAgencyPrivateFares,
                                                                bool includeAirlinePrivateFares,
                                                                bool includeOnlyFaresWithAccountCodeMatch,
                                                                Gds gds,
                                                                bool SegmentSelection)
        {
            // always sort to ensure segments are in subscript n order
            segmentNumbers = new Collection<int>(segmentNumbers.OrderBy(p => p).ToList());

            XmlNode segmentSelectionNode = storePriceNode.AddNode(@"SegSelection");
            segmentSelectionNode.AddNode(@"ReqAirVPFs", @"Y");

            XmlNode segmentArrayNode = segmentSelectionNode.AddNode(@"SegRangeAry");

            // An empty list or one holding 0 asks for a single range 00-00, and any other numbers
            // are ignored.
            if (segmentNumbers.Count == 0 || segmentNumbers.Contains(0))
            {
                AddSegmentSelectionRange(segmentArrayNode, 0, 0, string.Empty, privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares, includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds);
                return;
            }

            // If there are no differences in FareBasis, then do a Store Price on the whole itinerary
            // for speed optimization
            bool continousSegments = (segmentNumbers[segmentNumbers.Count - 1] == segmentNumbers[0] + (segmentNumbers.Count - 1));
            // One range is sent only when no fare basis codes are given; with codes, each segment
            // gets its own range so its code can go with it.
            if (continousSegments && fareBasisCodes == null)
            {
                AddSegmentSelectionRange(segmentArrayNode, segmentNumbers[0], segmentNumbers[segmentNumbers.Count - 1], string.Empty, privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares, includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds);
                return;
            }

            foreach (int segmentIndex in segmentNumbers)
            {
                // set the fare basis code to empty if not available in the dictionary
                string fareBasisCode = (fareBasisCodes != null) && fareBasisCodes.ContainsKey(segmentIndex) ? fareBasisCodes[segmentIndex] : string.Empty;
                AddSegmentSelectionRange(segmentArrayNode, segmentIndex, segmentIndex, fareBasisCode, privateFarePcc, privateFareAccountCode, privateFareContractCode, includePublishedFares, includeAgencyPrivateFares, includeAirlinePrivateFares, includeOnlyFaresWithAccountCodeMatch, gds);
            }
        }

        /// <summary>
        /// Appends the store price associated segment restrictions.
        /// </summary>
        /// <param name="storePriceNode">The store price node.</param>
        /// <param name="segmentNumbers">The segment numbers relating to the fares to price.</param>
        /// <param name="fareBasisCodes">The fare basis codes.</param>
        /// <param name="airFareSearchCriteria">The air fare search criteria.</param>
        /// <param name="brandTiers">The brand tiers.</param>
        /// <param name="gds">The GDS of the PNR creation factory.</param>
        private static void AppendStorePriceAssociatedSegments(XmlNode storePriceNode, Collection<int> segmentNumbers, Dictionary<int, string> fareBasisCodes, AirfareSearchCriteria airFareSearchCriteria, Dictionary<int, string> brandTiers, Gds gds)
        {
            // Private Fares are not supported by this Modifier on Elsavan
            if (gds == Gds.Elsavan)
            {
                return;
            }

            // When the list holds 0, segments are numbered 1, 2, 3 in list order instead of by
            // their own values.
            int segnum = 0;
            if (segmentNumbers.Count > 0)
            {
                foreach (int segmentNumber in segmentNumbers)
                {
                    // This is checked on every pass, so one 0 anywhere in the list switches every
                    // segment to sequential numbering.
                    if (segmentNumbers.Contains(0))
                    {
                        segnum++;
                    }
                    else
                    {
                        segnum = segmentNumber;
                    }
                    XmlNode assocSegmentsNode = storePriceNode.AddNode(@"AssocSegs");
                    XmlNode segmentNumberArrayNode = assocSegmentsNode.AddNode(@"SegNumAry");

                    // Each segment gets its own AssocSegs node, and the fare basis, brand and
                    // private fare modifiers below it are added after that node for the same
                    // segment.
                    segmentNumberArrayNode.AddNode(@"SegNum", segnum.ToString("00", NumberFormatInfo.InvariantInfo));
                    //for one valCarrier multiple segment
                    if (fareBasisCodes != null && fareBasisCodes.Any())
                    {
                        // Lookups use the real segment number even when segnum is sequential, so
                        // codes keyed by segment number still match.
                        string fareBasisCode = (fareBasisCodes != null) && fareBasisCodes.ContainsKey(segmentNumber) ? fareBasisCodes[segmentNumber] : string.Empty;
                        BookingFileCreationHelper.AddFareBasisNode(storePriceNode, fareBasisCode);
                    }
                    string brandTier = (brandTiers != null) && brandTiers.ContainsKey(segmentNumber) ? brandTiers[segmentNumber] : string.Empty;
                    if (!string.IsNullOrEmpty(brandTier))
                    {
                        XmlNode priceByBrandNode = storePriceNode.AddNode(@"PriceByBrand");
                        priceByBrandNode.AddNode(@"PricebyBrandModifier", brandTier);
                    }
                    // Added once per segment, so several segments produce several PFMod nodes.
                    AddPFModNode(storePriceNode, airFareSearchCriteria);
                }
            }
        }

        /// <summary>
        /// Adds the segment selection range.
        /// </summary>
        /// <param name="segmentArrayNode">The segment array node.</param>
        /// <param name="fromSegmentNumber">From segment number.</param>
        /// <param name="toSegmentNumber">To segment number.</param>
        /// <param name="fareBasisCode">The fare basis code.</param>
        /// <param name="privateFarePcc">The private fare PCC.</param>
        /// <param name="privateFareAccountCode">The private fare account code.</param>
        /// <param name="privateFareContractCode">The private fare contract code.</param>
        /// <param name="includePublishedFares">if set to <c>true</c> [include published fares].</param>
        /// <param name="includeAgencyPrivateFares">if set to <c>true</c> [include agency private fares].</param>
        /// <param name="includeAirlinePrivateFares">if set to <c>true</c> [include airline private fares].</param>
        /// <param name="includeOnlyFaresWithAccountCodeMatch">if set to <c>true</c> [include only fares with account code match].</param>
        /// <param name="gds">The gds.</param>
        private static void AddSegmentSelectionRange(XmlNode segmentArrayNode, int fromSegmentNumber, int toSegmentNumber, string fareBasisCode, string privateFarePcc, string privateFareAccountCode, string privateFareContractCode, bool includePublishedFares, bool includeAgencyPrivateFares, bool includeAirlinePrivateFares, bool includeOnlyFaresWithAccountCodeMatch, Gds gds)
        {
            // Segment numbers are padded to two digits with invariant culture. Example: 3 gives
            // "03".
            const string SegmentDigitFormat = "00";
            IFormatProvider formatProvider = NumberFormatInfo.InvariantInfo;

            XmlNode segmentRangeNode = segmentArrayNode.AddNode(@"SegRange");
            segmentRangeNode.AddNode(@"StartSeg", fromSegmentNumber.ToString(SegmentDigitFormat, formatProvider));
            segmentRangeNode.AddNode(@"EndSeg", toSegmentNumber.ToString(SegmentDigitFormat, formatProvider));

            // Either private fare flag sets fare type P with a PFQual block; published-only
            // requests get N.
            if (includeAgencyPrivateFares | includeAirlinePrivateFares)
            {
                segmentRangeNode.AddNode(@"FareType", @"P");

                XmlNode privateFareQualifierNode = segmentRangeNode.AddNode(@"PFQual");
                //Elsavan willbe sending published fare then we will lose private fares
                AddPrivateFareRestrictions(privateFareQualifierNode, privateFarePcc,
                                            privateFareAccountCode, privateFareContractCode,
                                            includePublishedFares,
                                            includeAgencyPrivateFares,
                                            includeAirlinePrivateFares,
                                            includeOnlyFaresWithAccountCodeMatch, gds);
            }
            else
            {
                segmentRangeNode.AddNode(@"FareType", @"N");
            }
        }

        /// <summary>
        /// Adds the fare basis node.
        /// </summary>
        /// <param name="storePriceNode">The store price node.</param>
        /// <param name="fareBasis">The fare basis.</param>
        private static void AddFareBasisNode(XmlNode storePriceNode, string fareBasis)
        {
            // An empty or null fare basis adds no FICMod node at all.
            if (!string.IsNullOrEmpty(fareBasis))
            {
                XmlNode ficModNode = storePriceNode.AddNode(@"FICMod");
                ficModNode.AddNode(@"FIC", fareBasis);
            }
        }

        /// <summary>
        /// Adds the PF mode node.
        /// </summary>
        /// <param name="storePriceNode">The store price node.</param>
        /// <param name="airFareSearchCriteria">The air fare search criteria.</param>
        private static void AddPFModNode(XmlNode storePriceNode, AirfareSearchCriteria airFareSearchCriteria)
        {
            // Without an account code no PFMod is sent, even when a PCC is set.
            if (!string.IsNullOrEmpty(airFareSearchCriteria.PrivateFareAccountCode))
            {
                XmlNode pfModNode = storePriceNode.AddNode(@"PFMod");
                if (!string.IsNullOrEmpty(airFareSearchCriteria.PrivateFarePcc))
                {
                    pfModNode.AddNode(@"PCC", airFareSearchCriteria.PrivateFarePcc);
                }
                pfModNode.AddNode(@"Acct", airFareSearchCriteria.PrivateFareAccountCode);
                pfModNode.AddNode(@"Contract", airFareSearchCriteria.PrivateFareContractCode);

                // An account code match takes precedence; type P is sent only when neither
                // published nor only-normal fares are wanted, and otherwise no PFType is sent.
                if (airFareSearchCriteria.IncludeOnlyFaresWithAccountCodeMatch)
                {
                    pfModNode.AddNode(@"PFType", @"Q");
                }
                else if (!airFareSearchCriteria.IncludePublishedFares && !airFareSearchCriteria.IncludeOnlyNormalFares)
                {
                    pfModNode.AddNode(@"PFType", @"P");
                }
            }
        }

        /// <summary>
        /// Adds the doc prod fare type node.
        /// </summary>
        /// <param name="storePriceNode">The store price node.</param>
        /// <param name="airFareSearchCriteria">The air fare search criteria.</param>
        private static void AddDocProdFareTypeNode(XmlNode storePriceNode, AirfareSearchCriteria airFareSearchCriteria)
        {
            // The DocProdFareType node is always added, but its Type child only when a type is
            // found.
            XmlNode docProdFareTypeNode = storePriceNode.AddNode(@"DocProdFareType");
            string type = string.Empty;
            // Published fares win: with private fares they give I, alone they give N. The later
            // checks all require published and net-only to be off, so they never override this.
            if (airFareSearchCriteria.IncludePublishedFares)
            {
                if (airFareSearchCriteria.IncludeAgencyPrivateFares || airFareSearchCriteria.IncludeAirlinePrivateFares)
                {
                    type = "I";
                }
                else
                {
                    type = "N";
                }
            }
            else if (airFareSearchCriteria.IncludeNetFaresOnly)
            {
                type = "C";
            }
            // The last three checks cover private fares alone: both kinds give P, agency only
            // gives G and airline only gives A. With no flags set, no Type is written.
            if (airFareSearchCriteria.IncludeAgencyPrivateFares
                && airFareSearchCriteria.IncludeAirlinePrivateFares
                && !airFareSearchCriteria.IncludePublishedFares
                && !airFareSearchCriteria.IncludeNetFaresOnly)
            {
                type = "P";
            }

            if (airFareSearchCriteria.IncludeAgencyPrivateFares
                && !airFareSearchCriteria.IncludeAirlinePrivateFares
                && !airFareSearchCriteria.IncludePublishedFares
                && !airFareSearchCriteria.IncludeNetFaresOnly)
            {
                type = "G";
            }
            if (!airFareSearchCriteria.IncludeAgencyPrivateFares
                && airFareSearchCriteria.IncludeAirlinePrivateFares
                && !airFareSearchCriteria.IncludePublishedFares
                && !airFareSearchCriteria.IncludeNetFaresOnly)
            {
                type = "A";
            }
            if (!string.IsNullOrEmpty(type))
            {
                docProdFareTypeNode.AddNode(@"Type", type);
            }

        }

        /// <summary>
        /// Formats the custom rule error message.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="somCharacter">The som character.</param>
        /// <param name="tabStopCharacter">The tab stop character.</param>
        /// <returns>The formatted error message.</returns>
        private static string FormatCustomRuleMessage(XmlNode errorMessage, string somCharacter, string tabStopCharacter)
        {
            string errorString = errorMessage.InnerText;
            int indexOfNextLine;
            // Each start marker, except the first, gets a tab stop inserted before it, and one tab
            // stop is appended at the end.
            for (int index = errorString.IndexOf(somCharacter, StringComparison.InvariantCultureIgnoreCase); index >= 0; index = indexOfNextLine)
            {
                indexOfNextLine = errorString.IndexOf(somCharacter, index + 1, StringComparison.InvariantCultureIgnoreCase);
                if (indexOfNextLine >= 0)
                {
                    errorString = errorString.Insert(indexOfNextLine, tabStopCharacter);
                    // Step past the inserted tab stop so the next search starts after the same
                    // marker and does not find it again.
                    indexOfNextLine++;
                }
                else
                {
                    // Happens only for the last marker; the loop then ends because indexOfNextLine
                    // is negative. Text with no marker is returned unchanged.
                    errorString += tabStopCharacter;
                }
            }
            return errorString;
        }

        /// <summary>
        /// Process Hotel Passive Sell Modifiers
        /// </summary>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <param name="bookingParameters">Hotel Specific parameters.</param>
        /// <param name="passiveSegmentSellModsNode">The passive segment sell mods node.</param>
        /// <param name="isApolloMode">If it is in Adapter mode for Apollo.</param>
        private static void ProcessHotelPassiveSellModifiers(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, XmlNode passiveSegmentSellModsNode, bool isApolloMode)
        {
            HotelProperty hotelProperty = hotelRoom.HotelProperty;
            XmlNode passiveSegment;

            // Each field that has a value becomes its own freeform request, in this fixed order;
            // empty fields add nothing.
            if (!string.IsNullOrEmpty(hotelProperty.PropertyIdentifier))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"P");
                passiveSegment.AddNode(@"Text", hotelProperty.PropertyIdentifier);
            }

            if (!string.IsNullOrEmpty(hotelProperty.LongName))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"H");
                passiveSegment.AddNode(@"Text", hotelProperty.LongName);
            }

            if (!string.IsNullOrEmpty(hotelRoom.RateCode))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"R");
                passiveSegment.AddNode(@"Text", hotelRoom.RateCode);
            }
            string rateQuote = GetHotelPassiveSellRateQuote(hotelProperty);
            if (!string.IsNullOrEmpty(rateQuote))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                // Standard mode falls back to "RQ", while the status-AK text falls back to "RT".
                string rateIndicator = bookingParameters.RateQuoteIndicator ?? "RQ";

                passiveSegment.AddNode(@"PropAddrInd", rateIndicator);
                passiveSegment.AddNode(@"Text", rateQuote);
                // In Apollo mode the rate quote is sent twice: once with its indicator and once as
                // "indicator-quote" text under a blank indicator.
                if (isApolloMode)
                {
                    // Apollo requires the Rate Quote to appear in a separate passive segment with a blank yellow segment indicator.
                    XmlNode passiveSegmentApollo = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                    passiveSegmentApollo.AddNode(@"PropAddrInd", @"  ");
                    passiveSegmentApollo.AddNode(@"Text", string.Format("{0}-{1}", rateIndicator, rateQuote));
                }
            }

            if (!string.IsNullOrEmpty(bookingParameters.ConfirmationNumber))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"CF");
                passiveSegment.AddNode(@"Text", bookingParameters.ConfirmationNumber);
            }

            if (!string.IsNullOrEmpty(hotelProperty.Address))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"W");
                passiveSegment.AddNode(@"Text", hotelProperty.Address);
            }

            if (!string.IsNullOrEmpty(bookingParameters.BookingReason))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"BC");
                passiveSegment.AddNode(@"Text", bookingParameters.BookingReason);
            }

            if (!string.IsNullOrEmpty(bookingParameters.SpecialServiceRequest))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"SI");
                passiveSegment.AddNode(@"Text", bookingParameters.SpecialServiceRequest);
            }

            string passengerName = GetHotelPassiveSellPassengerName(bookingParameters);
            if (!string.IsNullOrEmpty(passengerName))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"NM");
                passiveSegment.AddNode(@"Text", passengerName);
            }

            string guarantee = GetHotelPassiveSellGuarantee(bookingParameters);
            if (!string.IsNullOrEmpty(guarantee))
            {
                passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
                passiveSegment.AddNode(@"PropAddrInd", @"G");
                passiveSegment.AddNode(@"Text", guarantee);
            }
        }

        /// <summary>
        /// Process Hotel Passive Sell Modifiers in Status-AK
        /// </summary>
        /// <param name="hotelRoom">Hotel room</param>
        /// <param name="bookingParameters">Hotel specific parameters which me place in the PNR</param>
        /// <param name="passiveSegmentSellModsNode">Xml node of passive segment sell</param>
        private static void ProcessHotelPassiveSellModifiersInStatusAK(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, XmlNode passiveSegmentSellModsNode)
        {
            HotelProperty hotelProperty = hotelRoom.HotelProperty;

            // Every field goes into one freeform text joined by "/XX-" prefixes. The rate code
            // comes first with no prefix, so an empty rate code starts the text with "/".
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(hotelRoom.RateCode))
            {
                sb.Append(hotelRoom.RateCode);
            }
            if (!string.IsNullOrEmpty(hotelProperty.PropertyIdentifier))
            {
                sb.Append("/P-");
                sb.Append(hotelProperty.PropertyIdentifier);
            }

            if (!string.IsNullOrEmpty(hotelProperty.LongName))
            {
                sb.Append("/H-");
                sb.Append(hotelProperty.LongName);
            }

            string rateQuote = GetHotelPassiveSellRateQuote(hotelProperty);

            if (!string.IsNullOrEmpty(rateQuote))
            {
                string rateIndicator = bookingParameters.RateQuoteIndicator ?? "RT";

                sb.AppendFormat("/{0}-", rateIndicator);
                sb.Append(rateQuote);
            }

            if (!string.IsNullOrEmpty(bookingParameters.ConfirmationNumber))
            {
                sb.Append("/CF-");
                sb.Append(bookingParameters.ConfirmationNumber);
            }

            if (!string.IsNullOrEmpty(hotelProperty.Address))
            {
                sb.Append("/W-");
                sb.Append(hotelProperty.Address);
            }

            if (!string.IsNullOrEmpty(bookingParameters.BookingReason))
            {
                sb.Append("/BC-");
                sb.Append(bookingParameters.BookingReason);
            }

            if (!string.IsNullOrEmpty(bookingParameters.SpecialServiceRequest))
            {
                sb.Append("/SI-");
                sb.Append(bookingParameters.SpecialServiceRequest);
            }

            string passengerName = GetHotelPassiveSellPassengerName(bookingParameters);
            if (!string.IsNullOrEmpty(passengerName))
            {
                sb.Append("/NM-");
                sb.Append(passengerName);
            }

            string guarantee = GetHotelPassiveSellGuarantee(bookingParameters);
            if (!string.IsNullOrEmpty(guarantee))
            {
                sb.Append("/G-");
                sb.Append(guarantee);
            }

            // One freeform request is always added, even when every field is empty and the text is
            // blank.
            XmlNode passiveSegment = passiveSegmentSellModsNode.AddNode(@"PassiveSegmentSellFreeformRequest");
            passiveSegment.AddNode(@"Text", sb.ToString());
        }

        /// <summary>
        /// Get the hotel passive sell rate information
        /// </summary>
        /// <param name="hotelProperty">Hotel property</param>
        /// <returns>Hotel passive sell rate quote string</returns>
        private static string GetHotelPassiveSellRateQuote(HotelProperty hotelProperty)
        {
            string rateQuote = string.Empty;

            // double.MinValue means no maximum rate, so no quote is made.
            if (hotelProperty.MaximumRate > double.MinValue)
            {
                // The currency code goes before the amount with no separator when a currency is
                // set.
                rateQuote = hotelProperty.Currency != null ? string.Concat(hotelProperty.Currency.Code, hotelProperty.MaximumRate.ToStringWithPoint()) : hotelProperty.MaximumRate.ToStringWithPoint();
            }

            return rateQuote;
        }

        /// <summary>
        /// Get the hotel passive sell passenger name(s)
        /// </summary>
        /// <param name="bookingParameters">Hotel specific parameters</param>
        /// <returns>Passenger name(s)</returns>
        private static string GetHotelPassiveSellPassengerName(HotelBookingParameters bookingParameters)
        {
            string passengerName = string.Empty;

            // Last name comes first, with a space only when both names are present. Example:
            // "SMITH JOHN".
            if(!string.IsNullOrEmpty(bookingParameters.FirstName) || !string.IsNullOrEmpty(bookingParameters.LastName))
            {
                passengerName = bookingParameters.LastName ?? string.Empty;
                passengerName = passengerName + (!string.IsNullOrEmpty(bookingParameters.LastName) && !string.IsNullOrEmpty(bookingParameters.FirstName) ? " " : string.Empty);
                passengerName = passengerName + (bookingParameters.FirstName ?? string.Empty);
            }

            return passengerName;
        }

        /// <summary>
        /// Get the hotel passive sell guarantee information
        /// NB - Don't mask any credit card information here as ChainPMSCreditCardsMask will do the job if necessary
        /// </summary>
        /// <param name="bookingParameters">Hotel specific parameters</param>
        /// <returns>Guarantee information</returns>
        private static string GetHotelPassiveSellGuarantee(HotelBookingParameters bookingParameters)
        {
            string guarantee = string.Empty;

            if (!string.IsNullOrEmpty(bookingParameters.GuaranteeText)
                || bookingParameters.CreditCardForGuarantee != null
                || bookingParameters.CreditCardForDeposit != null
                || bookingParameters.CreditCardForAdvancePayment != null)
            {
                // Only the first source that is present is used: guarantee text, then guarantee
                // card, then deposit card with "DPST", then advance payment card with "PAY".
                if (!string.IsNullOrEmpty(bookingParameters.GuaranteeText))
                {
                    guarantee = bookingParameters.GuaranteeText;
                }
                else if (bookingParameters.CreditCardForGuarantee != null)
                {
                    guarantee = bookingParameters.CreditCardForGuarantee.CreditCardSellText;
                }
                else if (bookingParameters.CreditCardForDeposit != null)
                {
                    guarantee = "DPST" + bookingParameters.CreditCardForDeposit.CreditCardSellText;
                }
                else if (bookingParameters.CreditCardForAdvancePayment != null)
                {
                    guarantee = "PAY" + bookingParameters.CreditCardForAdvancePayment.CreditCardSellText;
                }
            }
            return guarantee;
        }
        #endregion
    }
}
