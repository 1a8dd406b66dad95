/*
 * Builds a read-only rate-rules page for one car rental segment, shown as a paragraph in the
 * terminal. The constructor stores the segment, the search parameters and the screens, then calls
 * ProcessCarRateRules. That method requests the rule set through the current connection's
 * communication factory and copies its values into named fields and spans. Its Load helpers format
 * fixed-width text lines, and several of them remove their own span when their data is absent.
 * Switch helpers turn enum values into short codes or captions, and three link handlers either
 * hand the segment to other plugin commands for selling or restore the parent screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Interaction logic for CarRateRulesScreen.xaml
    /// </summary>
    public partial class CarRateRulesScreen : SmartParagraph
    {
        /// <summary>
        /// Availability screen passed to the constructor; its SearchParameters become this screen's
        /// own.
        /// </summary>
        private AvailabilityScreen lastScreen;

        /// <summary>
        /// previousScreen must not be null because its SearchParameters are read at once;
        /// insertAfter and dropOffLocationNumber are stored and later passed on by the sell links.
        /// The rules are fetched and rendered synchronously here, so any exception that
        /// ProcessCarRateRules rethrows escapes from the constructor.
        /// </summary>
        public CarRateRulesScreen(CarRentalSegment carSegment, AvailabilityScreen previousScreen, PositionedFlowDocument parentScreen, string dropOffLocationNumber, int? insertAfter = null)
        {
            // Must run first: it creates the named spans and fields that ProcessCarRateRules
            // fills.
            InitializeComponent();

            this.lastScreen = previousScreen;
            this.DropOffLocationNumber = dropOffLocationNumber;
            this.CarSegment = carSegment;
            this.SearchParameters = previousScreen.SearchParameters;
            this.ParentScreen = parentScreen;
            this.InsertAfter = insertAfter;

            // Binding against this object lets the XAML read CarSegment, SearchParameters and the
            // other properties directly.
            this.DataContext = this;

            // Called last because it reads CarSegment and DropOffLocationNumber, which are set
            // above.
            this.ProcessCarRateRules();
        }

        public CarRentalSegment CarSegment { get; private set; }
        public Fenvato.TravelData.Search.CarAvailabilitySearch SearchParameters { get; private set; }
        public PositionedFlowDocument ParentScreen { get; set; }
        /// <summary>
        /// Null or empty means no separate drop-off location; ProcessCarRateRules then passes null
        /// to the rules request.
        /// </summary>
        public string DropOffLocationNumber { get; set; }
        /// <summary>
        /// Optional position forwarded unchanged to the sell commands; rendering does not use it.
        /// </summary>
        public int? InsertAfter { get; private set; }

        /// <summary>
        /// The method to load the form with Car Rate Rules information
        /// </summary>
        private void ProcessCarRateRules()
        {
            // Fetches the rule set for the segment and fills the display fields from it; if the
            // request returns null, nothing is filled and the fields keep their XAML defaults.
            try
            {
                // The rule request goes through the communication factory of the current terminal
                // connection.
                ElsavanFactory cl = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
                CarRentalRuleSet carRulesResult = null;

                // An empty drop-off number is turned into null, so the request treats it the same
                // as no drop-off location.
                if (String.IsNullOrEmpty(this.DropOffLocationNumber))
                {
                    carRulesResult = cl.GetCarRules(this.CarSegment, null);
                }
                else
                {
                    carRulesResult = cl.GetCarRules(this.CarSegment, this.DropOffLocationNumber);
                }

                if (carRulesResult != null)
                {
                    // Each marketing line is followed by a LineBreak, so the vendor text keeps one
                    // entry per line.
                    foreach (string line in carRulesResult.VendorMarketingText)
                    {
                        this.VendorMarketingSpan.Inlines.Add(line);
                        this.VendorMarketingSpan.Inlines.Add(new LineBreak());
                    }

                    // Pickup and return times use GetFormatedDate; for example, 2:05 PM on Tuesday
                    // the 3rd of March renders as 02:05PM TU 03MAR.
                    this.ArrivalDate.BoundText = GetFormatedDate(carRulesResult.PickupDateTime);
                    // Joins the location code, the category suffix and a two-digit number; for
                    // example, code XYZ, AirportTerminal and number 5 give XYZT05. The same value
                    // is written to Location further down.
                    this.LocationNumber.BoundText = carRulesResult.Location.Code + GetLocationCategoryOneLetter(carRulesResult.LocationCategory) + carRulesResult.LocationNumber.ToString("00");
                    this.ReturnDate.BoundText = GetFormatedDate(carRulesResult.DropOffDateTime);
                    this.CarType.BoundText = carRulesResult.CarType.ToString();
                    // A missing description becomes an empty string, so ToUpper is never called on
                    // null.
                    this.CarDescription.BoundText = carRulesResult.CarTypeDescription == null ? string.Empty : carRulesResult.CarTypeDescription.ToUpper();
                    // The en-US culture fixes the decimal point whatever the user's locale; the #
                    // pattern drops leading zeros, so 45.5 gives 45.50 and 0.5 gives .50.
                    this.EstimatedBaseRate.BoundText = carRulesResult.BaseTotalRate.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")) + " " + carRulesResult.Currency.Code;
                    this.ApproxTotalCost.BoundText = carRulesResult.EstimatedTotalRate.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")) + " " + carRulesResult.Currency.Code;
                    this.ApproxTotalIncludes.BoundText = "BASE RATE PLUS TAXES AND SURCHARGES";
                    // Each of the four rate-line helpers either adds its line or removes its own
                    // span; each is called once per screen.
                    LoadRateDetails(carRulesResult);
                    LoadExtraDay(carRulesResult);
                    LoadExtraHour(carRulesResult);
                    LoadDropCharge(carRulesResult);

                    // DateTime.MinValue marks an absent guarantee date, which leaves the field at
                    // its XAML default.
                    if (carRulesResult.RateGuaranteeEffectiveDate != DateTime.MinValue)
                    {
                         this.RateGuaranteeEffectiveDate.BoundText = carRulesResult.RateGuaranteeEffectiveDate.ToString("ddMMMyy").ToUpper();
                    }

                    if (carRulesResult.RateGuaranteeDiscontinuedDate != DateTime.MinValue)
                    {
                        // The discontinued date gets a leading dash; like the effective date, it
                        // is formatted with the current culture rather than en-US, then
                        // upper-cased.
                        this.RateGuaranteeDiscontinuedDate.BoundText = "-" + carRulesResult.RateGuaranteeDiscontinuedDate.ToString("ddMMMyy").ToUpper();
                    }

                    this.RateCode.BoundText = carRulesResult.RateCode + " - " + carRulesResult.RateCodeDescription;
                    this.RateTypeCategory.BoundText = Common.GetCarRateTypeDescription(carRulesResult.RateType) + " / " + carRulesResult.RateCategory.ToString().ToUpper();

                    // LoadSurcharges sorts the surcharges into the surcharge, tax and coverage
                    // spans.
                    this.LoadSurcharges(carRulesResult.Surcharges);

                    // A zero or negative duration clears the field; otherwise the number is
                    // followed by the unit caption padded to six characters, so 3 and Days give 3
                    // DAYS/S.
                    if (carRulesResult.AdvanceBookingDuration > 0)
                    {
                        this.AdvanceBooking.BoundText = carRulesResult.AdvanceBookingDuration + " " + GetDurationMeasureDescription(carRulesResult.AdvanceBookingDurationUnit).PadLeft(6);
                    }
                    else
                    {
                        this.AdvanceBooking.BoundText = string.Empty;
                    }

                    // The time is compared by its string form, so only an exact 00:00:00 leaves
                    // EarliestPickUp unset.
                    if (carRulesResult.EarliestPickupTime.ToString() != "00:00:00")
                    {
                        this.EarliestPickUp.BoundText = carRulesResult.EarliestPickupTime.ToString();
                    }

                    if (carRulesResult.MinimumRentalDuration > 0)
                    {
                        this.MinimunRentalDuration.BoundText = carRulesResult.MinimumRentalDuration + " " + GetDurationMeasureDescription(carRulesResult.MaximumRentalDurationUnit).PadLeft(6);
                    }
                    else
                    {
                        this.MinimunRentalDuration.BoundText = string.Empty;
                    }

                    this.LastestPickUpTime.BoundText = Common.formatedTime(carRulesResult.LatestPickupTime);
                    this.LastestDropOffTime.BoundText = Common.formatedTime(carRulesResult.LatestDropOffTime);

                    if (carRulesResult.MaximumRentalDuration > 0)
                    {
                        this.MaximunRentalDuration.BoundText = carRulesResult.MaximumRentalDuration + " " + GetDurationMeasureDescription(carRulesResult.MaximumRentalDurationUnit).PadLeft(6);
                    }
                    else
                    {
                        this.MaximunRentalDuration.BoundText = string.Empty;
                    }

                    // The keep limit always uses the Days caption, whatever units the rule set
                    // carries.
                    if (carRulesResult.MaximumDaysCarCanBeKept > 0)
                    {
                        this.MaximunDaysCarCanBeKeept.BoundText = carRulesResult.MaximumDaysCarCanBeKept + " " + GetDurationMeasureDescription(DurationMeasure.Days).PadLeft(6);
                    }
                    else
                    {
                        this.MaximunDaysCarCanBeKeept.BoundText = string.Empty;
                    }

                    // A leading space indents the one-way rental description.
                    this.OneWayRental.BoundText = " " + Common.GetAllowedDropLocationDescription(carRulesResult.AllowedDropLocation);

                    // The heading depends on whether a separate return address exists;
                    // LoadReturnLocationSummary uses the same test to add or remove its own
                    // section, so the two stay consistent.
                    if (String.IsNullOrEmpty(carRulesResult.DropOffAddress))
                    {
                        this.DropOffIndDescription.BoundText = "*PICKUP/RETURN LOCATION SUMMARY*";
                    }
                    else
                    {
                        this.DropOffIndDescription.BoundText = "*PICKUP LOCATION SUMMARY*";
                    }

                    // A single space stands in for a missing pickup address, so the field still
                    // shows the indent.
                    if (carRulesResult.PickupAddress == null)
                    {
                        this.PickUpAddress.BoundText = " ";
                    }
                    else
                    {
                        this.PickUpAddress.BoundText = " " + carRulesResult.PickupAddress.ToUpper();
                    }

                    this.Location.BoundText = carRulesResult.Location.Code + GetLocationCategoryOneLetter(carRulesResult.LocationCategory) + carRulesResult.LocationNumber.ToString("00");
                    this.HoursOfOperation.BoundText = carRulesResult.HoursOfOperation;
                    this.PickUpPhone.BoundText = carRulesResult.PickupPhone;

                    // These sections follow the pickup summary fields, and each one decides on its
                    // own whether to render.
                    LoadReturnLocationSummary(carRulesResult);
                    LoadValidCreditCards(carRulesResult);

                    // All comment groups go into the same SpecialTextComments span in this order:
                    // pickup, deposit, guarantee, general.
                    LoadSpecialTextComments(carRulesResult.PickupComments, " PICKUP:");
                    LoadSpecialTextComments(carRulesResult.DepositComments, " DEPOSIT:");
                    LoadSpecialTextComments(carRulesResult.GuaranteeComments, " GUARNTE:");
                    LoadSpecialTextComments(carRulesResult.GeneralComments, " GENERAL:");
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Sign-on, general, keyboard-lock, XML/version and null-response errors are only
                // logged here and then rethrown, so the caller of the constructor receives them.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing ProcessCarRateRules method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ProcessCarRateRules method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ProcessCarRateRules method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is shown as a terminal message and swallowed; fields filled
                // before the failure keep their values, and the rest keep their defaults.
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Writes one drop-charge line when a charge applies: DROP CHARGE:, then the amount
        /// right-aligned in 21 characters (75 becomes 75.00), then the currency code. Otherwise the
        /// whole DropChargeSpan is removed from the paragraph, so no blank row remains.
        /// </summary>
        private void LoadDropCharge(CarRentalRuleSet ruleSet)
        {
            if (ruleSet.DropChargeApplies)
            {
                string line = " DROP CHARGE:";
                line += ruleSet.DropChargeAmount.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(21);
                line += " " + ruleSet.Currency.Code;
                this.DropChargeSpan.Inlines.Add(new Run(line));
                this.DropChargeSpan.Inlines.Add(new LineBreak());
            }
            else
            {
                // Removal takes the span out of this paragraph's Inlines, so it cannot be refilled
                // later unless it is added back.
                this.Inlines.Remove(this.DropChargeSpan);
            }
        }

        /// <summary>
        /// Adds a return-location block only when a drop-off address is present. The block holds a
        /// heading, the address with the location code, the hours and the phone, each on its own
        /// line.
        /// </summary>
        private void LoadReturnLocationSummary(CarRentalRuleSet ruleSet)
        {
            if (!String.IsNullOrEmpty(ruleSet.DropOffAddress))
            {
                this.ReturnLocationSummarySpan.Inlines.Add(new LineBreak());
                this.ReturnLocationSummarySpan.Inlines.Add(new Run("*RETURN LOCATION SUMMARY*"));
                this.ReturnLocationSummarySpan.Inlines.Add(new LineBreak());

                // The address is padded to 43 characters, so the LOCATION label starts in the same
                // column for any address up to that length; a longer address pushes it right.
                string line = " " + ruleSet.DropOffAddress.ToUpper().PadRight(43);
                line += " LOCATION: " + ruleSet.DropOffLocation.Code + GetLocationCategoryOneLetter(ruleSet.DropOffLocationCategory);
                // A null drop-off number adds nothing; otherwise it is trimmed and appended after
                // the category suffix.
                line += ruleSet.DropOffLocationNumber == null ? string.Empty : ruleSet.DropOffLocationNumber.Trim();

                this.ReturnLocationSummarySpan.Inlines.Add(new Run(line));
                this.ReturnLocationSummarySpan.Inlines.Add(new LineBreak());

                line = " HOURS: " + ruleSet.DropOffHoursOfOperation;
                this.ReturnLocationSummarySpan.Inlines.Add(new Run(line));
                this.ReturnLocationSummarySpan.Inlines.Add(new LineBreak());

                line = " PHONE: " + ruleSet.DropOffPhone;
                this.ReturnLocationSummarySpan.Inlines.Add(new Run(line));
                this.ReturnLocationSummarySpan.Inlines.Add(new LineBreak());
            }
            else
            {
                this.Inlines.Remove(this.ReturnLocationSummarySpan);
            }
        }

        /// <summary>
        /// Builds the main rate line in this order: the rate type caption padded to 13, the unit
        /// count and two-letter rate code inside (* ), the amount and currency, the included
        /// mileage, and the extra-mileage charge.
        /// </summary>
        private void LoadRateDetails(CarRentalRuleSet ruleSet)
        {
            string carRateType = Common.GetCarRateTypeDescription(ruleSet.RateType) + ":";
            string line = "  " + carRateType.PadRight(13) + "(*";
            // The ### pattern prints nothing for 0, so PadLeft(3) gives three spaces; one Daily
            // unit gives (*  1DY).
            line += ruleSet.NumberOfRateUnits.ToString("###").PadLeft(3) + GetCarRateTypeTwoLetter(ruleSet.RateType) + ")  ";
            line += ruleSet.RateAmount.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(10) + " " + ruleSet.Currency.Code;

            // Unlimited mileage prints UNL; otherwise the allowance is right-aligned in five
            // places, and 0 becomes five spaces.
            if (ruleSet.IncludedMileagePerDayIsUnlimited)
            {
                line += "  UNL  ";
            }
            else
            {
                line += ruleSet.IncludedMileagePerDay.ToString("#####").PadLeft(5);
            }

            // Writes F plus the first letter of the distance unit's enum name, so Miles gives FM-;
            // the extra-mileage amount then gets the unit code from Common.ToCode.
            line += "F" + ruleSet.DistanceUnit.ToString().Substring(0, 1) + "-";
            line += ruleSet.ExtraMileageRate.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(10) + Common.ToCode(ruleSet.DistanceUnit);

            this.RateDetailsSpan.Inlines.Add(new Run(line));
            this.RateDetailsSpan.Inlines.Add(new LineBreak());
        }
        /// <summary>
        /// Same layout as the rate line, but labelled EXTRA DAY with XD after the day count; the
        /// span is removed when no extra-day rules are present.
        /// </summary>
        private void LoadExtraDay(CarRentalRuleSet ruleSet)
        {
            if (ruleSet.ExtraDayRulesPresent)
            {
                string line = " EXTRA DAY:   (*";
                line += ruleSet.NumberOfExtraDays.ToString("###").PadLeft(3) + "XD)  ";
                line += ruleSet.ExtraDayRate.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(10) + " " + ruleSet.Currency.Code;

                if (ruleSet.ExtraDayMileageAllowanceIsUnlimited)
                {
                    line += "  UNL  ";
                }
                else
                {
                    line += ruleSet.ExtraDayMileageAllowance.ToString("#####").PadLeft(5);
                }

                // Here the letter after F comes from Common.ToCode rather than the enum name, so
                // ToCode must return at least one character or Substring throws.
                line += "F" + Common.ToCode(ruleSet.DistanceUnit).Substring(0, 1) + "-";
                line += ruleSet.ExtraDayExtraMileageAmount.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(10) + Common.ToCode(ruleSet.DistanceUnit);

                this.ExtraDaySpan.Inlines.Add(new Run(line));
                this.ExtraDaySpan.Inlines.Add(new LineBreak());
            }
            else
            {
                this.Inlines.Remove(this.ExtraDaySpan);
            }
        }

        /// <summary>
        /// Mirrors LoadExtraDay for extra hours, marked XH; the span is removed when no extra-hour
        /// rules are present.
        /// </summary>
        private void LoadExtraHour(CarRentalRuleSet ruleSet)
        {
            if (ruleSet.ExtraHourRulesPresent)
            {
                string line = " EXTRA HOUR:  (*";
                line += ruleSet.NumberOfExtraHours.ToString("###").PadLeft(3) + "XH)  ";
                line += ruleSet.ExtraHourRate.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(10) + " " + ruleSet.Currency.Code;

                if (ruleSet.ExtraHourMileageAllowanceIsUnlimited)
                {
                    line += "  UNL  ";
                }
                else
                {
                    line += ruleSet.ExtraHourMileageAllowance.ToString("#####").PadLeft(5);
                }

                line += "F" + Common.ToCode(ruleSet.DistanceUnit).Substring(0, 1) + "-";
                line += ruleSet.ExtraHourExtraMileageAmount.ToString("#######.00", CultureInfo.GetCultureInfo("en-US")).PadLeft(10) + Common.ToCode(ruleSet.DistanceUnit);

                this.ExtraHourSpan.Inlines.Add(new Run(line));
                this.ExtraHourSpan.Inlines.Add(new LineBreak());
            }
            else
            {
                this.Inlines.Remove(this.ExtraHourSpan);
            }
        }

        /// <summary>
        /// Adds the CREDIT CARDS ACCEPTED heading only when at least one payment or guarantee card
        /// exists. It then writes one line per non-empty list, with the card codes separated by
        /// spaces. Unlike the drop-charge and extra-rate sections, the span is left in place when
        /// empty.
        /// </summary>
        private void LoadValidCreditCards(CarRentalRuleSet ruleSet)
        {
            if ((ruleSet.ValidPaymentCreditCards != null && ruleSet.ValidPaymentCreditCards.Count > 0) || (ruleSet.ValidGuaranteeCreditCards != null && ruleSet.ValidGuaranteeCreditCards.Count > 0))
            {
                string line = string.Empty;

                this.CreditCardsSpan.Inlines.Add(new Run("*CREDIT CARDS ACCEPTED*"));
                this.CreditCardsSpan.Inlines.Add(new LineBreak());

                // A null list and an empty list are treated alike and skipped.
                if (ruleSet.ValidPaymentCreditCards != null && ruleSet.ValidPaymentCreditCards.Count > 0)
                {
                    line = " PAYMENT:";
                    foreach (CreditCardVendor creditCard in ruleSet.ValidPaymentCreditCards)
                    {
                        line += " " + creditCard.Code;
                    }

                    this.CreditCardsSpan.Inlines.Add(new Run(line));
                    this.CreditCardsSpan.Inlines.Add(new LineBreak());
                }

                if (ruleSet.ValidGuaranteeCreditCards != null && ruleSet.ValidGuaranteeCreditCards.Count > 0)
                {
                    line = " GUARANTEE:";
                    foreach (CreditCardVendor creditCard in ruleSet.ValidGuaranteeCreditCards)
                    {
                        line += " " + creditCard.Code;
                    }

                    this.CreditCardsSpan.Inlines.Add(new Run(line));
                    this.CreditCardsSpan.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Writes each comment on its own line: the first carries the header, and later ones are
        /// indented by the header's width. For example, header " PICKUP:" with two comments gives "
        /// PICKUP:" plus the first comment, then eight spaces plus the second. An empty collection
        /// adds nothing.
        /// </summary>
        private void LoadSpecialTextComments(ReadOnlyCollection<string> textComments, string header)
        {
            if (textComments.Count > 0)
            {
                string firstLIne = header;
                foreach (string textComment in textComments)
                {
                    this.SpecialTextComments.Inlines.Add(new Run(firstLIne.PadLeft(header.Length) + textComment));
                    this.SpecialTextComments.Inlines.Add(new LineBreak());

                    // Once the header is cleared after the first pass, PadLeft produces only
                    // spaces matching the header's length.
                    firstLIne = string.Empty;
                }
            }
        }

        /// <summary>
        /// For each surcharge, builds a description line and a detail line and adds both to every
        /// span whose flag is set, so one surcharge can appear in several sections.
        /// </summary>
        private void LoadSurcharges(ReadOnlyCollection<CarRentalSurcharge> surcharges)
        {
            string line;
            string description;
            string chargeType;
            string ammount;
            string included;
            string taxes;
            string currency;

            foreach (CarRentalSurcharge surch in surcharges)
            {
                // The locals are reset on each pass, so no value carries over from the previous
                // surcharge.
                line = string.Empty;
                description = string.Empty;
                chargeType = string.Empty;
                ammount = string.Empty;
                included = string.Empty;
                taxes = string.Empty;
                currency = string.Empty;

                line = " " + surch.Description;

                double dbAmmount;
                // The value is parsed with the current culture and read as hundredths, so 1250
                // becomes 12.50. The pattern ######0.00 keeps a leading zero, so 50 becomes 0.50.
                // A non-numeric value is replaced by ten spaces.
                if (double.TryParse(surch.Value, out dbAmmount))
                {
                    dbAmmount = dbAmmount / 100;
                    ammount = dbAmmount.ToString("######0.00", CultureInfo.GetCultureInfo("en-US"));
                }
                else
                {
                    ammount = "          ";
                }

                // The caption is right-aligned in 12 characters; for example, PER DAY gets five
                // leading spaces.
                chargeType = this.GetChargeTypeDescription(surch.ChargeType).PadLeft(12);

                // An asterisk marks taxable charges and matches the footnote added below.
                if (surch.TaxesApply)
                {
                    taxes = "*";
                }
                else
                {
                    taxes = " ";
                }

                // Three spaces hold the currency column's width when no currency is given.
                if (surch.Currency == null)
                {
                    currency = "   ";
                }
                else
                {
                    currency = surch.Currency.Code;
                }

                included = this.GetSurchargeIncludedTypeDescription(surch.SurchargeIncludedIn);

                // Example: value 1250, taxable, USD, PerDay and NotIncluded give 14 spaces, then
                // 12.50*USD, six spaces, and PER DAY - NOT INCLUDED.
                description = String.Format("              {0}{1}{2} {3} - {4}", ammount, taxes, currency, chargeType, included);

                if (surch.IsSurchargeLine)
                {
                    this.SurchargesSpan.Inlines.Add(new Run(line));
                    this.SurchargesSpan.Inlines.Add(new LineBreak());
                    this.SurchargesSpan.Inlines.Add(new Run(description));
                    this.SurchargesSpan.Inlines.Add(new LineBreak());
                }

                if (surch.IsTaxLine)
                {
                    this.TaxesSpan.Inlines.Add(new Run(line));
                    this.TaxesSpan.Inlines.Add(new LineBreak());
                    this.TaxesSpan.Inlines.Add(new Run(description));
                    this.TaxesSpan.Inlines.Add(new LineBreak());
                }

                if (surch.IsVendorCoverageLine)
                {
                    this.CoverageSpan.Inlines.Add(new Run(line));
                    this.CoverageSpan.Inlines.Add(new LineBreak());
                    this.CoverageSpan.Inlines.Add(new Run(description));
                    this.CoverageSpan.Inlines.Add(new LineBreak());
                }
            }

            // The asterisk footnote goes into all three spans whenever the list is non-empty,
            // including spans that received no surcharge lines.
            if (surcharges.Count > 0)
            {
                this.TaxesSpan.Inlines.Add(new Run("   * TAXES APPLY TO ALL CHARGES MARKED BY AN ASTERISK"));
                this.TaxesSpan.Inlines.Add(new LineBreak());

                this.SurchargesSpan.Inlines.Add(new Run("   * TAXES APPLY TO ALL CHARGES MARKED BY AN ASTERISK"));
                this.SurchargesSpan.Inlines.Add(new LineBreak());

                this.CoverageSpan.Inlines.Add(new Run("   * TAXES APPLY TO ALL CHARGES MARKED BY AN ASTERISK"));
                this.CoverageSpan.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Maps the location category to the suffix used in location codes. DefaultForCity and
        /// unmapped values add nothing, and the four suburban categories add two letters.
        /// </summary>
        private string GetLocationCategoryOneLetter(CarPickupLocation pickupLocation)
        {
            string result;

            switch (pickupLocation)
            {
                case CarPickupLocation.DefaultForCity:
                    result = string.Empty;
                    break;
                case CarPickupLocation.AirportTerminal:
                    result = "T";
                    break;
                case CarPickupLocation.OffAirport:
                    result = "O";
                    break;
                case CarPickupLocation.City:
                    result = "C";
                    break;
                case CarPickupLocation.Port:
                    result = "P";
                    break;
                case CarPickupLocation.TrainStation:
                    result = "X";
                    break;
                case CarPickupLocation.NorthSuburban:
                    result = "NS";
                    break;
                case CarPickupLocation.EastSuburban:
                    result = "ES";
                    break;
                case CarPickupLocation.SouthSuburban:
                    result = "SS";
                    break;
                case CarPickupLocation.WestSuburban:
                    result = "WS";
                    break;
                case CarPickupLocation.Resort:
                    result = "R";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the two-letter code for an issuer; any issuer not listed gives an empty string.
        /// </summary>
        private string GetCreditCardTypeTwoLetter(CreditCardIssuer creditCard)
        {
            string result = string.Empty;

            switch (creditCard)
            {
                case CreditCardIssuer.AmericanExpress:
                    result = "AX";
                    break;
                case CreditCardIssuer.DinersClub:
                    result = "DC";
                    break;
                case CreditCardIssuer.Discover:
                    result = "DS";
                    break;
                case CreditCardIssuer.MasterCard:
                    result = "MC";
                    break;
                case CreditCardIssuer.VisaCard:
                    result = "VI";
                    break;
                case CreditCardIssuer.Jcb:
                    result = "JC";
                    break;
                case CreditCardIssuer.AirPlus:
                    result = "TP";
                    break;
                case CreditCardIssuer.MasterCardAccessEuroCard:
                    result = "CA";
                    break;
                case CreditCardIssuer.NotSpecified:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Both captions are six characters long, so PadLeft(6) at the call sites only changes
        /// Unknown and unmapped values, which become six spaces.
        /// </summary>
        private string GetDurationMeasureDescription(DurationMeasure duration)
        {
            string result = string.Empty;

            switch (duration)
            {
                case DurationMeasure.Unknown:
                    result = string.Empty;
                    break;
                case DurationMeasure.Days:
                    result = "DAYS/S";
                    break;
                case DurationMeasure.Hours:
                    result = "HOUR/S";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Caption shown after the dash in each surcharge detail line; unmapped values give an
        /// empty string.
        /// </summary>
        private string GetSurchargeIncludedTypeDescription(CarRentalSurchargeIncludedType surchargeIncludedType)
        {
            string result = string.Empty;

            switch (surchargeIncludedType)
            {
                case CarRentalSurchargeIncludedType.NotIncluded:
                    result = "NOT INCLUDED";
                    break;
                case CarRentalSurchargeIncludedType.IncludedInBaseRate:
                    result = "INCLUDED IN BASE RATE";
                    break;
                case CarRentalSurchargeIncludedType.IncludedInTotalRate:
                    result = "INCLUDED IN APROX TTL";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Charge-type caption for the surcharge detail line; callers right-align it in 12
        /// characters, which fits every caption here, the longest being PER CONTRACT.
        /// </summary>
        private string GetChargeTypeDescription(CarRentalChargeType chargeType)
        {
            string result = string.Empty;

            switch (chargeType)
            {
                case CarRentalChargeType.NoCharge:
                    result = "NO CHARGE";
                    break;
                case CarRentalChargeType.Percentage:
                    result = "PERCENT";
                    break;
                case CarRentalChargeType.PerRental:
                    result = "PER RENTAL";
                    break;
                case CarRentalChargeType.PerContract:
                    result = "PER CONTRACT";
                    break;
                case CarRentalChargeType.PerHour:
                    result = "PER HOUR";
                    break;
                case CarRentalChargeType.PerDay:
                    result = "PER DAY";
                    break;
                case CarRentalChargeType.PerWeek:
                    result = "PER WEEK";
                    break;
                case CarRentalChargeType.PerMonth:
                    result = "PER MONTH";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Formats the time, two-letter weekday, two-digit day and month abbreviation using en-US
        /// names, then upper-cases the result; for example, 9:30 AM on Monday the 15th of January
        /// gives 09:30AM MO 15JAN.
        /// </summary>
        private string GetFormatedDate(DateTime dateTimeOject)
        {
            string result = dateTimeOject.ToString("hh:mmtt", CultureInfo.GetCultureInfo("en-US")).Trim() + " " + dateTimeOject.DayOfWeek.ToString().Substring(0, 2) + " " + dateTimeOject.Day.ToString("00") + dateTimeOject.ToString("MMM", CultureInfo.GetCultureInfo("en-US"));

            return result.ToUpper();
        }

        /// <summary>
        /// Returns the two-letter code placed after the unit count in the rate line; rate types not
        /// listed give an empty string.
        /// </summary>
        private string GetCarRateTypeTwoLetter(CarRateType dateCode)
        {
            string result = string.Empty;

            switch (dateCode)
            {
                case CarRateType.Daily:
                    result = "DY";
                    break;
                case CarRateType.Weekly:
                    result = "WE";
                    break;
                case CarRateType.Weekend:
                    result = "WK";
                    break;
                case CarRateType.Monthly:
                    result = "MO";
                    break;
                case CarRateType.Hourly:
                    result = "HR";
                    break;
                case CarRateType.Package:
                    result = "PK";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns KM or MI, and an empty string for any other unit.
        /// </summary>
        private string GetDistanceUnitTwoLetter(DistanceUnit unit)
        {
            string result = string.Empty;

            switch (unit)
            {
                case DistanceUnit.Kilometers:
                    result = "KM";
                    break;
                case DistanceUnit.Miles:
                    result = "MI";
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Passes this screen, the segment, the drop-off number, the search parameters and the
        /// insert position to the SellCarSegment plugin command. It also passes a PreviousScreen
        /// built from the current terminal content. Any error from the command appears in a message
        /// dialog.
        /// </summary>
        private void SellCarsLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("Parent", this);
            dictionary.Add("CarSegment", this.CarSegment);
            dictionary.Add("DropOffLocation", this.DropOffLocationNumber);
            dictionary.Add("SearchParameters", this.SearchParameters);
            dictionary.Add("InsertAfter", this.InsertAfter);

            // Wraps the terminal's rich text box as it stands at click time, which is separate
            // from ParentScreen.
            PositionedFlowDocument previousScreen = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            dictionary.Add("PreviousScreen", previousScreen);

            try
            {
                App.HostContainer.InvokePluginCommand("SellCarSegment", dictionary, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Sends the same parameters as the sell link, but to the ShowCarAdvancedSell command.
        /// </summary>
        private void AdvancedSellLink_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Parent", this);
            parameters.Add("CarSegment", this.CarSegment);
            parameters.Add("SearchParameters", this.SearchParameters);
            parameters.Add("InsertAfter", this.InsertAfter);
            parameters.Add("DropOffLocation", this.DropOffLocationNumber);

            PositionedFlowDocument previousScreen = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            parameters.Add("PreviousScreen", previousScreen);

            try
            {
                App.HostContainer.InvokePluginCommand("ShowCarAdvancedSell", parameters, null);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Puts ParentScreen back into the current terminal and shows the button bar again.
        /// </summary>
        private void BackLink_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.ParentScreen, true);
            App.UIHelper.CurrentTEControl.ShowButtonBar();
        }
    }
}
