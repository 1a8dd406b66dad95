/*
 * Maps one carrier element into per-airline switches, reading named children through the shared
 * extension helpers. ContentProvider creates one of these for each carrier element it receives.
 * The parameterless constructor leaves every field at its default.
 */
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class ContentProviderCarrier
    {
        public ContentProviderCarrier(XElement xmlCarrier)
        {
            this.IataCode = xmlCarrier.GetStringValueFromElement("IataCode");
            // Enabled, PrePayEnabled, FareFamilyEnabled and CancelEnabled each come from their own
            // element, so a carrier can be enabled while its sub-features stay off.
            this.Enabled = xmlCarrier.GetBoolValueFromElement("Enabled");
            this.PrePayEnabled = xmlCarrier.GetBoolValueFromElement("PrePayEnabled");
            // The element is named HostInd, while the property is HostIndicator.
            this.HostIndicator = xmlCarrier.GetStringValueFromElement("HostInd");
            this.FareFamilyEnabled = xmlCarrier.GetBoolValueFromElement("FareFamilyEnabled");
            // The only floating-point field, read through the double helper.
            this.TaxOnCommission = xmlCarrier.GetDoubleValueFromElement("TaxOnCommission");
            this.HoldType = xmlCarrier.GetStringValueFromElement("HoldType");
            this.CancelEnabled = xmlCarrier.GetBoolValueFromElement("CancelEnabled");
        }

        public ContentProviderCarrier()
        {
        }

        public string IataCode { get; set; }

        public bool Enabled { get; set; }

        public bool PrePayEnabled { get; set; }

        public string HostIndicator { get; set; }

        public bool FareFamilyEnabled { get; set; }

        public double TaxOnCommission { get; set; }

        public string HoldType { get; set; }

        public bool CancelEnabled { get; set; }

        /// <summary>
        /// No constructor reads this from XML, so it stays false unless set directly.
        /// </summary>
        public bool ModifyEnabled { get; set; }
    }
}
