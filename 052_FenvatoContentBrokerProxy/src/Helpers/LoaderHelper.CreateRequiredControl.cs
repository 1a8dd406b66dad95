/*
 * Builds one RequiredControlModel from a control's XML element, for a given passenger type and
 * itinerary. The element is read in a fixed sequence of stages: plain fields, then checkbox,
 * textbox and dropdown values, passenger-type rules, grouping, origin and destination text, date,
 * price and tooltip details, and finally per-passenger values. Later stages read properties that
 * earlier stages set, chiefly ControlType, IsOpt, DisplayText and CheckBoxChargeDisplay, and some
 * stages overwrite them, so moving a region changes the result. Most lookups use Descendants, so a
 * matching element at any depth below the control counts and the first one in document order wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Security.Cryptography;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.ContentBrokerProxy.Models;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {
         
        /// <summary>
        /// When controlRaw is null, the model is returned just as constructed, with nothing filled
        /// in. Otherwise the required elements Name, DisplayText, PerPax, IsOpt, AssocParam and
        /// ControlType must be present, because First throws InvalidOperationException without
        /// them. Any exception, including a failed bool or number parse, goes back to the caller.
        /// </summary>
        private RequiredControlModel CreateRequiredControl(XElement controlRaw, bool canOverWrite, List<OriginDestinationModel> originDestination, string paxType = "ADT", bool IsFirstAdultPassenger = false)
        {
            try
            {
                RequiredControlModel requiredControl = new RequiredControlModel();
                if (controlRaw != null)
                {
                    // The two lists are created only for a non-null element, so for a null input
                    // they stay as the constructor leaves them.
                    requiredControl.TriggersList = new List<TriggerModel>();
                    requiredControl.TriggeredControls = new List<RequiredControlModel>();
                    #region Fill Data Without Conditional

                    // Convert.ToBoolean accepts only "true" or "false" in any letter case,
                    // ignoring surrounding whitespace. Any other text throws, and a missing
                    // element leaves the property at its default.
                    if (controlRaw.Descendants("HideWhenEmptyAndReadOnly").Any())
                    {
                        requiredControl.HideWhenEmptyAndReadOnly = Convert.ToBoolean(controlRaw.Descendants("HideWhenEmptyAndReadOnly").FirstOrDefault().Value);
                    }

                    // One TriggerModel is added per Trigger element in document order, including
                    // Trigger elements nested deeper inside the control.
                    foreach (XElement trigger in controlRaw.Descendants("Trigger"))
                    {
                        requiredControl.TriggersList.Add(new TriggerModel(trigger));
                    }

                    if (controlRaw.Descendants("Id").Any())
                    {
                        // Convert.ToInt16 throws OverflowException outside -32768 to 32767. A
                        // control without an Id gets key 1, so several such controls share that
                        // key.
                        requiredControl.UniqueControlKey = Convert.ToInt16(controlRaw.Descendants("Id").First().Value);
                    }
                    else
                    {
                        requiredControl.UniqueControlKey = 1;
                    }

                    // The group name comes from the parent element's name attribute. A root
                    // element, or a parent without that attribute, gives an empty string rather
                    // than null.
                    if (controlRaw.Parent != null && controlRaw.Parent.Attribute("name") != null)
                        requiredControl.ControlGroupName = controlRaw.Parent.Attribute("name")?.Value;
                    else
                        requiredControl.ControlGroupName = string.Empty;

                    if (controlRaw.Descendants("FamilyId").Any())
                    {
                        requiredControl.FamilyId = controlRaw.Descendants("FamilyId").First().Value;
                    }
                    
                    // A missing or empty IsEnabled element means enabled. bool.Parse accepts
                    // "true" or "false" in any case and throws on other text.
                    requiredControl.IsEnabled = controlRaw.Descendants("IsEnabled").Any() && !string.IsNullOrEmpty(controlRaw.Descendants("IsEnabled").First().Value) ? bool.Parse(controlRaw.Descendants("IsEnabled").First().Value) : true;
                    requiredControl.Name = controlRaw.Descendants("Name").First().Value;
                    requiredControl.DisplayTextRaw = controlRaw.Descendants("DisplayText").First().Value;
                    // Only the text before the first '[' or ']' is kept. For example, "Passport
                    // Number [PP]" gives "Passport Number " with its trailing space, and "[PP]"
                    // alone gives an empty string.
                    requiredControl.DisplayText = controlRaw.Descendants("DisplayText").First().Value.Split('[', ']')[0];
                    // The short text keeps the first 19 characters and appends "...". A
                    // 25-character display text therefore becomes 22 characters, while 19 or fewer
                    // characters are copied unchanged.
                    if (requiredControl.DisplayText.Length > 19)
                    {
                        requiredControl.ShortDisplayText = requiredControl.DisplayText.Substring(0, 19) + "...";
                    }
                    else
                    {
                        requiredControl.ShortDisplayText = requiredControl.DisplayText;
                    }
                    requiredControl.PerPax = bool.Parse(controlRaw.Descendants("PerPax").First().Value);
                    // PerDir is optional and defaults to false, unlike PerPax and IsOpt, which
                    // must be present and boolean.
                    requiredControl.PerDir = controlRaw.Descendants("PerDir").Any() ? bool.Parse(controlRaw.Descendants("PerDir").First().Value) : false;
                    requiredControl.IsOpt = bool.Parse(controlRaw.Descendants("IsOpt").First().Value);

                    // Either element name is accepted, and IsOptAdt is preferred when both exist.
                    string isOptAdtString = controlRaw.Descendants("IsOptAdt").Any() ? "IsOptAdt" : "IsOptAdult";
                    // A self-closing IsOptAdt element counts as absent, so the property is an
                    // empty string. Otherwise the raw text is kept as a string and is parsed only
                    // in the DateOfBirth stage.
                    requiredControl.IsOptAdt = controlRaw.Descendants(isOptAdtString).Any() && !controlRaw.Descendants(isOptAdtString).First().IsEmpty ? controlRaw.Descendants(isOptAdtString).First().Value : string.Empty;
                    // For adult passengers whose IsOptAdt is "true", the asterisk marks are
                    // removed from DisplayText, for example "Date of Birth*" becomes "Date of
                    // Birth". ShortDisplayText was taken earlier, so it keeps the asterisk, while
                    // the charge lookup below receives the stripped text.
                    if (paxType.Equals("ADT", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(requiredControl.IsOptAdt) && requiredControl.IsOptAdt.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                    {
                        requiredControl.DisplayText = requiredControl.DisplayText.Replace("*", string.Empty).Trim();
                    }

                    requiredControl.AssocParam = controlRaw.Descendants("AssocParam").First().Value;
                    // Missing or empty Min and Max fall back to Int32.MinValue and Int32.MaxValue,
                    // which leave the length unbounded on that side.
                    requiredControl.MinLength = controlRaw.Descendants("Min").FirstOrDefault() != null && !string.IsNullOrEmpty(controlRaw.Descendants("Min").First().Value) ? int.Parse(controlRaw.Descendants("Min").First().Value) : Int32.MinValue;
                    requiredControl.MaxLength = controlRaw.Descendants("Max").FirstOrDefault() != null && !string.IsNullOrEmpty(controlRaw.Descendants("Max").First().Value) ? int.Parse(controlRaw.Descendants("Max").First().Value) : Int32.MaxValue;
                    requiredControl.ControlType = controlRaw.Descendants("ControlType").First().Value;
                    // Absent ItemAry, ChargeAry and KeyAry give empty objects instead of null, and
                    // the Count, Any and ForEach calls further down rely on that.
                    requiredControl.ItemAry = controlRaw.Descendants("ItemAry").Any() ? GetItemsAry(controlRaw.Descendants("ItemAry").First()) : new List<ItemModel>();
                    requiredControl.ChargesAry = controlRaw.Descendants("ChargeAry").Any() ? GetChargesAry(controlRaw.Descendants("ChargeAry").First(), requiredControl.DisplayText, requiredControl.Name) : new List<ChargeModel>();
                    requiredControl.KeyAry = controlRaw.Descendants("KeyAry").Any() ? GetKeyAry(controlRaw.Descendants("KeyAry").First()) : new KeyAryModel();
                    requiredControl.IsPriced = controlRaw.Descendants("IsPriced").Any() && !string.IsNullOrEmpty(controlRaw.Descendants("IsPriced").First().Value) ? bool.Parse(controlRaw.Descendants("IsPriced").First().Value) : false;
                    requiredControl.Image = GetRequiredControlImageData(controlRaw);

                    // Without a GroupControl element the code is "NOCODE". With one, a
                    // GroupControlId must exist somewhere inside it, or First throws.
                    requiredControl.DisplayInTwoColumsCode = controlRaw.Descendants("GroupControl").Any() ? controlRaw.Descendants("GroupControl").Descendants("GroupControlId").First().Value : "NOCODE";
                    requiredControl.Encryption = controlRaw.Descendants("Encryption").Any() ? bool.Parse(controlRaw.Descendants("Encryption").First().Value) : false;

                    requiredControl.VisibilityByPassengers = controlRaw.Descendants("VisibilityByPassengers").Any() ? controlRaw.Descendants("VisibilityByPassengers").First().Value.ToString() : string.Empty;
                    // A disabled control that carries an empty Value element is switched back to
                    // enabled.
                    if (!requiredControl.IsEnabled && controlRaw.Descendants("Value").Any() && string.IsNullOrEmpty(controlRaw.Descendants("Value").First().Value))
                    {
                        requiredControl.IsEnabled = true;
                    }
                    #endregion

                    #region  Filling Data for Checkbox
                    // Priced controls arrive already selected and are locked. The CheckBox branch
                    // further down keeps them selected whatever the Value element holds.
                    if (requiredControl.IsPriced == true)
                    {
                        requiredControl.CheckBoxValue = true;
                        requiredControl.IsEnabled = false;
                    }
                    if (requiredControl.ChargesAry.Count > 0)
                    {
                        // Only the first charge is shown, formatted invariantly with two decimals.
                        // An Amount of 12.5 in "EUR" gives "12.50 EUR". This text may later be
                        // replaced by a price range in the Extras dropdown stage.
                        requiredControl.CheckBoxChargeDisplay = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", requiredControl.ChargesAry.First().Amount) + " " + requiredControl.ChargesAry.First().Currency;
                    }
                    else if (controlRaw.Descendants("PriceRange").Any())
                    {
                        // The text is read through the direct Data child and its PriceRange child,
                        // not through the descendant search used in the test above.
                        requiredControl.CheckBoxChargeDisplay = controlRaw.Element("Data").Element("PriceRange").Value;
                    }
                    requiredControl.CheckBoxAry = controlRaw.Descendants("CheckBoxValue").Any() ? GetCheckBoxAry(controlRaw.Descendants("CheckBoxValue").First()) : new List<CheckBoxValueModel>();
                    #endregion

                    #region Filling Data for TextBox / Dropdown / Checkbox values
                    // Decryption runs only when Encryption is true and the Value text is
                    // non-empty, whatever the control type. The decrypted text is stored as it
                    // comes back, without the upper-casing applied to plain textbox values.
                    if (controlRaw.Descendants("Value").Any() && requiredControl.Encryption && !string.IsNullOrEmpty(controlRaw.Descendants("Value").First().Value))
                    {
                        // Encryption set true and value passed, decrypt and set value.
                        requiredControl.TextBoxValue = Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Encryption.DecryptFromTripleDes(controlRaw.Descendants("Value").First().Value);
                    }
                    else
                    {
                        // Unencrypted values go to TextBoxValue only for TextBox controls,
                        // upper-cased with the current culture. Every other control type gets an
                        // empty string here.
                        requiredControl.TextBoxValue = controlRaw.Descendants("Value").Any() && requiredControl.ControlType.Equals("TextBox", StringComparison.InvariantCultureIgnoreCase) ? controlRaw.Descendants("Value").First().Value.ToUpper() : string.Empty;
                    }
                    // DropdownValue keeps the raw Value text, and only for Dropdown controls.
                    requiredControl.DropdownValue = controlRaw.Descendants("Value").Any() && !string.IsNullOrEmpty(controlRaw.Descendants("Value").First().Value) && requiredControl.ControlType.Equals("Dropdown", StringComparison.InvariantCultureIgnoreCase) ? controlRaw.Descendants("Value").First().Value : string.Empty;
                    // A mandatory dropdown with exactly one item and no value supplied is
                    // preselected to that item. If that single item has an empty Value,
                    // nothing is preselected.
                    if (requiredControl.DropdownValue == string.Empty && requiredControl.ControlType.Equals("Dropdown", StringComparison.InvariantCultureIgnoreCase) && requiredControl.IsOpt == false && requiredControl.ItemAry != null && requiredControl.ItemAry.Count == 1)
                    {
                        requiredControl.DropdownValue = requiredControl.ItemAry.FirstOrDefault(x => x.Value != string.Empty)?.Value ?? string.Empty;
                    }
                    // Without a true Value on a CheckBox, CheckBoxValue falls back to the priced
                    // preselection set above. A non-boolean Value on a CheckBox makes bool.Parse
                    // throw.
                    requiredControl.CheckBoxValue = controlRaw.Descendants("Value").Any() && requiredControl.ControlType.Equals("CheckBox", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(controlRaw.Descendants("Value").First().Value) && bool.Parse(controlRaw.Descendants("Value").First().Value) ? true : requiredControl.IsPriced;
                    #endregion

                    #region ExtraService / Pax Info / PnrInfo

                    // ExtraServiceType is cleared here and refilled only in the DescAry stage when
                    // a Type element exists.
                    requiredControl.CanOverWrite = canOverWrite;
                    requiredControl.ProviderDefinedType = controlRaw.Descendants("ProviderDefinedType").Any() ? controlRaw.Descendants("ProviderDefinedType").First().Value : null;

                    requiredControl.InfantApply = controlRaw.Descendants("InfantApply").Any() ? bool.Parse(controlRaw.Descendants("InfantApply").FirstOrDefault().Value) : false;

                    requiredControl.ExtraServiceType = string.Empty;
                    requiredControl.PaxType = paxType;

                    // MandatoryOnlyFirstAdult makes the control mandatory only for the first adult
                    // passenger. For every other passenger, IsOpt stays as parsed from the
                    // element.
                    if (controlRaw.Descendants("MandatoryOnlyFirstAdult").Any() && IsFirstAdultPassenger && bool.Parse(controlRaw.Descendants("MandatoryOnlyFirstAdult").First().Value) == true)
                    {
                        requiredControl.IsOpt = false;
                    }
                    //Hide Controls on based to pax type.
                    if (controlRaw.Descendants("PTCVisibility").Any() && !controlRaw.Descendants("PTCVisibility").First().Value.Contains(paxType))
                    {
                        // The check is a substring match, so a PTCVisibility of "ADT,CHD" shows
                        // the control to "CHD" and hides it from "INF". Setting the type to
                        // "HideControl" also keeps the control out of the later TextBox, Dropdown,
                        // DatePicker, SeatMap and Extras type branches.
                        requiredControl.ControlType = "HideControl";
                    }
                    #endregion

                    #region  Grouping of Controls
                    if (controlRaw.Descendants("GroupControl").Any())
                    {
                        // GroupControlId and GroupControlName are each optional, and a missing one
                        // leaves that property unset on the new group model.
                        requiredControl.GroupControl = new GroupControlModel();
                        if (controlRaw.Descendants("GroupControl").Descendants("GroupControlId").Any())
                        {
                            requiredControl.GroupControl.GroupControlId = controlRaw.Descendants("GroupControl").Descendants("GroupControlId").FirstOrDefault().Value;
                        }

                        if (controlRaw.Descendants("GroupControl").Descendants("GroupControlName").Any())
                        {
                            requiredControl.GroupControl.GroupControlName = controlRaw.Descendants("GroupControl").Descendants("GroupControlName").FirstOrDefault().Value;
                        }
                    }
                    #endregion

                    #region  Origin Destination for ProviderDefined Type of Controls
                    // For controls tied to a journey, the helper supplies the display origin and
                    // destination when a segment list is available. If both come back empty, the
                    // text describes the whole itinerary and Origin and Destination are blanked.
                    if (controlRaw.Descendants("JourneyGroup").Any())
                    {
                        string origin = string.Empty;
                        string destination = string.Empty;
                        if (originDestination != null)
                        {
                            GetOriginDestinationFromSegments(originDestination, controlRaw, out origin, out destination);
                        }
                        if (string.IsNullOrEmpty(origin) && string.IsNullOrEmpty(destination))
                        {
                            requiredControl.ExtraServiceOriginDestination = originDestination != null ? GetFormattedOriginDestination(originDestination) : string.Empty;
                            requiredControl.Origin = string.Empty;
                            requiredControl.Destination = string.Empty;
                        }
                        else
                        {
                            // When only one side is found, the text still uses this format, for
                            // example "Madrid To ". The Origin and Destination properties take the
                            // JourneyGroup element's own values, not the helper's.
                            requiredControl.ExtraServiceOriginDestination = string.Format("{0} To {1}", origin, destination);
                            requiredControl.Origin = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("Origin").First().Value;
                            requiredControl.Destination = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("Destination").First().Value;
                        }
                        // The JourneyGroup must contain Origin, Destination, JourneyId, SegmentId
                        // and ControlName, because First throws if any of them is missing.
                        var journeyGroup = new JourneyGroupModel();
                        journeyGroup.Origin = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("Origin").First().Value;
                        journeyGroup.Destination = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("Destination").First().Value;
                        journeyGroup.JourneyId = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("JourneyId").First().Value;
                        journeyGroup.SegmentId = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("SegmentId").First().Value;
                        journeyGroup.ControlName = controlRaw.Descendants("JourneyGroup").FirstOrDefault().Descendants("ControlName").First().Value;
                        requiredControl.JourneyGroup = journeyGroup;

                    }
                    else
                    {
                        // The first KeyAry element is expected to carry both Origin and
                        // Destination attributes.
                        if (controlRaw.Descendants("KeyAry").Any() && originDestination != null)
                        {
                            //extract origin and destination city name from KeyAry tag
                            string originCityCode = controlRaw.Descendants("KeyAry").First().Attribute("Origin").Value;
                            string destinationCityCode = controlRaw.Descendants("KeyAry").First().Attribute("Destination").Value;
                            string origin = string.Empty;
                            string destination = string.Empty;
                            // Journeys are matched on their origin and destination codes, ignoring
                            // case. City names come from the first segment of the first match. For
                            // example, codes MAD and LHR matching a journey whose first segment
                            // names Madrid and London give "Madrid - London".
                            var journeys = originDestination.Where(y => y.Origin.Equals(originCityCode, StringComparison.InvariantCultureIgnoreCase) && y.Destination.Equals(destinationCityCode, StringComparison.InvariantCultureIgnoreCase));
                            //find origin and destination from OriginDestination Model
                            if (journeys.Any())
                            {
                                origin = journeys.First().Segments.Any() ? journeys.First().Segments.First().OriginCityName : string.Empty;
                                destination = journeys.First().Segments.Any() ? journeys.First().Segments.First().DestinationCityName : string.Empty;
                            }
                            if (!string.IsNullOrEmpty(origin) && !string.IsNullOrEmpty(destination))
                            {
                                requiredControl.ExtraServiceOriginDestination = origin + " - " + destination;
                                requiredControl.Origin = origin;
                                requiredControl.Destination = destination;
                            }
                        }
                        // The fallback also covers a missing KeyAry, no matching journey, a
                        // journey without segments, or a blank city name.
                        if (string.IsNullOrEmpty(requiredControl.ExtraServiceOriginDestination))
                        {
                            requiredControl.ExtraServiceOriginDestination = originDestination != null ? GetFormattedOriginDestination(originDestination) : string.Empty;
                            requiredControl.Origin = string.Empty;
                            requiredControl.Destination = string.Empty;
                        }

                    }
                    #endregion

                    #region Extracting Date format from Format tag

                    // Format is kept only for TextBox controls, and every other type gets an empty
                    // Format here. The DatePicker stage below reads the Format element again for
                    // date controls.
                    if (requiredControl.ControlType.Equals("TextBox", StringComparison.InvariantCultureIgnoreCase) && controlRaw.Descendants("Format").Count() > 0)
                    {
                        requiredControl.Format = controlRaw.Descendants("Format").First().Value;
                        // ToLower makes the match case-insensitive, so "DD/MM/YYYY" also turns the
                        // textbox into a DatePicker. TryParse uses the current culture, and a
                        // failed parse leaves DatePickerValue unset at this point.
                        if (requiredControl.Format.ToLower().Contains("dd/mm/yyyy"))
                        {
                            requiredControl.ControlType = "DatePicker";
                            if (controlRaw.Descendants("Value").Any() && !string.IsNullOrEmpty(controlRaw.Descendants("Value").First().Value) && DateTime.TryParse(controlRaw.Descendants("Value").First().Value, out DateTime tempDate))
                            {
                                requiredControl.DatePickerValue = tempDate;
                            }
                        }
                    }
                    else
                    {
                        requiredControl.Format = string.Empty;
                    }
                    #endregion

                    #region  Find display text of the charge for Dropdown options, for checkbox it will be displayed on display text
                    // The Name comparison is case-sensitive. Each baggage item takes the first
                    // charge whose Value equals its own, so "20kg" with value BAG20 and a 35 "eur"
                    // charge becomes "20kg - 35 EUR". The amount uses the default number
                    // formatting here, not the fixed two decimals used elsewhere.
                    if (requiredControl.ControlType.Equals("Dropdown", StringComparison.InvariantCultureIgnoreCase) && requiredControl.Name.Equals("Baggage"))
                    {
                        requiredControl.ItemAry.ForEach(item =>
                        {
                            var charge = requiredControl.ChargesAry.Where(c => c.Value.Equals(item.Value)).FirstOrDefault();
                            if (charge != null)
                            {
                                item.Display = item.Display + " - " + charge.Amount + " " + charge.Currency.ToUpper();
                            }
                        });
                    }
                    #endregion

                    #region  Find display text of the charge for Dropdown and change checkboxchargedisplay to Price range
                    if (requiredControl.ControlType.Equals("Dropdown", StringComparison.InvariantCultureIgnoreCase) && requiredControl.AssocParam.Equals("Extras", StringComparison.InvariantCultureIgnoreCase) && requiredControl.ChargesAry.Any())
                    {
                        // A minCharge of -1 marks "no amount seen yet", so the first charge sets
                        // it. maxCharge starts at 0.
                        double minCharge = -1;
                        double maxCharge = 0;
                        foreach (var charge in requiredControl.ChargesAry)
                        {
                            minCharge = minCharge == -1 ? charge.Amount : minCharge < charge.Amount ? minCharge : charge.Amount;
                            maxCharge = maxCharge > charge.Amount ? maxCharge : charge.Amount;
                        }
                        // Amounts 10, 25 and 15 give "10.00 to  25.00" with two spaces before the
                        // upper bound, while equal amounts give a single "10.00". The currency
                        // always comes from the first charge, and the result replaces the
                        // CheckBoxChargeDisplay set earlier.
                        if (minCharge == maxCharge)
                            requiredControl.CheckBoxChargeDisplay = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", minCharge) + " " + requiredControl.ChargesAry.FirstOrDefault().Currency;
                        else
                            requiredControl.CheckBoxChargeDisplay = minCharge.ToString("0.00", CultureInfo.InvariantCulture) + " to  " + maxCharge.ToString("0.00", CultureInfo.InvariantCulture) + " " + requiredControl.ChargesAry.FirstOrDefault().Currency;
                    }
                    #endregion

                    #region Date Picker Controls Value Extraction
                    // This covers controls that arrived as DatePicker and textboxes converted
                    // above. The Format is read again because the textbox stage leaves an empty
                    // Format on controls that did not start as TextBox.
                    if (requiredControl.ControlType.Equals("DatePicker", StringComparison.InvariantCultureIgnoreCase))
                    {
                        XElement format = controlRaw.Descendants("Format").FirstOrDefault();
                        if (format != null)
                        {
                            requiredControl.Format = format.Value;
                        }
                        if (controlRaw.Descendants("Value").Any() && !string.IsNullOrEmpty(controlRaw.Descendants("Value").First().Value))
                        {
                            // A format specifier has no effect on a string argument, so the raw
                            // Value text is handed to DateTime.Parse with the current culture.
                            // Text that cannot be parsed throws FormatException here, even for a
                            // converted textbox whose TryParse above failed quietly.
                            requiredControl.DatePickerValue = DateTime.Parse(string.Format("{0:" + requiredControl.Format + "}", controlRaw.Descendants("Value").First().Value.ToString()));
                        }
                    }
                    #endregion

                    #region Other Extra Service Extraction From Control Group
                    if (requiredControl.ControlType.Equals("SeatMap", StringComparison.InvariantCultureIgnoreCase))
                    {
                       
                        // The whole control element is kept on the model.
                        requiredControl.seatMapXML = controlRaw;
                        List<XElement> seatPriceNode = controlRaw.Descendants("Control").Descendants("SeatsPrice").ToList();
                        if (seatPriceNode.Any())
                        {
                            string minAmount = seatPriceNode.FirstOrDefault().Element("MinAmount").Value;
                            string maxAmount = seatPriceNode.FirstOrDefault().Element("MaxAmount").Value;
                            // MinAmount and MaxAmount are compared as text, so "10" and "10.00"
                            // count as different. The format specifier does not apply to the
                            // concatenated string, so amounts appear exactly as written, for
                            // example "12.5 to  30 EUR".
                            if (minAmount == maxAmount)
                            {
                                requiredControl.CheckBoxChargeDisplay = String.Format(CultureInfo.InvariantCulture, "{0:0.00}", minAmount + " " + seatPriceNode.FirstOrDefault().Element("Currency").Value);
                            }
                            else
                            {
                                requiredControl.CheckBoxChargeDisplay = String.Format(CultureInfo.InvariantCulture, "{0:0.00}", minAmount + " to  " + maxAmount + " " + seatPriceNode.FirstOrDefault().Element("Currency").Value);
                            }
                        }
                    }
                    #endregion

                    #region ExtraService extraction data insertion

                    if (controlRaw.Descendants("DescAry").Any())
                    {
                        if (controlRaw.Descendants("Type").Any())
                        {
                            // Type and TypeDisplay are searched at any depth, and TypeDisplay is
                            // read only when a Type element also exists.
                            requiredControl.ExtraServiceType = controlRaw.Descendants("Type").FirstOrDefault().Value;
                            if (controlRaw.Descendants("TypeDisplay").Any())
                            {
                                requiredControl.ExtraServicesTypeDescription = controlRaw.Descendants("TypeDisplay").FirstOrDefault().Value;
                            }
                        }
                        string tip = string.Empty;
                        // Every Desc element is joined with a line break after each one, so "A"
                        // and "B" give "A", newline, "B", newline, with a trailing break.
                        List<string> tooltips = controlRaw.Descendants("Desc").Select(item => item.Value).ToList();
                        foreach (string tooltip in tooltips)
                        {
                            tip = tip + tooltip + Environment.NewLine;
                        }
                        requiredControl.ToolTipShown = tip;
                    }
                    else if (requiredControl.AssocParam.Equals("Extras", StringComparison.OrdinalIgnoreCase))
                    {
                        // For Extras controls without a DescAry, the description prefers
                        // TypeDisplay, then Type, and falls back to "ANCILLARIES". A control
                        // hidden by PTCVisibility has type "HideControl" and is skipped here.
                        if (requiredControl.ControlType.Equals("CheckBox", StringComparison.OrdinalIgnoreCase) || requiredControl.ControlType.Equals("Dropdown", StringComparison.OrdinalIgnoreCase) || requiredControl.ControlType.Equals("TextBox", StringComparison.OrdinalIgnoreCase))
                        {
                            if (controlRaw.Descendants("TypeDisplay").Any())
                            {
                                requiredControl.ExtraServicesTypeDescription = controlRaw.Descendants("TypeDisplay").FirstOrDefault().Value;
                            }
                            else if (controlRaw.Descendants("Type").Any())
                            {
                                requiredControl.ExtraServicesTypeDescription = controlRaw.Descendants("Type").FirstOrDefault().Value;
                            }
                            else
                            {
                                requiredControl.ExtraServicesTypeDescription = "ANCILLARIES";
                            }
                        }
                    }

                    #endregion

                    #region  Tooltip Extraction
                    // When a ToolTip element exists it must contain a boolean HasToolTip child.
                    // Description is read only when that flag is true.
                    requiredControl.HasTooltip = false;
                    if (controlRaw.Descendants("ToolTip").Any())
                    {
                        requiredControl.HasTooltip = bool.Parse(controlRaw.Descendants("ToolTip").FirstOrDefault().Element("HasToolTip").Value);
                        if (requiredControl.HasTooltip)
                        {
                            requiredControl.TooltipText = controlRaw.Descendants("ToolTip").FirstOrDefault().Element("Description").Value;
                        }
                    }
                    #endregion

                    #region To set IsOptAdt value on dateofbirth element for ADT

                    if (requiredControl.Name.Equals("DateOfBirth", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(requiredControl.IsOptAdt))
                        {
                            // This runs after the MandatoryOnlyFirstAdult rule, so IsOptAdt makes
                            // an adult's date of birth optional again even for the first adult.
                            // The "ADT" match here is case-sensitive, unlike the DisplayText rule
                            // above. An IsOptAdt value such as "yes" makes bool.Parse throw.
                            if (requiredControl.PaxType.Equals("ADT") && !requiredControl.IsOpt && bool.Parse(requiredControl.IsOptAdt))
                            {
                                requiredControl.IsOpt = true;
                            }
                        }
                    }

                    #endregion

                    #region ValueAry insertion
                    if (controlRaw.Descendants("ValueAry").Any())
                    {
                        // The dictionary is created on the first Pax element, so it stays unset
                        // when ValueAry has no Pax children. Each Pax needs id and value
                        // attributes. An empty id passes its value to SetValue, and for a repeated
                        // id the first value is kept.
                        foreach (var values in controlRaw.Descendants("ValueAry").Descendants("Pax"))
                        {
                            if (requiredControl.ValueAry == null)
                                requiredControl.ValueAry = new Dictionary<string, string>();

                            string id = values.Attributes("id").First().Value;
                            string valueForAssoc = values.Attributes("value").First().Value;

                            if (string.IsNullOrEmpty(id))
                                requiredControl.SetValue(valueForAssoc);
                            else if (!requiredControl.ValueAry.ContainsKey(id))
                                requiredControl.ValueAry.Add(id, valueForAssoc);
                        }
                    }
                    #endregion
                }
                return requiredControl;
            }
            catch (Exception se)
            {
                throw se;
            }
        }
    }
}
