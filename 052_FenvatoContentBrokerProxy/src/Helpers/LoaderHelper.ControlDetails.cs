/*
 * Turns XML control fragments into view models: an image, display/value items, charges with tax
 * breakdowns, key arrays and checkbox values. GetChargesAry drives the per-Charge work, calling
 * GetAmount for the total and splitting the same Tax elements between GetExtraServicesBasePrice
 * and GetExtraServicesTaxes by their Code. The methods keep no shared state and read only their
 * arguments. Optional parts are skipped or left at their defaults, while attributes read through
 * .Value without a null check throw when absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;
using Fenvato.ContentBrokerProxy.Models;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {
        /// <summary>
        /// Returns null unless some descendant ImageUrl has non-empty text, so callers must handle
        /// a missing image. Width and height are optional: a missing or non-integer value leaves
        /// that property at the model's default rather than failing.
        /// </summary>
        private ImageModel GetRequiredControlImageData(XElement controlRaw)
        {
            // Descendants searches the whole subtree, so an ImageUrl nested at any depth counts,
            // and only the first one in document order is used.
            XElement imageRaw = controlRaw.Descendants("ImageUrl").FirstOrDefault();
            if (imageRaw != null && !string.IsNullOrEmpty(imageRaw.Value))
            {
                XElement widthRaw = controlRaw.Descendants("ImageWidth").FirstOrDefault();
                XElement heightRaw = controlRaw.Descendants("ImageHeight").FirstOrDefault();

                ImageModel model = new ImageModel();
                model.Url = imageRaw.Value;

                int width;
                if (widthRaw != null && int.TryParse(widthRaw.Value, out width))
                {
                    model.Width = width;
                }

                int height;
                if (heightRaw != null && int.TryParse(heightRaw.Value, out height))
                {
                    model.Height = height;
                }

                return model;
            }

            return null;
        }

        /// <summary>
        /// Always returns a list and never null; with no Item elements it is empty.
        /// </summary>
        private List<ItemModel> GetItemsAry(XElement itemsRaw)
        {
            List<ItemModel> itemsAry = new List<ItemModel>();

            if (itemsRaw.Descendants("Item").Any())
            {
                // Items missing either the display or the value attribute are dropped silently.
                // Display is upper-cased with the current culture, so the casing can vary with the
                // server locale; Value keeps its original text.
                itemsAry = itemsRaw.Descendants("Item")
                                   .Select(i => new
                                   {
                                       itemDisplay = i.Attribute("display"),
                                       itemValue = i.Attribute("value")
                                   })
                                   .Where(a => a.itemDisplay != null && a.itemValue != null)
                                   .Select(a => new ItemModel
                                   {
                                       Display = a.itemDisplay.Value.ToUpper(),
                                       Value = a.itemValue.Value,
                                   })
                                   .ToList();
            }

            return itemsAry;
        }

        /// <summary>
        /// Retrieves List of charges model based on the charges element
        /// </summary>
        private List<ChargeModel> GetChargesAry(XElement chargesRaw, string displayText, string name)
        {
            List<ChargeModel> chargesAry = new List<ChargeModel>();
            if (chargesRaw.Descendants("Charge").Any())
            {
                // The anonymous projection runs before the Where filter, so GetAmount and the tax
                // helpers run on every Charge, including ones later dropped, and a malformed Amt
                // or Tax throws even then.
                chargesAry = chargesRaw.Descendants("Charge")
                                       .Select(i => new
                                       {
                                           chargeValue = i.Attribute("value"),
                                           chargeIsPerPax = i.Attribute("perpax"),
                                           chargeIsPerDir = i.Attribute("perdir"),
                                           chargeIsPerSeg = i.Attribute("perseg"),
                                           chargeAmt = GetAmount(i.Descendants("Amt").ToList()),
                                           chargeCur = i.Element("Cur"),
                                           chargeTaxesBasePrice = GetExtraServicesBasePrice(i.Descendants("Tax").ToList()),
                                           chargeTaxes = GetExtraServicesTaxes(i.Descendants("Tax").ToList()),
                                           chargeTooltipDisplay = i.Descendants("Tax").Any() ? true : false
                                       })
                                       .Where(a => a.chargeValue != null
                                                && a.chargeIsPerPax != null
                                                && a.chargeIsPerDir != null
                                                && a.chargeIsPerSeg != null
                                                && a.chargeCur != null)
                                       .Select(a => new ChargeModel
                                       {
                                           DisplayText = displayText,
                                           Name = name,
                                           Value = a.chargeValue.Value,
                                           PerPassenger = bool.Parse(a.chargeIsPerPax.Value),
                                           PerDirection = bool.Parse(a.chargeIsPerDir.Value),
                                           PerSegment = bool.Parse(a.chargeIsPerSeg.Value),
                                           Amount = a.chargeAmt,
                                           Currency = a.chargeCur.Value.ToUpperInvariant(),
                                           Multiplier = 0,
                                           BasePriceDetails = a.chargeTaxesBasePrice,
                                           TaxesDetail = a.chargeTaxes,
                                           TaxesToolTipDisplay = a.chargeTooltipDisplay
                                       })
                                       .ToList();
            }

            return chargesAry;
        }

        /// <summary>
        /// Retrieves KeyAry model based on corresponding element
        /// </summary>
        private KeyAryModel GetKeyAry(XElement keyAryRaw)
        {
            KeyAryModel _keyAry = new KeyAryModel();
            _keyAry.Keys = new List<KeyAryKeyModel>();
            _keyAry.Origin = keyAryRaw.Attribute("Origin").Value;
            _keyAry.Destination = keyAryRaw.Attribute("Destination").Value;

            // Elements reads only direct Key children, unlike the Descendants searches elsewhere
            // in this class.
            foreach (XElement _keyRaw in keyAryRaw.Elements("Key"))
            {
                KeyAryKeyModel _key = new KeyAryKeyModel();
                _key.Id = _keyRaw.Attribute("Id").Value;
                _key.AirSegmentReference = _keyRaw.Attribute("AirSegmentRef").Value;
                _key.PassengerReference = _keyRaw.Attribute("PaxRef").Value;
                _key.PassengerType = _keyRaw.Attribute("Type").Value;
                _key.Value = _keyRaw.Value;

                _keyAry.Keys.Add(_key);
            }

            return _keyAry;
        }
        /// <summary>
        /// Compute the charge amount depending on the number of elements
        /// </summary>
        private double GetAmount(List<XElement> amounts)
        {
            double chargeAmount = 0;
            foreach (XElement amount in amounts)
            {
                chargeAmount += Double.Parse(amount.Value, CultureInfo.InvariantCulture);
            }
            // Math.Round without a MidpointRounding argument rounds exact midpoints to the nearest
            // even digit.
            return Math.Round(chargeAmount, 2);
        }
        /// <summary>
        /// Determines Checboxes True and False values based on the node
        /// </summary>
        private List<CheckBoxValueModel> GetCheckBoxAry(XElement checkboxRaw)
        {
            // The boolean comes from the child element's name, not its text, so children must be
            // named "true" or "false". For example, <false>N</false><true>Y</true> gives false→"N"
            // and true→"Y".
            List<CheckBoxValueModel> checkBoxValueAry = new List<CheckBoxValueModel>();
            CheckBoxValueModel _falseoption = new CheckBoxValueModel();
            // A checkbox element with no children makes FirstOrDefault return null and this line
            // throws.
            _falseoption.BoleanValue = bool.Parse(checkboxRaw.Elements().FirstOrDefault().Name.ToString());
            _falseoption.RealValue = checkboxRaw.Elements().FirstOrDefault().Value;
            checkBoxValueAry.Add(_falseoption);

            // Only the first and last children are read, so any middle children are ignored. With
            // exactly one child the list holds a single entry.
            if (checkboxRaw.Elements().Count() > 1)
            {
                CheckBoxValueModel _trueoption = new CheckBoxValueModel();
                _trueoption.BoleanValue = bool.Parse(checkboxRaw.Elements().LastOrDefault().Name.ToString());
                _trueoption.RealValue = checkboxRaw.Elements().LastOrDefault().Value;
                checkBoxValueAry.Add(_trueoption);
            }

            return checkBoxValueAry;
        }
        /// <summary>
        /// Method to retrieve the Base Price amount based on the tooltip of the eticket miscellaneous price
        /// </summary>
        private List<ChargesDetails> GetExtraServicesBasePrice(List<XElement> taxes)
        {
            List<ChargesDetails> taxesDetails = new List<ChargesDetails>();
            foreach (XElement tax in taxes)
            {
                // Each Tax element must carry Code, Amt and Cur attributes, or reading .Value
                // throws.
                if (tax.Attribute("Code").Value.Equals("Base Price", StringComparison.OrdinalIgnoreCase))
                {
                    ChargesDetails charge = new ChargesDetails
                    {
                        Amount = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", tax.Attribute("Amt").Value),
                        Currency = tax.Attribute("Cur").Value,
                        Type = tax.Attribute("Code").Value,
                        DisplayText = tax.Attribute("Code").Value
                    };
                    taxesDetails.Add(charge);
                }
            }
            return taxesDetails;
        }
        /// <summary>
        /// Method to retrieve the taxes amount based on the tooltip of the eticket miscellaneous price
        /// </summary>
        private List<ChargesDetails> GetExtraServicesTaxes(List<XElement> taxes)
        {
            List<ChargesDetails> taxesDetails = new List<ChargesDetails>();
            foreach (XElement tax in taxes)
            {
                if (!tax.Attribute("Code").Value.Equals("Base Price", StringComparison.OrdinalIgnoreCase))
                {
                    ChargesDetails charge = new ChargesDetails();
                    charge.Amount = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", tax.Attribute("Amt").Value);
                    charge.Currency = tax.Attribute("Cur").Value;
                    charge.Type = tax.Attribute("Code").Value;
                    charge.DisplayText = tax.Attribute("Code").Value;
                    taxesDetails.Add(charge);
                }
            }
            return taxesDetails;
        }
    }
}
