/*
 * Turns required-control definitions into a flat dictionary of form components, and reads
 * vendor-specific XML into settings and price-difference models. Every component builder shares
 * one counter, passed by reference, that hands out the next free id. Each builder registers a
 * component in the dictionary under that id and lists the id in its parent's Children, so the tree
 * is held as id references. LoadVSDSettings fills VSDSettings, and LoadPriceDifferences reads
 * Service from it afterwards. getFareDifferences and FillPriceDifferenceFareModel parse the
 * per-passenger-type fare changes for a modification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.ContentBrokerProxy.Models;
using Fenvato.ContentBrokerProxy.Models.VSD;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {
        /// <summary>
        /// Adds a row panel under the credit-card billing component and fills it with the controls
        /// named exactly CCAddress and CCZip, in that order. The panel takes its id before
        /// AddControlsToContainer runs, so its id is lower than the ids of its controls.
        /// </summary>
        private void PrepareCreditCardThirdRow(ref int countComponents, Dictionary<int, Component> components, Component creditCardBilling, List<RequiredControlModel> creditCardBillingControls)
        {
            Component thirdRow = new Component
            {
                Id = countComponents++,
                Type = "booking-assistant/component-types/PANEL_CONTENT",
                Visible = true,
                DisplayRow = true,
                AssociationGroup = "BILLING",
                Name = "ccThirdRowPanel",
                AssocParam = "Billing.CreditCard"
            };
            // The dictionary entry and the parent's child reference must both exist; the parent
            // only stores ids, which are resolved through this dictionary.
            components.Add(thirdRow.Id, thirdRow);
            creditCardBilling.Children.Add(thirdRow.Id);
            // Name matching uses string.Equals, so it is case-sensitive, and FirstOrDefault picks
            // the first control with each name.
            List<RequiredControlModel> thirdRowControls = new List<RequiredControlModel> 
                {   creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCAddress")),
                    creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCZip"))
                };
            // The row's controls are tagged with the BILLING association group and an empty pax,
            // so only controls with no VisibilityByPassengers are added.
            AddControlsToContainer(ref countComponents, components, thirdRowControls, thirdRow, "BILLING");
        }

        /// <summary>
        /// Same layout as the third row, holding the controls named CCCity and CCCountry; calling
        /// it after the third row keeps the rows in order in the billing component's Children.
        /// </summary>
        private void PrepareCreditCardFourthRow(ref int countComponents, Dictionary<int, Component> components, Component creditCardBilling, List<RequiredControlModel> creditCardBillingControls)
        {
            Component fourthRow = new Component
            {
                Id = countComponents++,
                Type = "booking-assistant/component-types/PANEL_CONTENT",
                Visible = true,
                DisplayRow = true,
                AssociationGroup = "BILLING",
                Name = "ccFourthRowPanel",
                AssocParam = "Billing.CreditCard"
            };
            components.Add(fourthRow.Id, fourthRow);
            creditCardBilling.Children.Add(fourthRow.Id);
            List<RequiredControlModel> fourthRowControls = new List<RequiredControlModel> 
                {   creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCCity")),
                    creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCCountry"))
                };
            AddControlsToContainer(ref countComponents, components, fourthRowControls, fourthRow, "BILLING");
        }
        /// <summary>
        /// Creates a titled panel under componentParent and adds the given controls to it.
        /// associationGroup and pax are passed through unchanged, so pax decides which
        /// passenger-specific controls appear in this panel.
        /// </summary>
        private void CreatePanelPassengerInfo(ref int countComponents, Dictionary<int, Component> components, Component componentParent, List<RequiredControlModel> controls, string titlePanel, string associationGroup = "", string pax  ="")
        {
            Component panelPassenger = new Component();
            // Post-increment: the panel takes the current counter value and the counter moves on
            // for the controls that follow.
            panelPassenger.Id = countComponents++;
            panelPassenger.Title = titlePanel;
            panelPassenger.Type = "booking-assistant/component-types/PANEL_CONTENT";

            components.Add(panelPassenger.Id, panelPassenger);
            componentParent.Children.Add(panelPassenger.Id);

            AddControlsToContainer(ref countComponents, components, controls, panelPassenger, associationGroup, pax);
        }

        /// <summary>
        /// Turns each control definition into a child component of the given container. It maps
        /// ControlType to a component type, copies the shared attributes, decides visibility, and
        /// nests the child in a two-column container when the control has a column code. Ids always
        /// come from the shared counter; the dictionary's Add would throw on a repeated id.
        /// </summary>
        private void AddControlsToContainer(ref int countComponents, Dictionary<int, Component> components, List<RequiredControlModel> controls, 
                    Component panelPassenger, string associationGroup = "", string pax = "")
        {
            try
            {
                foreach (RequiredControlModel control in controls)
                {
                    // "NOCODE" marks a control with no column grouping; any other value is used as
                    // the key of the two-column container it joins.
                    bool isColumn = control.DisplayInTwoColumsCode != "NOCODE";
                    // Controls tied to one passenger type are skipped unless it equals pax. For
                    // example, with pax "ADT" a control whose VisibilityByPassengers is "CHD"
                    // creates nothing and uses no id.
                    if (string.IsNullOrEmpty(control.VisibilityByPassengers) || control.VisibilityByPassengers == pax)
                    {
                        Component compChild = new Component();
                        compChild.Id = countComponents++;
                        compChild.Label = control.DisplayText;
                        if (control.Image != null)
                        {
                            compChild.Image = control.Image;
                        }
                        // KeyAry is copied only when it has at least one key, so an empty key set
                        // leaves the component's own value as it was.
                        if (control.KeyAry.Keys != null && control.KeyAry.Keys.Count() > 0)
                        {
                            compChild.KeyAry = control.KeyAry;
                        }
                        if (!string.IsNullOrEmpty(control.ControlGroupName))
                        {
                            compChild.ControlGroupName = control.ControlGroupName;
                        }

                        // ToUpper makes the type match case-insensitive; an unrecognised type
                        // falls to the default branch and renders as a text input with no value
                        // set.
                        switch (control.ControlType.ToUpper())
                        {
                            case "TEXTBOX":
                                compChild.Type = "booking-assistant/component-types/INPUT_TEXT";
                                compChild.Value = control.TextBoxValue;
                                if (!string.IsNullOrEmpty(control.Format))
                                {
                                    compChild.Format = control.Format;
                                }
                                compChild.MinLength = control.MinLength;
                                compChild.MaxLength = control.MaxLength;
                                compChild.Pattern = control.Pattern;
                                compChild.Placeholder = control.PlaceHolder;
                                break;
                            case "CHECKBOX":
                                compChild.Type = "booking-assistant/component-types/INPUT_CHECKBOX";
                                // Convert.ToString turns the checkbox value into its string form,
                                // because the component stores every kind of value as a string.
                                compChild.Value = Convert.ToString(control.CheckBoxValue);
                                compChild.ChargesAry = control.ChargesAry;
                                break;
                            case "DROPDOWN":
                                compChild.Type = "booking-assistant/component-types/DROPDOWN";
                                compChild.ItemAry = control.ItemAry;
                                compChild.ChargesAry = control.ChargesAry;
                                compChild.Value = control.DropdownValue;
                                break;
                            case "DATEPICKER":
                                compChild.Type = "booking-assistant/component-types/DATEPICKER";
                                compChild.Format = control.Format;
                                // The date is only written when present; it is converted to
                                // DateTime and formatted with the sortable "s" pattern
                                // (yyyy-MM-ddTHH:mm:ss).
                                if(control.DatePickerValue != null) {
                                    DateTime date = Convert.ToDateTime(control.DatePickerValue);
                                    compChild.Value = date.ToString("s");
                                    }
                                break;
                            case "HIDDEN":
                                compChild.Type = "booking-assistant/component-types/HIDDEN";
                                compChild.Value = control.TextBoxValue;
                                break;
                            default:
                                compChild.Type = "booking-assistant/component-types/INPUT_TEXT";
                                break;
                        }
                        
                        // Runs once the type and value are set, keyed by the control name.
                        SetMultiValueProperties(compChild, control.Name);

                        if (control.JourneyGroup != null)
                        {
                            compChild.JourneyGroup = control.JourneyGroup;
                        }
                        
                        compChild.ToolTipShown = control.ToolTipShown;
                        compChild.IsEnabled = control.IsEnabled;
                        // The definition stores optionality, so required is its negation: IsOpt
                        // false gives IsRequired true.
                        compChild.IsRequired = !control.IsOpt;
                        compChild.AssociationGroup = associationGroup;
                        // Each control is stamped with the key of the last entry in Steps at the
                        // time it is built.
                        compChild.StepId = Steps.LastOrDefault().Key;                        
                        compChild.Pax = pax;
                        compChild.Name = control.Name;
                        compChild.AssocParam = control.AssocParam;
                        compChild.PerPax = control.PerPax;
                        compChild.PerDir = control.PerDir;
                        compChild.TypeDescription = control.ExtraServiceType;
                        compChild.ProviderDefinedType = control.ProviderDefinedType;
                        compChild.TypeDisplay = control.ExtraServiceType;
                        compChild.GroupControl = control.GroupControl;

                        // Visibility rule: a control with a FamilyId shows only when it equals
                        // FamilySelected. Without a FamilyId, HideWhenEmptyAndReadOnly hides it
                        // whatever its value, and any other control is visible.
                        if (!string.IsNullOrEmpty(control.FamilyId))
                        {
                            compChild.FamilyId = control.FamilyId;
                            compChild.Visible = (control.FamilyId == FamilySelected) ? true : false;
                        }
                        else if(control.HideWhenEmptyAndReadOnly)
                        {
                            compChild.Visible = false;
                        }
                        else {
                            compChild.Visible = true;
                        }

                        if (isColumn)
                        {
                            //when panel two columns generate container and the containers
                            //we add when exists container whit the code control or search
                            //list else add container and controls
                            Component containerTwoColumns = components.Where(c => c.Value.Type == "booking-assistant/component-types/CONTAINER"
                                && c.Value.Value == control.DisplayInTwoColumsCode && c.Value.Pax == pax).Select(c => c.Value).FirstOrDefault();

                            // A new container takes the id already given to the child, and the
                            // child is renumbered. For example, with the counter at 10 the child
                            // first gets 10 and the counter moves to 11. The container then takes
                            // 10 and the child becomes 11, leaving the counter at 12.
                            if (containerTwoColumns == null)
                            {
                                containerTwoColumns = new Component(); 
                                containerTwoColumns.Id = compChild.Id; 

                                compChild.Id = countComponents++;
                                
                                containerTwoColumns.Type = "booking-assistant/component-types/CONTAINER"; 
                                containerTwoColumns.Value = control.DisplayInTwoColumsCode;
                                containerTwoColumns.Pax = pax;
                                containerTwoColumns.Visible = true;
                                containerTwoColumns.DisplayRow = true;
                                containerTwoColumns.Children.Add(compChild.Id);

                                components.Add(containerTwoColumns.Id, containerTwoColumns);
                                // Only the container is listed in the panel; the child is
                                // reachable through the container's Children.
                                panelPassenger.Children.Add(containerTwoColumns.Id);

                            }
                            else
                            {
                                containerTwoColumns.Children.Add(compChild.Id);
                            }

                        }
                        else
                        {
                            panelPassenger.Children.Add(compChild.Id);
                        }

                        // Added after any renumbering above, so the dictionary key matches the
                        // child's final id.
                        components.Add(compChild.Id, compChild);

                        // Generating triggers
                        if (control.TriggersList.Count > 0)
                        {
                            // Triggers are recorded under the final component id, and only for
                            // controls that define at least one.
                            triggersList.Add(compChild.Id, control.TriggersList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }       

        /// <summary>
        /// Copies vendor-specific settings into VSDSettings. Each scalar setting is read from a
        /// direct child element; an absent element keeps the value VSDSettings already had. A null
        /// element skips everything.
        /// </summary>
        private void LoadVSDSettings(XElement vendorSpecificData)
        {
            string bookingStatus = string.Empty;
            // BookingStatus is searched at any depth, unlike the settings below, and is used only
            // to work out IsPriceLockEnabled.
            if (vendorSpecificData != null && vendorSpecificData.Descendants("BookingStatus").Any())
            {
                bookingStatus = vendorSpecificData.Descendants("BookingStatus").FirstOrDefault().Value;
            }

            if (vendorSpecificData != null)
            {
                VSDSettings.Supplier = vendorSpecificData.Element("Supplier") != null ? vendorSpecificData.Element("Supplier").Value : VSDSettings.Supplier;
                VSDSettings.Provider = vendorSpecificData.Element("Provider") != null ? vendorSpecificData.Element("Provider").Value : VSDSettings.Provider;
                VSDSettings.Carrier = vendorSpecificData.Element("Carrier") != null ? vendorSpecificData.Element("Carrier").Value : VSDSettings.Carrier;
                VSDSettings.ContentType = vendorSpecificData.Element("ContentType") != null ? vendorSpecificData.Element("ContentType").Value : VSDSettings.ContentType;
                // Convert.ToBoolean accepts "True" or "False" in any case, and throws
                // FormatException on any other text.
                VSDSettings.CCFeeIncludedInBaseFare = vendorSpecificData.Element("CCFeeIncludedInBaseFare") != null ? Convert.ToBoolean(vendorSpecificData.Element("CCFeeIncludedInBaseFare").Value) : VSDSettings.CCFeeIncludedInBaseFare;                
                VSDSettings.ProviderHoldEnabled = vendorSpecificData.Element("ProviderHoldEnabled") != null ? Convert.ToBoolean(vendorSpecificData.Element("ProviderHoldEnabled").Value) : VSDSettings.ProviderHoldEnabled;
                VSDSettings.ProviderCancelEnabled = vendorSpecificData.Element("ProviderCancelEnabled") != null ? Convert.ToBoolean(vendorSpecificData.Element("ProviderCancelEnabled").Value) : VSDSettings.ProviderCancelEnabled;
                VSDSettings.CarrierHoldType  = vendorSpecificData.Element("CarrierHoldType") != null ? vendorSpecificData.Element("CarrierHoldType").Value : VSDSettings.CarrierHoldType;
                VSDSettings.CarrierCancelEnabled = vendorSpecificData.Element("CarrierCancelEnabled") != null ? Convert.ToBoolean(vendorSpecificData.Element("CarrierCancelEnabled").Value) : VSDSettings.CarrierCancelEnabled;
                // Convert.ToInt32 parses the text with the current culture and throws on text that
                // is not a whole number.
                VSDSettings.ProviderCredentialsType = vendorSpecificData.Element("ProviderCredentialsType") != null ? Convert.ToInt32(vendorSpecificData.Element("ProviderCredentialsType").Value) : VSDSettings.ProviderCredentialsType;
                VSDSettings.ProviderCredentialsTypeDescription = vendorSpecificData.Element("ProviderCredentialsTypeDescription") != null ? vendorSpecificData.Element("ProviderCredentialsTypeDescription").Value : VSDSettings.ProviderCredentialsTypeDescription;
                VSDSettings.BookingReference = vendorSpecificData.Element("BookingReference") != null ? vendorSpecificData.Element("BookingReference").Value : VSDSettings.BookingReference;                
                VSDSettings.IsTestMode = vendorSpecificData.Element("IsTestMode") != null ? Convert.ToBoolean(vendorSpecificData.Element("IsTestMode").Value) : VSDSettings.IsTestMode;
                // Must stay after the ProviderHoldEnabled line, which it reads. For example, hold
                // enabled with status "Ticketed" gives false, and hold enabled with any other or
                // missing status gives true.
                VSDSettings.IsPriceLockEnabled = VSDSettings.ProviderHoldEnabled && bookingStatus != "Ticketed";
                VSDSettings.PricingEnabled = vendorSpecificData.Element("PricingEnabled") != null ? Convert.ToBoolean(vendorSpecificData.Element("PricingEnabled").Value) : VSDSettings.PricingEnabled;
                VSDSettings.Service = vendorSpecificData.Element("Service") != null ? vendorSpecificData.Element("Service").Value : VSDSettings.Service;
                VSDSettings.BookReqType = vendorSpecificData.Element("BookReqType") != null ? vendorSpecificData.Element("BookReqType").Value : VSDSettings.BookReqType;

                //Extras
                if (vendorSpecificData.Descendants("MetadataPriceRequest").Any())
                {
                    // Stores the whole first matching element, tags included, as XML text rather
                    // than its inner value.
                    VSDSettings.MetadataPriceRequest = vendorSpecificData.Descendants("MetadataPriceRequest").FirstOrDefault().ToString();
                }
                if (vendorSpecificData.Descendants("ModifyMods").Any())
                {
                    VSDSettings.ModifyMods = vendorSpecificData.Descendants("ModifyMods").FirstOrDefault().ToString();
                }
			    VSDSettings.StoreEnabled = vendorSpecificData.Element("StoreEnabled") != null ? Convert.ToBoolean(vendorSpecificData.Element("StoreEnabled").Value) : VSDSettings.StoreEnabled;

                // Both objects are recreated on every call that has vendor data, so values from an
                // earlier call are dropped even when the XML lacks these sections.
                VSDSettings.AuthorizationInfo = new AuthorizationInfo();
                VSDSettings.ContextSharingTokenInfo = new ContextSharingTokenInfo();

                if (vendorSpecificData.Descendants("AuthorizationInfo").Any())
                {
                    var authorizationInfo = vendorSpecificData.Descendants("AuthorizationInfo").FirstOrDefault();
                    // Expects AuthorizationToken, PCC and GDS to be present inside
                    // AuthorizationInfo, since Value is read straight from FirstOrDefault.
                    VSDSettings.AuthorizationInfo.AuthorizationToken = authorizationInfo.Descendants("AuthorizationToken").FirstOrDefault().Value;
                    VSDSettings.AuthorizationInfo.PCC = authorizationInfo.Descendants("PCC").FirstOrDefault().Value;
                    VSDSettings.AuthorizationInfo.GDS = authorizationInfo.Descendants("GDS").FirstOrDefault().Value;
                }
                if (vendorSpecificData.Descendants("ContextSharingTokenInfo").Any())
                {
                    var contextSharingTokenInfo = vendorSpecificData.Descendants("ContextSharingTokenInfo").FirstOrDefault();
                    // Both SecurityContextToken and SessionToken are expected inside
                    // ContextSharingTokenInfo.
                    VSDSettings.ContextSharingTokenInfo.SecurityContextToken = contextSharingTokenInfo.Descendants("SecurityContextToken").FirstOrDefault().Value;
                    VSDSettings.ContextSharingTokenInfo.SessionToken = contextSharingTokenInfo.Descendants("SessionToken").FirstOrDefault().Value;
                }
                if (vendorSpecificData.Descendants("FileFinishingValues").Any())
                {
                    // FileFinishingValues is replaced only when the section exists; otherwise the
                    // previous object stays. Each of its seven children is read without a presence
                    // check.
                    var FfVal = vendorSpecificData.Descendants("FileFinishingValues").FirstOrDefault();
                    VSDSettings.FileFinishingValues = new FileFinishingValues();
                    //segmentNumbers
                    VSDSettings.FileFinishingValues.SegmentNumbers = FfVal.Descendants("SegmentNumbers").FirstOrDefault().Value;
                    //carrierCode
                    VSDSettings.FileFinishingValues.CarrierCode = FfVal.Descendants("CarrierCode").FirstOrDefault().Value;
                    //provider
                    VSDSettings.FileFinishingValues.Provider = FfVal.Descendants("Provider").FirstOrDefault().Value;
                    //fulfillmentType
                    VSDSettings.FileFinishingValues.FulfillmentType = FfVal.Descendants("FulfillmentType").FirstOrDefault().Value;
                    //holdFulfillmentTypes
                    VSDSettings.FileFinishingValues.HoldFulfillmentTypes = FfVal.Descendants("HoldFulfillmentTypes").FirstOrDefault().Value;
                    //paymentTypeDescription
                    VSDSettings.FileFinishingValues.PaymentTypeDescription = FfVal.Descendants("PaymentTypeDescription").FirstOrDefault().Value;
                    //passengersRequiringSeats
                    VSDSettings.FileFinishingValues.PassengersRequiringSeats = FfVal.Descendants("PassengersRequiringSeats").FirstOrDefault().Value;
                }
            }
        }

        /// <summary>
        /// Refreshes assocParamsSettings from GetAssocParamsSettings, replacing any earlier result.
        /// </summary>
        private void LoadAssocParamSettings()
        {
            assocParamsSettings = GetAssocParamsSettings();
        }

        /// <summary>
        /// Fills PriceDifferences only for a modification: Service must already be "Modify", so
        /// LoadVSDSettings has to run first. The first PriceDifferences element must also have
        /// child elements.
        /// </summary>
        private void LoadPriceDifferences(XElement vendorSpecificData)
        {
            if (vendorSpecificData != null && VSDSettings.Service == "Modify" &&
                vendorSpecificData.Descendants("PriceDifferences").Any() && vendorSpecificData.Descendants("PriceDifferences").First().HasElements)
            {
                var priceDifferences = vendorSpecificData.Descendants("PriceDifferences").First();
                // Amounts are parsed with the invariant culture, so "12.50" reads as 12.5 whatever
                // the server culture is.
                this.PriceDifferences.TotalDifferences.Amount = Convert.ToDouble(priceDifferences.Descendants("TotalDifference").First().Attribute("Amount").Value, System.Globalization.CultureInfo.InvariantCulture);
                this.PriceDifferences.TotalDifferences.CurrencyCode = priceDifferences.Descendants("TotalDifference").First().Attribute("CurrencyCode").Value;
                // IsRefund must be a textual boolean; Amount, CurrencyCode and IsRefund are all
                // expected on the first TotalDifference.
                this.PriceDifferences.TotalDifferences.isRefund = Convert.ToBoolean(priceDifferences.Descendants("TotalDifference").First().Attribute("IsRefund").Value);
                this.PriceDifferences.FareDifferences = getFareDifferences(priceDifferences.Descendants("FareDifferences").First());
                // Fares are searched across the whole vendor data, not only inside
                // PriceDifferences, and are kept as raw XML text.
                if (vendorSpecificData.Descendants("Fares").Any())
                {
                    this.PriceDifferences.Fares = GetFares(vendorSpecificData.Descendants("Fares"));
                }
            }
        }

        /// <summary>
        /// Concatenates the XML text of every element in order, with no separator; an empty
        /// sequence gives an empty string.
        /// </summary>
        private string GetFares(IEnumerable<XElement> fares)
        {
            string returnFares = "";
            foreach (XElement fare in fares)
            {
                returnFares += fare.ToString();
            }

            return returnFares;
        }

        /// <summary>
        /// Builds one FareModel for each Fare element found at any depth under the given node. The
        /// ptc and quantity attributes are required, and the three fare parts are filled into
        /// sub-models the new FareModel already holds.
        /// </summary>
        private List<FareModel> getFareDifferences(XElement fareDifferences)
        {
            List<FareModel> lstFares = new List<FareModel>();
            foreach(XElement fare in fareDifferences.Descendants("Fare"))
            {
                FareModel fModel = new FareModel();
                if (fare != null)
                {
                    fModel.Ptc = fare.Attribute("ptc").Value;
                    fModel.Quantity = Convert.ToInt32(fare.Attribute("quantity").Value);
                    // A missing OriginalFare, NewFare or ChangeFee yields null, which
                    // FillPriceDifferenceFareModel skips, leaving that sub-model in its default
                    // state.
                    FillPriceDifferenceFareModel(fare.Descendants("OriginalFare").FirstOrDefault(), fModel.OriginalFare);
                    FillPriceDifferenceFareModel(fare.Descendants("NewFare").FirstOrDefault(), fModel.NewFare);
                    FillPriceDifferenceFareModel(fare.Descendants("ChangeFee").FirstOrDefault(), fModel.ChangeFee);
                }
                lstFares.Add(fModel);
            }
            return lstFares;
        }

        /// <summary>
        /// Copies currency, amount and the breakdown components of one fare node into the given
        /// model. CurrencyCode and Amount are required, while every component attribute is optional
        /// and has a default.
        /// </summary>
        private void FillPriceDifferenceFareModel(XElement fareNode, PriceDifferenceFareModel priceDifferenceFareModel)
        {
            if (fareNode != null)
            {
                priceDifferenceFareModel.CurrencyCode = fareNode.Attribute("CurrencyCode").Value;
                priceDifferenceFareModel.Amount = Convert.ToDouble(fareNode.Attribute("Amount").Value, System.Globalization.CultureInfo.InvariantCulture);
                // Component elements are taken from any depth and appended to the existing
                // Components list, which is not cleared first, so calling this twice on one model
                // adds them twice.
                if (fareNode.Descendants("Component") != null && fareNode.Descendants("Component").Any())
                {
                    foreach(XElement componentNode in fareNode.Descendants("Component"))
                    {
                        PriceDifferenceFareComponentModel priceDifferenceFareComponentModel = new PriceDifferenceFareComponentModel();
                        // Defaults when an attribute is missing: Amount 0, Code and Currency
                        // empty, DecimalPlaces 0, NegativeIndicator false and Quantity 1.
                        priceDifferenceFareComponentModel.Amount = componentNode.Attributes("Amount").Any() ? 
                            Convert.ToDouble(componentNode.Attribute("Amount").Value, System.Globalization.CultureInfo.InvariantCulture) : 0;
                        priceDifferenceFareComponentModel.Code = componentNode.Attributes("Code").Any() ? componentNode.Attribute("Code").Value : string.Empty;
                        priceDifferenceFareComponentModel.Currency = componentNode.Attributes("Currency").Any()? componentNode.Attribute("Currency").Value : string.Empty;
                        priceDifferenceFareComponentModel.DecimalPlaces = componentNode.Attributes("DecimalPlaces").Any()?
                            Convert.ToInt32(componentNode.Attribute("DecimalPlaces").Value, System.Globalization.CultureInfo.InvariantCulture) : 0;
                        priceDifferenceFareComponentModel.NegativeIndicator = componentNode.Attributes("NegativeIndicator").Any() ? 
                            Convert.ToBoolean(componentNode.Attribute("NegativeIndicator").Value, System.Globalization.CultureInfo.InvariantCulture) : false;
                        priceDifferenceFareComponentModel.Quantity = componentNode.Attributes("Quantity").Any() ? 
                            Convert.ToInt32(componentNode.Attribute("Quantity").Value, System.Globalization.CultureInfo.InvariantCulture) : 1;
                        // Reference lists are split on single spaces, so "J1 J2" becomes ["J1",
                        // "J2"]; a missing attribute gives an empty list.
                        priceDifferenceFareComponentModel.JourneyRefNumberRPHList = componentNode.Attributes("JourneyRefNumberRPHList").Any() ?
                            componentNode.Attribute("JourneyRefNumberRPHList").Value.Split(' ').ToList() : new List<string>();
                        priceDifferenceFareComponentModel.PassengerRPHList = componentNode.Attributes("PassengerRPHList").Any() ?
                            componentNode.Attribute("PassengerRPHList").Value.Split(' ').ToList() : new List<string>();
                        priceDifferenceFareModel.Components.Add(priceDifferenceFareComponentModel);
                    }
                }
            }
        }
    }
}
