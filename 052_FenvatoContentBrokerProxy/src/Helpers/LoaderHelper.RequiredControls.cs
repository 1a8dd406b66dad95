/*
 * Builds lists of required-control models from the vendor-specific XML response, grouped by which
 * part of a booking form they belong to. Each control is matched by the prefix of its
 * Data/AssocParam text, then turned into a model by CreateRequiredControl. Passenger controls are
 * filtered to per-passenger entries and get values for the passenger they belong to. Contact and
 * billing controls are shaped as a single adult passenger with hidden controls removed. The shared
 * vendorSpecificDataResponse field must be loaded first, or every lookup returns an empty result.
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
        /// <summary>
        /// Returns one entry per passenger, keyed by PassengerNumber as invariant text, so
        /// passengers 1 and 2 give keys "1" and "2". Each value is a one-element outer list holding
        /// the PaxInfo, Extras and Unknown controls, in that order. ToDictionary throws if two
        /// passengers share a number.
        /// </summary>
        private Dictionary<string, List<List<RequiredControlModel>>> GetPassengerRequiredControls(List<PersonModel> passengers, List<OriginDestinationModel> originDestinations)
        {
            var requiredControls = new Dictionary<string, List<List<RequiredControlModel>>>();
            // With no passengers the empty dictionary created above is returned.
            if (passengers.Any())
            {
                // Each of the three lookups keeps only controls marked PerPax, and all three pass
                // the first-adult flag through to CreateRequiredControl.
                requiredControls = passengers.Select(p => new { p, passengerReqControls = GetRequiredControls("PaxInfo", p.PassengerTypeCode, originDestinations, true, IsFirstAdultPassenger(p)).Where(u => u.PerPax)})
                 .Select(a => new { a, passengerExtrasReqControls = GetRequiredControls("Extras", a.p.PassengerTypeCode, originDestinations, true, IsFirstAdultPassenger(a.p)).Where(u => u.PerPax) })
                 .Select(a => new { a, passengerUnknownReqControls = GetRequiredControls("Unknown", a.a.p.PassengerTypeCode, originDestinations, true, IsFirstAdultPassenger(a.a.p)).Where(u => u.PerPax) })
                 .Select(a => new { Key = a.a.a.p.PassengerNumber.ToString(CultureInfo.InvariantCulture),
                     Value = new List<List<RequiredControlModel>>()
                     {
                         FillPassengerValues(a.a.a.passengerReqControls.Concat(a.a.passengerExtrasReqControls).Concat(a.passengerUnknownReqControls).ToList(), 
                         a.a.a.p)
                     }
                 }).ToDictionary(k => k.Key, v => v.Value);
            }
            return requiredControls;
        }

        /// <summary>
        /// To identify if the passenger is first adult passenger.
        /// </summary>
        private bool IsFirstAdultPassenger(PersonModel p)
        {
            // The type code comparison is exact and case-sensitive, so "adt" or an adult numbered
            // 2 yields false.
            return p.PassengerNumber == 1 && p.PassengerTypeCode == "ADT" ;
        }

        /// <summary>
        /// Selects every RequiredControl element with a Data child whose AssocParam text starts
        /// with assocParam. The match is a prefix test, so "Contact" also matches any longer value
        /// that begins with it. The result is empty when the response field is null.
        /// </summary>
        private List<RequiredControlModel> GetRequiredControls(string assocParam, string paxType, List<OriginDestinationModel> originDestinations, bool canOverWrite = true, bool IsFirstAdultPassenger = false)
        {
            var requiredControls = new List<RequiredControlModel>();
            if (vendorSpecificDataResponse != null)
            {
                requiredControls = vendorSpecificDataResponse.Descendants("RequiredControl").Select(r => new { r, dataNode = r.Element("Data") }).
                    Select(a => new { a, assocParamNode = a.dataNode == null ? null : a.dataNode.Element("AssocParam") }).Where(a => a.a.dataNode != null && assocParam != null && a.assocParamNode.Value.StartsWith(assocParam)).
                    Select(a => CreateRequiredControl(a.a.r, canOverWrite, originDestinations, paxType, IsFirstAdultPassenger)).ToList();
            }
            return requiredControls;
        }

        /// <summary>
        /// Contact controls are keyed under "Contact" in the returned dictionary.
        /// </summary>
        private Dictionary<string, List<RequiredControlModel>> GetContactRequiredControls(List<OriginDestinationModel> originDestinations)
        {
            return GetGroupedRequiredControls("Contact", originDestinations);
        }

        /// <summary>
        /// Billing controls are keyed under "Billing" in the returned dictionary.
        /// </summary>
        private Dictionary<string, List<RequiredControlModel>> GetBillingRequiredControls(List<OriginDestinationModel> originDestinations)
        {
            return GetGroupedRequiredControls("Billing", originDestinations);
        }

        /// <summary>
        /// Returns a dictionary with the single key assocParam, or an empty dictionary when no
        /// response is loaded. Controls are built as for an "ADT" passenger who is not the first
        /// adult, with no per-passenger value filling.
        /// </summary>
        private Dictionary<string, List<RequiredControlModel>> GetGroupedRequiredControls(string assocParam, List<OriginDestinationModel> originDestinations, bool canOverWrite = true)
        {
            var requiredControls = new Dictionary<string, List<RequiredControlModel>>();

            if (vendorSpecificDataResponse != null)
            {
                var controls = vendorSpecificDataResponse.Descendants("RequiredControl").Select(r => new { r, dataNode = r.Element("Data") }).
                    Select(a => new { a, assocParamNode = a.dataNode == null ? null : a.dataNode.Element("AssocParam") }).Where(a => a.a.dataNode != null && a.assocParamNode.Value.StartsWith(assocParam) && assocParam != null).
                    Select(a => CreateRequiredControl(a.a.r, canOverWrite, originDestinations, "ADT", false)).ToList();

                //Filtering Hidden Controls                
                requiredControls.Add(assocParam, controls.Where(o => !o.ControlType.Equals("HideControl", StringComparison.InvariantCultureIgnoreCase)).ToList());
            }
            return requiredControls;
        }

        /// <summary>
        /// Changes each model in place and returns the same objects. Values come from ValueAry,
        /// keyed by the passenger number as text. Any control can be turned into a "HideControl",
        /// which the caller still receives.
        /// </summary>
        private List<RequiredControlModel> FillPassengerValues(List<RequiredControlModel> passengerReqControls, PersonModel passenger)
        {
            var updatedReqControls = new List<RequiredControlModel>();
            if (passengerReqControls.Any())
            {
                updatedReqControls = passengerReqControls
                    .Select(p =>
                    {
                        if (p.Name.Equals("DateOfBirth", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // This runs before the switch, so a date of birth always takes the
                            // TEXTBOX branch, even when it was defined as a date picker.
                            p.ControlType = "TextBox"; //Overwriting DOB to Textbox typeControl
                        }

                        if (p.ValueAry != null)
                        {
                            // Upper-casing lets control types match here regardless of their case.
                            var prop = p.ControlType.ToUpper();
                            string value;
                            switch (prop)
                            {
                                case "TEXTBOX":
                                    if (p.ValueAry.TryGetValue(passenger.PassengerNumber.ToString(), out value))
                                    {
                                        p.TextBoxValue = value;
                                    }
                                    else
                                    {
                                        // With no value, a textbox is enabled unless it hides when
                                        // empty. For example, HideWhenEmptyAndReadOnly true gives
                                        // IsEnabled false, and the check below then hides it.
                                        p.IsEnabled = !p.HideWhenEmptyAndReadOnly;
                                    }
                                    break;
                                case "DROPDOWN":
                                    if (p.ValueAry.TryGetValue(passenger.PassengerNumber.ToString(), out value))
                                    {
                                        p.DropdownValue = value;
                                    }
                                    else
                                    {
                                        // Unlike the textbox case, this only turns a disabled
                                        // control on and never turns an enabled one off.
                                        if (!p.IsEnabled && !p.HideWhenEmptyAndReadOnly)
                                            p.IsEnabled = true;
                                    }
                                    break;
                                case "CHECKBOX":
                                    if (p.ValueAry.TryGetValue(passenger.PassengerNumber.ToString(), out value))
                                    {
                                        // Convert.ToBoolean accepts "True" or "false" in any case.
                                        // Other text throws a FormatException.
                                        p.CheckBoxValue = Convert.ToBoolean(value);
                                    }
                                    else
                                    {
                                        if (!p.IsEnabled && !p.HideWhenEmptyAndReadOnly)
                                            p.IsEnabled = true;
                                    }
                                    break;
                                case "DATEPICKER":
                                    if (p.ValueAry.TryGetValue(passenger.PassengerNumber.ToString(), out value))
                                    {
                                        DateTime dateValue;
                                        // A value that does not parse leaves DatePickerValue
                                        // unchanged. There is no fallback to enable the control.
                                        if (DateTime.TryParse(value, out dateValue))
                                        {
                                            p.DatePickerValue = Convert.ToDateTime(value);
                                        }
                                    }
                                    else
                                    {
                                        if (!p.IsEnabled && !p.HideWhenEmptyAndReadOnly)
                                            p.IsEnabled = true;
                                    }
                                    break;
                                default:
                                    // Unknown control types store the value as text and never
                                    // change IsEnabled.
                                    if (p.ValueAry.TryGetValue(passenger.PassengerNumber.ToString(), out value))
                                    {
                                        p.TextBoxValue = value;
                                    }
                                    break;
                            }

                            // value is null when the lookup missed. A read-only control with the
                            // hide flag and a missing or blank value is therefore hidden.
                            if (p.HideWhenEmptyAndReadOnly && p.IsEnabled == false && string.IsNullOrWhiteSpace(value))
                            {
                                p.ControlType = "HideControl";
                            } 
                        }
                        else if(p.HideWhenEmptyAndReadOnly && p.IsEnabled==false)
                        {
                            p.ControlType = "HideControl";
                        }
                        return p;
                    }).ToList();
            }
            return updatedReqControls;
        }
    }
}
