/*
 * Reads settings from the XML held in vendorSpecificDataResponse into this loader's properties,
 * and turns its Setting elements into a dictionary of display and overwrite rules. It also links
 * each trigger action to its target component and reshapes multi-value component values into
 * dropdown lists. GetParams and GetAssocParamsSettings both read that same shared XML field.
 * setTriggersReferences calls changePropertyNames for each action. SetMultiValueProperties calls
 * SetComponentValuesFromValueList for date-of-birth fields.
 */
namespace Fenvato.ContentBrokerProxy.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Fenvato.ContentBrokerProxy.Models;

    public partial class LoaderHelper
    {
        /// <summary>
        /// Does nothing when the response is null or holds any ErrorMessage element, so the
        /// properties keep their earlier values. Each flag reads the first matching element. A
        /// missing element or empty text gives that flag's default. Other text goes through
        /// bool.Parse, which throws FormatException unless it is "true" or "false"
        /// (case-insensitive, surrounding whitespace allowed).
        /// </summary>
        private void GetParams()
        {
            if (this.vendorSpecificDataResponse != null && !this.vendorSpecificDataResponse.Descendants("ErrorMessage").Any())
            {

                // Descendants returns an empty sequence, not null, so the Count test is what picks
                // the branch. The default here is false.
                if (this.vendorSpecificDataResponse.Descendants("AllowPaymentByCard") != null && this.vendorSpecificDataResponse.Descendants("AllowPaymentByCard").ToList().Count > 0)
                {
                    this.AllowPaymentByCard = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("AllowPaymentByCard").FirstOrDefault().Value) ? bool.Parse(this.vendorSpecificDataResponse.Descendants("AllowPaymentByCard").FirstOrDefault().Value) : false;
                }
                else
                {
                   this.AllowPaymentByCard = false;
                }

                if (this.vendorSpecificDataResponse.Descendants("CCFeeIncludedInBaseFare").ToList().Count > 0)
                {
                    this.CreditCardFeePreLoaded = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("CCFeeIncludedInBaseFare").FirstOrDefault().Value) ? bool.Parse(this.vendorSpecificDataResponse.Descendants("CCFeeIncludedInBaseFare").FirstOrDefault().Value) : false;
                }
                else
                {
                    this.CreditCardFeePreLoaded = false;
                }
                
                // PricingEnabled defaults to true, both when the element is missing and when its
                // text is empty.
                if (this.vendorSpecificDataResponse.Descendants("PricingEnabled") != null && this.vendorSpecificDataResponse.Descendants("PricingEnabled").ToList().Count > 0)
                {
                    this.PricingEnabled = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("PricingEnabled").FirstOrDefault().Value) ? bool.Parse(this.vendorSpecificDataResponse.Descendants("PricingEnabled").FirstOrDefault().Value) : true;
                }
                else
                {
                   this.PricingEnabled = true;
                }

                if (this.vendorSpecificDataResponse.Descendants("TestMode") != null && this.vendorSpecificDataResponse.Descendants("TestMode").ToList().Count > 0)
                {
                    // The result is inverted and compared as exact text. For example,
                    // <TestMode>1</TestMode> gives false, while "0", "true", an empty value or a
                    // missing element all give true.
                    this.TestMode = this.vendorSpecificDataResponse.Descendants("TestMode").FirstOrDefault().Value.Equals("1") ? false : true;
                }
                else
                {
                    this.TestMode = true;
                }
                // All four elements must be present before any of them is read. If only
                // CarrierHoldType is missing, a present ProviderHoldEnabled of true still ends up
                // false.
                if (this.vendorSpecificDataResponse.Descendants("ProviderHoldEnabled").ToList().Count > 0 &&
                    this.vendorSpecificDataResponse.Descendants("ProviderCancelEnabled").ToList().Count > 0 &&
                    this.vendorSpecificDataResponse.Descendants("CarrierHoldType").ToList().Count > 0 &&
                    this.vendorSpecificDataResponse.Descendants("CarrierCancelEnabled").ToList().Count > 0)
                {
                    this.ProviderHoldEnabled = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("ProviderHoldEnabled").FirstOrDefault().Value) ? bool.Parse(this.vendorSpecificDataResponse.Descendants("ProviderHoldEnabled").FirstOrDefault().Value) : false;

                    this.ProviderCancelEnabled = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("ProviderCancelEnabled").FirstOrDefault().Value) ? bool.Parse(this.vendorSpecificDataResponse.Descendants("ProviderCancelEnabled").FirstOrDefault().Value) : false;
                    // CarrierHoldType is kept as raw text without parsing; empty text becomes "Y".
                    this.CarrierHoldType = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("CarrierHoldType").FirstOrDefault().Value) ? this.vendorSpecificDataResponse.Descendants("CarrierHoldType").FirstOrDefault().Value : "Y";

                    // The CarrierCancel property is read from the element named
                    // CarrierCancelEnabled.
                    this.CarrierCancel = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("CarrierCancelEnabled").FirstOrDefault().Value) ? bool.Parse(this.vendorSpecificDataResponse.Descendants("CarrierCancelEnabled").FirstOrDefault().Value) : false;
                    
                }
                else
                {
                    this.ProviderHoldEnabled = false;
                    this.ProviderCancelEnabled = false;
                    this.CarrierCancel = false;
                    this.CarrierHoldType = "Y";
                }

                // There is no else branch, so a missing element leaves
                // ProviderCredentialsTypeDescription unchanged. An empty element sets it to
                // "Both".
                if(this.vendorSpecificDataResponse.Descendants("ProviderCredentialsTypeDescription").ToList().Count > 0)                
                {
                    this.ProviderCredentialsTypeDescription = !string.IsNullOrEmpty(this.vendorSpecificDataResponse.Descendants("ProviderCredentialsTypeDescription").FirstOrDefault().Value) ? this.vendorSpecificDataResponse.Descendants("ProviderCredentialsTypeDescription").FirstOrDefault().Value : "Both";                   
                }
            }
        }

        /// <summary>
        /// Needs a non-null response. A Setting without all three of AP, AllowDisplay and
        /// AllowOverWrite is skipped silently. Two Settings with the same AP text make ToDictionary
        /// throw ArgumentException, and non-boolean flag text makes bool.Parse throw.
        /// </summary>
        private Dictionary<string, SettingsModel> GetAssocParamsSettings()
        {
            return (from setting in this.vendorSpecificDataResponse.Descendants("Setting")
                    let assocParamName = setting.Element("AP")
                    let allowDisplay = setting.Element("AllowDisplay")
                    let allowOverWrite = setting.Element("AllowOverWrite")
                    where assocParamName != null && allowDisplay != null && allowOverWrite != null
                    select new KeyValuePair<string, SettingsModel>(assocParamName.Value,
                        new SettingsModel
                        {
                            AllowDisplay = bool.Parse(allowDisplay.Value),
                            AllowOverWrite = bool.Parse(allowOverWrite.Value)
                        })
                ).ToDictionary(k => k.Key, v => v.Value);
        }

        //Set the reference triggers for all components
        private void setTriggersReferences(Dictionary<int, List<TriggerModel>> triggersList, Dictionary<int, Component> components)
        {
            IEnumerable<Component> triggerControlComponent = new List<Component>();
            //Set the references for the triggers of the components
            foreach (var triggerRow in triggersList)
            {
                // Every key in triggersList must exist in components, otherwise the indexer throws
                // KeyNotFoundException.
                Component componentWithTrigger = components[triggerRow.Key];
                foreach (TriggerModel trigger in triggerRow.Value)
                {
                    foreach (var action in trigger.Actions)
                    {
                        //Get the component with the control name of the action
                        triggerControlComponent = components.Values.
                            Where(component => component.Name == action.ControlName && component.Pax == componentWithTrigger.Pax).ToList();
                        // The target must have the action's ControlName and the same Pax as the
                        // triggering component, so triggers only bind within one passenger's
                        // components. First throws InvalidOperationException when nothing matches,
                        // and when several match, the first one enumerated wins.
                        action.ControlId = triggerControlComponent.First().Id;
                        changePropertyNames(action);
                    }
                }
                // The component gets the same list whose actions were just filled in with
                // ControlId and renamed properties.
                componentWithTrigger.Triggers = triggerRow.Value;
            }
        }
            
        //Change some propertyNames for front-end settings
        private void changePropertyNames(ITriggerAction action)
        {
            // Only the exact, case-sensitive "Enabled" is renamed; every other property name
            // passes through unchanged.
            if (action.PropertyName == "Enabled")
            {
                action.PropertyName = "isEnabled";
            }
        }

        //Set the values when the property has value list
        private void SetMultiValueProperties(Component component, string controlName)
        {
            // Each character of the separator resource acts as a delimiter, and empty segments are
            // dropped. A null Value gives a null list, so neither branch below runs and the
            // component is left as it is.
            List<string> valueList = component.Value?.Split(Properties.NonLocalizableResources.PREPOPULATED_VALUE_SEPARATOR.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            // DateOfBirth is matched case-insensitively and takes this branch even when there is
            // only one value.
            if (valueList != null && controlName.Equals("DateOfBirth", StringComparison.InvariantCultureIgnoreCase))
            {
                component.Type = "booking-assistant/component-types/EDITABLE_DROPDOWN";
                component.IsDate = true;
                SetComponentValuesFromValueList(valueList, component);
                // For example, the values "1990-01-02" and "bad" leave one parsed date. That date
                // becomes Value and Values is set to null, so the field shows a single value. Two
                // or more dates keep the list and clear Value, and no parseable dates clears both.
                if (component.Values.Count > 1) { component.Value = string.Empty; }
                else if (component.Values.Any()) { component.Value = component.Values.First(); component.Values = null; }
                else { component.Value = string.Empty; component.Values = null; }
            }
            else if (valueList?.Count > 1)
            {
                // Only INPUT_TEXT and DROPDOWN are reshaped; any other type with several values is
                // left untouched. A single non-date value skips this branch entirely.
                switch (component.Type)
                {
                    case "booking-assistant/component-types/INPUT_TEXT"
                             :
                        component.Type = "booking-assistant/component-types/EDITABLE_DROPDOWN";
                        component.Value = string.Empty; component.Values = valueList;
                        break;
                    case "booking-assistant/component-types/DROPDOWN"
                             :
                        component.Value = string.Empty; component.Values = valueList;
                        break;
                }
            }
        }

              
        private void SetComponentValuesFromValueList(List<string> valueList, Component component)
        {
            // Values is replaced with a new list before the null check, so a null input still
            // leaves an empty list.
            component.Values = new List<string>();
            if (valueList == null) return;
            foreach (string value in valueList)
            {
                // TryParse uses the current culture, and entries that fail to parse are dropped
                // silently.
                if (DateTime.TryParse(value, out DateTime dateTimeValue))
                {
                    // The "s" format gives yyyy-MM-ddTHH:mm:ss, and its first 10 characters keep
                    // only the date. For example, "3/4/2001" under en-US becomes "2001-03-04".
                    component.Values.Add(dateTimeValue.ToString("s").Substring(0, 10));
                }
            }
        }
    }
}
