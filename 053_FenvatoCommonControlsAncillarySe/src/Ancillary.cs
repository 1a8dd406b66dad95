/*
 * Models one ancillary service in the ancillary control: its codes, texts and images, plus a list
 * of BaggageOptionalServiceInfo price tiers from which it derives quantity limits, costs and
 * display strings. GetMinimumQuantity and GetMaximumQuantity read the whole tier list.
 * CalculateTotalCost and PriceRangeDescription instead work on a filtered copy ordered by
 * MinRange, built on first use and then kept in _applicableBaggageOptionalService.
 * ConstructBaggageRangeDescription turns prepaid and chargeable tiers into a price span string,
 * which NameWithBaggageRangeDescription and the embargo text reuse. BaggageOptionalService must be
 * set before these members read it, or the LINQ calls on it throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Fenvato.Common.Controls.AncillaryServices.DataModel;
using Fenvato.Common.Controls.AncillaryServices.Properties;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    ///     Helps to create the instance of the <see cref="Ancillary" /> class, which can be used in the ancillary control.
    /// </summary>
    public class Ancillary
    {
        public const string BaggagePassengerCode = "PP";
        /// <summary>
        /// Fallback bounds. 1 and 99 apply to ordinary tiers, and 99 also caps a chargeable tier's
        /// capacity. 0 and 1 apply to flight-type items and to the ACH flow when no tier sets a
        /// bound.
        /// </summary>
        private const int DefaultMinRange = 1;
        private const int DefaultMaxRange = 99;
        private const int DefaultFlightTypeAncillaryMinRange = 0;
        private const int DefaultFlightTypeAncillaryMaxRange = 1;
        private const int DefaultMinRangeACH = 0;
        private const int DefaultMaxRangeACH = 1;
        /// <summary>
        /// Cache for GetApplicableBaggageOptionalServiceInfos. It is filled on the first call and
        /// never cleared, so assigning BaggageOptionalService later does not change the tiers used
        /// for cost and price descriptions.
        /// </summary>
        private List<BaggageOptionalServiceInfo> _applicableBaggageOptionalService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Ancillary" /> class.
        /// </summary>
        /// <param name="groupCode">Specifies the group code.</param>
        /// <param name="code">Specifies the code.</param>
        /// <param name="description1">Specifies the description 1.</param>
        /// <param name="description2">Specifies the description 2.</param>
        /// <param name="name">Specifies the name.</param>
        /// <param name="url">Specifies the url.</param>
        /// <param name="details">Details about the Ancillary.</param>
        /// <param name="ancillaryImage">The booked ancillary image.</param>
        /// <param name="ancillaryImageSelected">Ancillary image selected.</param>
        /// <param name="isRequiredForAllTravelers">Is ancillary required for all travelers.</param>
        /// <param name="supplierCode">Supplier Code</param>
        public Ancillary(string groupCode, string code, string description1, string description2, string name, string url,
            string details, BitmapImage ancillaryImage, BitmapImage ancillaryImageSelected, bool isRequiredForAllTravelers,
            string supplierCode)
        {
            // Code and both descriptions fall back to an empty string when null; group code, name,
            // url, details and supplier code are stored as given and may stay null.
            GroupCode = groupCode;
            Code = code ?? string.Empty;
            Description1 = description1 ?? string.Empty;
            Description2 = description2 ?? string.Empty;
            Name = name;
            Url = url;
            Details = details;
            IsRequiredForAllTravelers = isRequiredForAllTravelers;
            AncillaryImage = ancillaryImage;
            AncillaryImageSelected = ancillaryImageSelected;
            SupplierCode = supplierCode;
        }

        /// <summary>
        ///     Gets the group code.
        /// </summary>
        /// <value>GroupCode.</value>
        public string GroupCode { get; private set; }

        /// <summary>
        ///     Gets the code.
        /// </summary>
        /// <value>Code.</value>
        public string Code { get; private set; }


        /// <summary>
        ///     Gets the description1.
        /// </summary>
        /// <value>Description1.</value>
        public string Description1 { get; private set; }

        /// <summary>
        ///     Gets the description2.
        /// </summary>
        /// <value>Description2.</value>
        public string Description2 { get; private set; }

        /// <summary>
        ///     Gets the name.
        /// </summary>
        /// <value>Name.</value>
        public string Name { get; private set; }

        /// <summary>
        ///     Gets the name combined with the baggage range description.
        /// </summary>
        /// <value>Name.</value>
        public string NameWithBaggageRangeDescription
        {
            get
            {
                // Computed on every read. The empty fee type keeps the weight or piece suffix off,
                // so the result is the name, then " : " and the price span, or the bare name when
                // there is no span.
                var rangeDescription = ConstructBaggageRangeDescription(string.Empty);

                return Name + (string.IsNullOrEmpty(rangeDescription) ? string.Empty : " : " + rangeDescription);
            }
        }

        /// <summary>
        /// The embargo details.
        /// </summary>
        public Embargo EmbargoInfo { get; set; }

        /// <summary>
        /// Gets the Ancillary Image for the control.
        /// </summary>
        /// <value>The Image.</value>
        public BitmapImage AncillaryImage { get; private set; }

        /// <summary>
        /// Gets the Ancillary Image Selected for the control.
        /// </summary>
        /// <value>The Image.</value>
        public BitmapImage AncillaryImageSelected { get; private set; }

        /// <summary>
        ///     Gets the url.
        /// </summary>
        /// <value>url.</value>
        public string Url { get; set; }

        /// <summary>
        ///     Gets the details.
        /// </summary>
        /// <value>Details.</value>
        public string Details { get; set; }

        /// <summary>
        ///     Gets the price range description.
        /// </summary>
        public string PriceRangeDescription
        {
            // Rebuilt on each read from the current group code, tiers, embargo info and
            // IsRequiredForAllTravelers.
            get { return ConstructPriceRangeDescription(); }
        }

        /// <summary>
        ///     Gets or sets the BaggageOptionalServiceInfo.
        /// </summary>
        public List<BaggageOptionalServiceInfo> BaggageOptionalService { get; set; }

        /// <summary>
        /// Gets or sets the EMD associated item type.
        /// </summary>
        public string EMDAssociatedItemType { get; set; }

        /// <summary>
        /// Gets a value indicating whether ancillary is required to be purchased for all travelers.
        /// </summary>
        public bool IsRequiredForAllTravelers { get; private set; }

        /// <summary>
        /// Gets the SupplierCode
        /// </summary>
        public string SupplierCode { get; private set; }

        /// <summary>
        ///     The method returns minimum quantity, which the user should enter for a control.
        /// </summary>
        /// <param name="isAch">Indicates if ancillary is of ACH flow.</param>
        /// <returns>The Minimum quantity.</returns>
        public int GetMinimumQuantity(bool isAch)
        {
            // Flight-type items allow a quantity of zero whatever the tiers say.
            if (!string.IsNullOrEmpty(EMDAssociatedItemType) && EMDAssociatedItemType == "Flight")
            {
                return DefaultFlightTypeAncillaryMinRange;
            }

            // Min over nullable values skips nulls and returns null when the list is empty or no
            // tier sets MinRange; the ACH flow then falls back to 0 and others to 1. Example:
            // tiers with MinRange 2 and 4 give 2.
            var minimumRange = BaggageOptionalService.Min(x => x.MinRange);

            return minimumRange ?? (isAch ? DefaultMinRangeACH : DefaultMinRange);
        }
        /// <summary>
        ///     The method returns maximum quantity, which the user can enter for a control.
        /// </summary>
        /// <param name="isAch">Indicates if ancillary is of ACH flow.</param>
        /// <returns>The Maximum quantity.</returns>
        public int GetMaximumQuantity(bool isAch)
        {
            // Flight-type items cap the quantity at one.
            if (!string.IsNullOrEmpty(EMDAssociatedItemType) && EMDAssociatedItemType == "Flight")
            {
                return DefaultFlightTypeAncillaryMaxRange;
            }

            int? max = BaggageOptionalService.Max(x => x.MaxRange);
            // minRange is the largest MinRange, not the smallest. With tiers 1-2 and 3-5 the check
            // compares 5 with 3 and returns 5. A largest MaxRange below the largest MinRange, or
            // no MaxRange or MinRange on any tier, gives the default: 1 for ACH, 99 otherwise.
            int? minRange = BaggageOptionalService.Max(x => x.MinRange);
            if ((!max.HasValue || !minRange.HasValue) || (max < minRange))
            {
                return Convert.ToInt32(isAch ? DefaultMaxRangeACH : DefaultMaxRange);
            }

            return max.Value;
        }

        /// <summary>
        ///     Calculates the total cost for ancillary.
        /// </summary>
        /// <param name="totalQuantity">Specifies totalQuantity.</param>
        /// <param name="costPer">Specifies costPer.</param>
        /// <returns>The total cost for ancillary item.</returns>
        public double CalculateTotalCost(int totalQuantity, double costPer)
        {
            // A zero quantity costs nothing and skips the tier walk.
            if (totalQuantity == 0)
            {
                return 0;
            }

            var totalCost = 0.0;
            // Tiers come sorted by MinRange, so lower tiers are charged first; when both prepaid
            // and chargeable tiers exist, only the prepaid ones are walked.
            var baggageOptionalServiceInfo = GetApplicableBaggageOptionalServiceInfos();
            var consumedQuantity = 0;
            var bookedQuantity = 0;
            foreach (var serviceInfo in baggageOptionalServiceInfo)
            {
                // Once the quantity charged so far covers the requested quantity, the
                // remaining tiers are skipped.
                if (consumedQuantity != 0 && consumedQuantity >= totalQuantity)
                {
                    continue;
                }

                // Missing bounds default to 1 and 99 before the tier size is taken.
                var existingMinRange = serviceInfo.MinRange.HasValue ? serviceInfo.MinRange.Value : DefaultMinRange;
                var existingMaxRange = serviceInfo.MaxRange.HasValue ? serviceInfo.MaxRange.Value : DefaultMaxRange;
                var rangeSize = 0;
                // A tier whose bounds are equal counts as that many units, so 2-2 has size 2. Any
                // other tier counts its inclusive span, so 3-5 has size 3.
                if (existingMinRange > 0 && existingMaxRange > 0 && existingMinRange == existingMaxRange)
                {
                    rangeSize = existingMinRange;
                }
                else
                {
                    rangeSize = existingMaxRange - existingMinRange + 1;
                }

                // A chargeable baggage tier gets a new range: it starts at 0 and ends at its
                // Quantity plus BookedQuantity, capped at 99. A capacity of 3 therefore gives 0-3
                // whatever MinRange and MaxRange say.
                var totalRangeSize = Convert.ToInt32(serviceInfo.Quantity) + Convert.ToInt32(serviceInfo.BookedQuantity);
                existingMinRange = serviceInfo.AssociatedType == "Chargeable Baggage" ? 0 : existingMinRange;
                existingMaxRange = serviceInfo.AssociatedType == "Chargeable Baggage"
                    ? totalRangeSize > DefaultMaxRange ? DefaultMaxRange : totalRangeSize
                    : existingMaxRange;
                // These three checks set bookedQuantity from where the total falls against the
                // tier bounds. A non-chargeable tier books the inclusive part of its span that the
                // total reaches, or 0 below it. A chargeable tier, starting at 0, books the whole
                // total.
                if (totalQuantity < existingMinRange)
                {
                    bookedQuantity = 0;
                }

                if (totalQuantity >= existingMinRange && totalQuantity <= existingMaxRange)
                {
                    bookedQuantity = serviceInfo.AssociatedType == "Chargeable Baggage"
                        ? totalQuantity - existingMinRange
                        : totalQuantity - existingMinRange + 1;
                }

                if (totalQuantity > existingMaxRange)
                {
                    bookedQuantity = serviceInfo.AssociatedType == "Chargeable Baggage"
                        ? totalQuantity - existingMinRange
                        : existingMaxRange - existingMinRange + 1;
                }

                // A tier never charges more than its size; otherwise chargeable baggage, booked
                // from zero, adds only the part not yet charged by earlier tiers, and any other
                // tier adds what it booked.
                var quantity = rangeSize < bookedQuantity ? rangeSize : serviceInfo.AssociatedType == "Chargeable Baggage" ? bookedQuantity - consumedQuantity : bookedQuantity;
                // Example with two non-chargeable tiers, 1-2 at 10 and 3-5 at 8, and a total of 4.
                // The first tier books 2 and adds 20. The second books 4-3+1 = 2 and adds 16,
                // giving 36, and consumedQuantity reaches 4.
                totalCost += serviceInfo.Price * quantity;
                consumedQuantity += quantity;
            }

            // When the tiers yield no cost, for example with no applicable tiers or all prices
            // zero, the flat costPer is used instead, so 3 units at 12.5 give 37.5.
            return totalCost == 0 ? totalQuantity * costPer : totalCost;
        }

        /// <summary>
        ///     Constructs the baggage range description.
        /// </summary>
        /// <param name="feeApplicationType">
        ///     string feeApplicationType
        /// </param>
        /// <returns>
        ///     Range string.
        /// </returns>
        public string ConstructBaggageRangeDescription(string feeApplicationType)
        {
            var priceRange = string.Empty;
            // Prepaid tiers sorted by price form the first part, with the fee suffix added when
            // feeApplicationType is set. Tiers whose AssociatedType is null are left out of both
            // parts.
            var prepaidBaggageServices =
                BaggageOptionalService.Where(f => f.AssociatedType != null && f.AssociatedType.Equals("Prepaid Baggage"))
                    .OrderBy(x => x.Price);

            priceRange = ConstructPriceRangeString(feeApplicationType, priceRange, prepaidBaggageServices);

            // Chargeable tiers add a second span. It goes in parentheses after the prepaid part,
            // or stands alone when that part is empty, giving for example prepaid-span code /
            // Piece ( chargeable-span code ).
            var chargableBaggageServices =
                BaggageOptionalService.Where(f => f.AssociatedType != null && f.AssociatedType.Equals("Chargeable Baggage"))
                    .OrderBy(x => x.Price);

            priceRange = ConstructChargableBaggageServices(priceRange, chargableBaggageServices);
            return priceRange;
        }

        private static string ConstructChargableBaggageServices(string priceRangeString,
            IOrderedEnumerable<BaggageOptionalServiceInfo> chargableBaggageServices)
        {
            // The lowest and highest price come from the first and last of the price-ordered
            // tiers. One value is shown when they match, otherwise a min-max span. Both are
            // formatted with ApplicationManager.Currency but labelled with the first tier's
            // CurrencyCode.
            if (chargableBaggageServices.Any())
            {
                var firstChargableBaggageInfo = chargableBaggageServices.FirstOrDefault();
                var lastChargableBaggageInfo = chargableBaggageServices.LastOrDefault();

                if (firstChargableBaggageInfo != null && lastChargableBaggageInfo != null)
                {
                    var min = firstChargableBaggageInfo.Price.ToCurrencyFormat(ApplicationManager.Currency);
                    var max = lastChargableBaggageInfo.Price.ToCurrencyFormat(ApplicationManager.Currency);

                    var priceChargableBaggageString = firstChargableBaggageInfo.Price == lastChargableBaggageInfo.Price
                        ? $"{min} {firstChargableBaggageInfo.CurrencyCode}"
                        : $"{min}-{max} {firstChargableBaggageInfo.CurrencyCode}";

                    priceRangeString = !string.IsNullOrEmpty(priceRangeString)
                       ? priceRangeString + " ( " + priceChargableBaggageString + " )"
                       : priceRangeString += priceChargableBaggageString;
                }
            }

            return priceRangeString?.Trim();
        }

        /// <summary>
        /// Uses the same span rule as the chargeable part, but replaces priceRangeString rather
        /// than appending to it. The fee suffix step still runs when no prepaid tier exists, and
        /// then leaves the empty string empty.
        /// </summary>
        private static string ConstructPriceRangeString(string feeApplicationType, string priceRangeString,
                    IOrderedEnumerable<BaggageOptionalServiceInfo> prepaidBaggageServices)
        {
            if (prepaidBaggageServices.Any())
            {
                var firstPrepaidBaggageInfo = prepaidBaggageServices.FirstOrDefault();
                var lastPrepaidBaggageInfo = prepaidBaggageServices.LastOrDefault();

                if (firstPrepaidBaggageInfo != null && lastPrepaidBaggageInfo != null)
                {
                    var min = firstPrepaidBaggageInfo.Price.ToCurrencyFormat(ApplicationManager.Currency);
                    var max = lastPrepaidBaggageInfo.Price.ToCurrencyFormat(ApplicationManager.Currency);

                    priceRangeString = firstPrepaidBaggageInfo.Price == lastPrepaidBaggageInfo.Price
                        ? $"{min} {firstPrepaidBaggageInfo.CurrencyCode}"
                        : $"{min}-{max} {firstPrepaidBaggageInfo.CurrencyCode}";
                }
            }

            priceRangeString = SetFeeApplication(feeApplicationType, priceRangeString);
            return priceRangeString;
        }

        private static string SetFeeApplication(string feeApplicationType, string priceRangeString)
        {
            if (!string.IsNullOrEmpty(feeApplicationType))
            {
                // Any non-empty type other than Per5KG and Per1KG is shown as Piece.
                var feeApplicationDescription = feeApplicationType == "Per5KG" ? "5 kg" :
                                            feeApplicationType == "Per1KG" ? "1 kg" :
                                            "Piece";

                // The suffix is added only to a non-empty span, for example span / 5 kg.
                if (!string.IsNullOrEmpty(priceRangeString))
                {
                    priceRangeString = priceRangeString + " / " + feeApplicationDescription;
                }
            }

            return priceRangeString;
        }

        private string ConstructPriceRangeDescription()
        {
            // Baggage and pet groups with a prepaid or chargeable tier get a multi-line price
            // table and a max quantity line. Every other ancillary gets the tab-indented
            // all-passengers resource text when IsRequiredForAllTravelers is set, or an empty
            // string.
            if (IsBaggageOrPetTypePrepaidOrChargeable())
            {
                var optionalServiceInfos = GetApplicableBaggageOptionalServiceInfos();
                var firstBaggageInfo = optionalServiceInfos.Any() ? optionalServiceInfos.First() : null;

                if (firstBaggageInfo == null)
                {
                    return string.Empty;
                }

                string priceRangeDescription;

                // Embargo text replaces the table: the heading and price span are followed by the
                // embargo lines, and no max quantity line is added.
                if (EmbargoInfo != null && EmbargoInfo.EmbargoTextInfo.Any())
                {
                    return SetPriceRangeDescriptionFromFirstBaggageInfo(firstBaggageInfo, out priceRangeDescription);
                }

                // Only the first tier's fee type picks the layout. A weight-based first tier shows
                // just its own price; any other first tier leads to one line per tier.
                if (firstBaggageInfo.FeeApplicationType == "Per5KG" || firstBaggageInfo.FeeApplicationType == "Per1KG")
                {
                    priceRangeDescription = SetPriceRangeDescriptionFromFeeApplicationType(firstBaggageInfo);
                }
                else
                {
                    priceRangeDescription = SetPriceRangeDescription(optionalServiceInfos);
                }

                // A line break separates the table from the max quantity line.
                priceRangeDescription += Environment.NewLine;
                priceRangeDescription = GetMaximumQuantityLine(optionalServiceInfos, priceRangeDescription);

                return priceRangeDescription;
            }

            return IsRequiredForAllTravelers ? string.Format("{0}{1}{2}{3}", "\t", Resources.ServiceShouldBePurchasedForAllPassengersText, Environment.NewLine, Environment.NewLine) : string.Empty;
        }

        private static string SetPriceRangeDescriptionFromFeeApplicationType(BaggageOptionalServiceInfo firstBaggageInfo)
        {
            // Prints the heading and the first tier's price only; the price uses its default
            // string form rather than ToCurrencyFormat.
            var priceRangeDescription = firstBaggageInfo.FeeApplicationType == "Per5KG" ? "Per 5 KG:" : "Per 1 KG:";
            priceRangeDescription += Environment.NewLine;
            priceRangeDescription += $"{firstBaggageInfo.Price} {firstBaggageInfo.CurrencyCode}";
            priceRangeDescription += Environment.NewLine;
            return priceRangeDescription;
        }

        private string SetPriceRangeDescriptionFromFirstBaggageInfo(BaggageOptionalServiceInfo firstBaggageInfo, out string priceRangeDescription)
        {
            // Returns the same text it writes to priceRangeDescription. A first tier without a
            // weight fee type gets the Price Per Piece heading.
            priceRangeDescription = firstBaggageInfo.FeeApplicationType == "Per5KG" ? "Per 5 KG:" : firstBaggageInfo.FeeApplicationType == "Per1KG" ? "Per 1 KG:" : "Price Per Piece";
            priceRangeDescription += Environment.NewLine;
            var rangeDescription = ConstructBaggageRangeDescription(string.Empty);
            priceRangeDescription += string.IsNullOrEmpty(rangeDescription) ? string.Empty : rangeDescription;
            priceRangeDescription += Environment.NewLine;
            priceRangeDescription += Environment.NewLine;
            priceRangeDescription += string.Join(Environment.NewLine, EmbargoInfo.EmbargoTextInfo);
            priceRangeDescription += Environment.NewLine;
            priceRangeDescription += Environment.NewLine;
            return priceRangeDescription;
        }

        private bool IsBaggageOrPetTypePrepaidOrChargeable()
        {
            // BG and PT are the only group codes treated as baggage or pet; short-circuit
            // evaluation means the tiers are read only for those groups.
            return (GroupCode == "BG" || GroupCode == "PT") && (BaggageOptionalService.Any(p => p.AssociatedType == "Prepaid Baggage") ||
                    BaggageOptionalService.Any(p => p.AssociatedType == "Chargeable Baggage"));
        }

        private static string SetPriceRangeDescription(List<BaggageOptionalServiceInfo> optionalServiceInfos)
        {
            var priceRangeDescription = "Price Per Piece" + Environment.NewLine;
            foreach (var serviceInfo in optionalServiceInfos)
            {
                // Capacity is Quantity plus BookedQuantity; it stands in for a missing MaxRange on
                // a chargeable tier that is not weight-based.
                var quantityCapacity = Convert.ToInt32(serviceInfo.Quantity) + Convert.ToInt32(serviceInfo.BookedQuantity);
                var isWeightType = serviceInfo.AssociatedType == "Chargeable Baggage"
                                   && (serviceInfo.FeeApplicationType == "Per5KG" || serviceInfo.FeeApplicationType == "Per1KG");

                // Without MaxRange, a chargeable piece tier ends at its capacity capped at 99, and
                // any other tier ends at 99.
                var max = serviceInfo.MaxRange.HasValue ? serviceInfo.MaxRange.Value :
                    serviceInfo.AssociatedType == "Chargeable Baggage" && !isWeightType ?
                    quantityCapacity > DefaultMaxRange ? DefaultMaxRange : quantityCapacity : DefaultMaxRange;

                // Without MinRange the lower bound is 1. For a chargeable piece tier whose
                // computed upper bound is 0, the nested assignment also raises max to 1, so the
                // line reads 1:.
                var min = serviceInfo.MinRange.HasValue ? serviceInfo.MinRange.Value :
                    serviceInfo.AssociatedType == "Chargeable Baggage" && !isWeightType ?
                    max == 0 ? max = 1 : 1 : 1;

                // PerItem and PerTravel chargeable tiers recompute the upper bound, and zero
                // capacity with no MaxRange shows 1-99. Example: Quantity 2 and BookedQuantity 1
                // with no ranges give 1-3:.
                if (serviceInfo.AssociatedType == "Chargeable Baggage" &&
                    (serviceInfo.FeeApplicationType == "PerItem" || serviceInfo.FeeApplicationType == "PerTravel"))
                {
                    var max1 = serviceInfo.MaxRange.HasValue ? serviceInfo.MaxRange.Value :
                                quantityCapacity > DefaultMaxRange ? DefaultMaxRange : quantityCapacity;
                    max = max1 > 0 ? max1 : DefaultMaxRange;
                    min = serviceInfo.AssociatedType == "Chargeable Baggage" && max1 == 0 ? 1 : min;
                }

                var rangeText = string.Empty;
                // Equal bounds print one number, so a 2-2 tier shows as 2:.
                if (min != max)
                {
                    rangeText = string.Format("{0}-{1}:", min, max);
                }
                else
                {
                    rangeText = string.Format("{0}:", min);
                }

                priceRangeDescription += rangeText + "\t";

                priceRangeDescription += $"{serviceInfo.Price} {serviceInfo.CurrencyCode}";
                priceRangeDescription += Environment.NewLine;
            }

            return priceRangeDescription;
        }

        private List<BaggageOptionalServiceInfo> GetApplicableBaggageOptionalServiceInfos()
        {
            if (_applicableBaggageOptionalService != null)
            {
                return _applicableBaggageOptionalService;
            }

            // When both prepaid and chargeable tiers exist, only the prepaid ones count. Distinct
            // relies on the tier type's equality, and OrderBy on the nullable MinRange puts tiers
            // without one first.
            var haveBuiltInBaggageOption = BaggageOptionalService.Any(p => p.AssociatedType == "Prepaid Baggage") &&
                                           BaggageOptionalService.Any(p => p.AssociatedType == "Chargeable Baggage");

            _applicableBaggageOptionalService =
                haveBuiltInBaggageOption
                    ? BaggageOptionalService.Where(p => p.AssociatedType == "Prepaid Baggage").Distinct().OrderBy(q => q.MinRange).ToList()
                    : BaggageOptionalService.Distinct().OrderBy(q => q.MinRange).ToList();

            return _applicableBaggageOptionalService;
        }

        private string GetMaximumQuantityLine(List<BaggageOptionalServiceInfo> optionalServiceInfos, string priceRangeDescription)
        {
            // The list here comes from GetApplicableBaggageOptionalServiceInfos, so the chargeable
            // rules below apply only when no prepaid tier is present. A single weight-based
            // chargeable tier makes every tier use its own MinRange and MaxRange.
            var isWeightTypeBaggage = optionalServiceInfos.Any(x => x.AssociatedType == "Chargeable Baggage" && (x.FeeApplicationType == "Per5KG" || x.FeeApplicationType == "Per1KG"));

            // The upper bound is the largest per-tier bound, where a chargeable tier uses its
            // capacity capped at 99. Max over nullable values ignores nulls and gives null only
            // when no tier supplies a value.
            var baggageRangeMax = optionalServiceInfos.Max(x =>
            {
                var totalRangeSize = Convert.ToInt32(x.Quantity) + Convert.ToInt32(x.BookedQuantity);

                return x.AssociatedType == "Chargeable Baggage" && !isWeightTypeBaggage
                    ? (totalRangeSize > DefaultMaxRange ? DefaultMaxRange : totalRangeSize) 
                    : x.MaxRange;
            });

            // The lower bound is likewise the largest per-tier minimum; a chargeable tier counts 0
            // when its capacity is 0 and 1 otherwise.
            var baggageRangeMin = optionalServiceInfos.Max(x =>
                x.AssociatedType == "Chargeable Baggage" && !isWeightTypeBaggage
                    ? (Convert.ToInt32(x.Quantity) + Convert.ToInt32(x.BookedQuantity) == 0 ? 0 : 1)
                    : x.MinRange);

            // Max over bools is true when any tier is a PerItem or PerTravel chargeable tier.
            var isChargableBag = optionalServiceInfos.Max(x =>
                x.AssociatedType == "Chargeable Baggage" && (x.FeeApplicationType == "PerItem" || x.FeeApplicationType == "PerTravel"));

            if (isChargableBag)
            {
                // Capacity taken over all tiers and capped at 99 then overrides the upper bound.
                // Example: capacities 0 and 4 give Max Quantity: 4. With no capacity anywhere the
                // limit becomes 99 and the lower bound 1.
                var totalRangeSizeOfChargeableBag = optionalServiceInfos.Max(x =>
                {
                    var totalRangeSize = Convert.ToInt32(x.Quantity) + Convert.ToInt32(x.BookedQuantity);
                    return totalRangeSize > DefaultMaxRange ? DefaultMaxRange : totalRangeSize;
                });

                baggageRangeMax = totalRangeSizeOfChargeableBag > 0 ? totalRangeSizeOfChargeableBag : DefaultMaxRange;
                baggageRangeMin = optionalServiceInfos.Any(x => x.AssociatedType == "Chargeable Baggage") && totalRangeSizeOfChargeableBag == 0 ? 1 : baggageRangeMin;
            }

            // A null upper bound, or one below the lower bound, prints the default 99. A
            // comparison with a null lower bound is false, so the computed value is printed.
            priceRangeDescription += baggageRangeMax < baggageRangeMin || (baggageRangeMax == null)
                ? ("Max Quantity: " + DefaultMaxRange + Environment.NewLine + Environment.NewLine)
                : ("Max Quantity: " + baggageRangeMax + Environment.NewLine + Environment.NewLine);

            return priceRangeDescription;
        }
    }
}
