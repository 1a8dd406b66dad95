/*
 * Turns vendor-specific XML into pricing, tax, passenger and form-component models on this partial
 * loader class. LoadPassengers fills Passengers from Person nodes. LoadComponents then uses
 * Passengers and OriginDestinations: LoadControls groups required controls per passenger and into
 * a shared "OTHERS" group, and the result is combined with contact and billing controls into
 * Components. Passengers must already be set when LoadComponents runs, because LoadControls
 * enumerates it. The shared fields PassengersCollection, OthersCollection and PassengerDataModel
 * carry state from one step to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.ContentBrokerProxy.Models;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.Smartpanel.Enumerations;
using System.Globalization;
using Fenvato.Smartpoint.Enterprise;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using System.Windows;
using Fenvato.ContentBrokerProxy.Models.VSD;
using Newtonsoft.Json;
using Fenvato.TravelData.ContentBroker;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {
        /// <summary>
        /// Reads each pricing child by name. A missing element makes .Value throw, and a malformed
        /// number throws FormatException; the catch rethrows it unchanged. Amounts use the
        /// invariant culture, so "12.50" parses as 12.5 on any machine. PaxQuantity must fit in a
        /// 16-bit integer, and SmartFee and FlightPass must read "true" or "false" in any letter
        /// case.
        /// </summary>
        private PtcPricingModel CreatePtcPricingModel(XElement pricing)
        {
            PtcPricingModel ptc = new PtcPricingModel();
            try
            {
                ptc.PaxType = pricing.Element("PaxType").Value;
                ptc.PaxQuantity = Convert.ToInt16(pricing.Element("PaxQuantity").Value);
                ptc.BasePerPax = Convert.ToDouble(pricing.Element("BasePerPax").Value, CultureInfo.InvariantCulture);
                ptc.TaxesPerPax = Convert.ToDouble(pricing.Element("TaxesPerPax").Value, CultureInfo.InvariantCulture);
                ptc.FareMarkupPerPax = Convert.ToDouble(pricing.Element("FareMarkupPerPax").Value, CultureInfo.InvariantCulture);
                ptc.TaxMarkupPerPax = Convert.ToDouble(pricing.Element("TaxMarkupPerPax").Value, CultureInfo.InvariantCulture);
                ptc.MarkupPerPax = Convert.ToDouble(pricing.Element("MarkupPerPax").Value, CultureInfo.InvariantCulture);
                ptc.TotalBase = Convert.ToDouble(pricing.Element("TotalBase").Value, CultureInfo.InvariantCulture);
                ptc.TotalTaxes = Convert.ToDouble(pricing.Element("TotalTaxes").Value, CultureInfo.InvariantCulture);
                ptc.TotalMarkup = Convert.ToDouble(pricing.Element("TotalMarkup").Value, CultureInfo.InvariantCulture);
                ptc.Total = Convert.ToDouble(pricing.Element("Total").Value, CultureInfo.InvariantCulture);
                ptc.TotalMarkupExcluded = Convert.ToDouble(pricing.Element("TotalMarkupExcluded").Value, CultureInfo.InvariantCulture);
                ptc.TotalPerPax = Convert.ToDouble(pricing.Element("TotalPerPax").Value, CultureInfo.InvariantCulture);
                ptc.Currency = pricing.Element("Currency").Value;
                ptc.SmartFee = Convert.ToBoolean(pricing.Element("SmartFee").Value);
                ptc.FlightPass = Convert.ToBoolean(pricing.Element("FlightPass").Value);
                // With no TaxesBreakDown node, TaxesBreakDown stays null rather than becoming an
                // empty list. Otherwise each Tax node beneath it adds one entry, in document
                // order.
                if (pricing.Descendants("TaxesBreakDown").Any())
                {
                    ptc.TaxesBreakDown = new List<Models.VSD.Tax>();
                    foreach (XElement taxes in pricing.Element("TaxesBreakDown").Descendants("Tax"))
                    {
                        ptc.TaxesBreakDown.Add(CreateTaxDetails(taxes));
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
            return ptc;
        }

        /// <summary>
        /// Both amounts use TryParse, so an unparseable value leaves the property at its default
        /// instead of failing. A missing TotalAmount or PerPaxAmount element still throws on
        /// .Value. The text fields use ?. and become null when absent.
        /// </summary>
        private Models.VSD.Tax CreateTaxDetails(XElement taxes)
        {
            Models.VSD.Tax taxdetail = new Models.VSD.Tax();
            try
            {

                // Only a leading sign and a decimal point are allowed. "-12.50" gives -12.5, but
                // "1,234.50", "1e3" or " 12.5" fail and leave the default.
                NumberStyles style = (NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint);
                NumberFormatInfo formatInfo = NumberFormatInfo.InvariantInfo;

                double TotalAmount;
                if (double.TryParse(taxes.Element("TotalAmount").Value, style, formatInfo, out TotalAmount))
                {
                    taxdetail.TotalAmount = TotalAmount;
                }

                double PerPaxAmount;
                if (double.TryParse(taxes.Element("PerPaxAmount").Value, style, formatInfo, out PerPaxAmount))
                {
                    taxdetail.PerPaxAmount = PerPaxAmount;
                }
                taxdetail.DisplayText = taxes.Element("DisplayText")?.Value;
                taxdetail.Currency = taxes.Element("Currency")?.Value;
                taxdetail.Type = taxes.Element("Type")?.Value;
                taxdetail.Code = taxes.Element("Code")?.Value;
                taxdetail.PTCCodeDisplay = taxes.Element("PTCCodeDisplay")?.Value;
            }
            catch (Exception)
            {
                throw;
            }


            return taxdetail;
        }

        /// <summary>
        /// Passengers is replaced only when a Passengers node contains at least one Person.
        /// Otherwise it keeps its previous value, and a null argument is tolerated.
        /// </summary>
        private void LoadPassengers(XElement vendorSpecificData)
        {
            if (vendorSpecificData != null && vendorSpecificData.Descendants("Passengers").Any() && vendorSpecificData.Descendants("Passengers").Descendants("Person").Any())
            {
                this.Passengers = GetPassengers(vendorSpecificData.Element("Passengers"));
            }
        }
        private List<PersonModel> GetPassengers(XElement passengers)
        {
            List<PersonModel> passengerNodes = new List<PersonModel>();
            // Descendants finds Person nodes at any depth and keeps them in document order.
            foreach (XElement passenger in passengers.Descendants("Person"))
            {
                passengerNodes.Add(CreatePersonModel(passenger));
            }
            return passengerNodes;
        }
        private PersonModel CreatePersonModel(XElement person)
        {
            PersonModel passengerNodesResponse = new PersonModel();
            // PassengerNumber, PassengerTypeCode and Age are required and throw when missing.
            // DateOfBirth is optional, is parsed with the invariant culture, and keeps its default
            // when absent.
            passengerNodesResponse.PassengerNumber = Convert.ToInt16(person.Element("PassengerNumber").Value);
            passengerNodesResponse.PassengerTypeCode = person.Element("PassengerTypeCode").Value;
            passengerNodesResponse.Age = Convert.ToInt16(person.Element("Age").Value);
            if (person.Descendants("DateOfBirth").Any())
            {
                passengerNodesResponse.DateOfBirth = DateTime.Parse(person.Element("DateOfBirth").Value, System.Globalization.CultureInfo.InvariantCulture);
            }


            return passengerNodesResponse;
        }
        private void LoadComponents(XElement vendorSpecificData)
        {
            string bookingStatus = string.Empty; ;
            bool hasSeatsAssignable = true;
            string bookReqType = string.Empty;
            hasSeatsAssignable = this.CheckIfHasSeatsAssignable(vendorSpecificData);
            // BookingStatus and BookReqType take their first occurrence anywhere in the document
            // and stay empty strings when absent.
            if (vendorSpecificData.Descendants("BookingStatus").Any())
            {
                bookingStatus = vendorSpecificData.Descendants("BookingStatus").FirstOrDefault().Value;
            }

            if (vendorSpecificData.Descendants("BookReqType").Any())
            {
                bookReqType = vendorSpecificData.Descendants("BookReqType").FirstOrDefault().Value;
            }

            // Rebuilds PassengersCollection and OthersCollection, because useModifyHelper defaults
            // to false, and sets PassengerDataModel. This call must come before ConvertToReact,
            // which reads that field.
            LoadControls(this.Passengers, 1, this.OriginDestinations);
            this.ContactControlsCollection = GetContactRequiredControls(this.OriginDestinations);
            this.BillingControlsCollection = GetBillingRequiredControls(this.OriginDestinations);
            // The comparison is exact and case-sensitive. The TicketOnHold path builds components
            // from billing controls alone.
            if (VSDSettings.Service.Equals("TicketOnHold"))
            {
                Components = this.ConvertToReactTicketOnHold(this.BillingControlsCollection);
            }
            else
            {
                this.Components = this.ConvertToReact(this.PassengerDataModel, this.ContactControlsCollection, this.BillingControlsCollection, bookingStatus, hasSeatsAssignable, bookReqType);
            }




        }

        /// <summary>
        /// Returns true when there is no Segments node at all. Otherwise it returns true only if
        /// some Segment in the first Segments node has a SeatsAssignable value of exactly "true".
        /// Example: segments "false" and "true" give true, "True" alone gives false, and an empty
        /// Segments node gives false.
        /// </summary>
        private bool CheckIfHasSeatsAssignable(XElement vendorSpecificData)
        {
            bool hasSeatsAssignable = false;
            if (vendorSpecificData.Descendants("Segments").Any())
            {
                foreach (var item in vendorSpecificData.Descendants("Segments").FirstOrDefault().Descendants("Segment"))
                {
                    if (item.Descendants("SeatsAssignable").Any() && item.Descendants("SeatsAssignable").FirstOrDefault().Value == "true")
                    {
                        hasSeatsAssignable = true;
                    }
                }
            }
            else
            {
                hasSeatsAssignable = true;
            }
            return hasSeatsAssignable;
        }
        /// <summary>
        /// Builds one PassengerDataModel per PassengersCollection entry, plus an "OTHERS" entry
        /// when shared controls exist, then replaces PassengerDataModel. With useModifyHelper true,
        /// the existing collections are reused instead of rebuilt. With no passengers,
        /// PassengerDataModel becomes an empty list.
        /// </summary>
        private void LoadControls(List<PersonModel> currentPassengers, int numberOfJourneys, List<OriginDestinationModel> originDestinations, bool useModifyHelper = false)
        {

            List<PassengerDataModel> pdm = new List<PassengerDataModel>();
            if (currentPassengers.Any())
            {
                if (!useModifyHelper)
                {
                    PassengersCollection = this.GetPassengerRequiredControls(currentPassengers, originDestinations);
                    OthersCollection = this.GetOtherRequiredControls(originDestinations);

                }
                string previousPaxType = string.Empty;
                int addNumPassenger = 1;
                foreach (KeyValuePair<string, List<List<RequiredControlModel>>> paxCollection in PassengersCollection)
                {
                    PassengerDataModel pax = new PassengerDataModel();
                    pax.NumPassenger = paxCollection.Key;
                    pax.Key = "PAX " + paxCollection.Key;
                    pax.PaxIconVisible = true;
                    pax.ShowExtrasPanel = false;
                    // NotGroupedControls is reassigned on every pass, so after the loop it holds
                    // the controls of the last origin-destination list. Extra services are filled
                    // from every list.
                    foreach (List<RequiredControlModel> listByOriginDestination in paxCollection.Value)
                    {
                        // Keeps controls that are neither Extras nor HideControl, comparing
                        // case-insensitively. The next line appends Extras controls that have no
                        // ExtraServiceOriginDestination, so those show ungrouped.
                        pax.NotGroupedControls = listByOriginDestination.Where(o => !o.AssocParam.Equals("Extras", StringComparison.InvariantCultureIgnoreCase) && !o.ControlType.Equals("HideControl", StringComparison.InvariantCultureIgnoreCase)).ToList();
                        listByOriginDestination.Where(o => string.IsNullOrEmpty(o.ExtraServiceOriginDestination) && o.AssocParam.Equals("Extras", StringComparison.InvariantCultureIgnoreCase)).ToList().ForEach(z => pax.NotGroupedControls.Add(z));
                        pax.IsExpandedPassengers = true;
                        FillPassengerDataModelWithExtraServices(listByOriginDestination, pax);
                    }
                    // addNumPassenger restarts at 1 when the first control's PaxType differs from
                    // the previous entry and counts up otherwise. Example: ADT, ADT, CHD gives 1,
                    // 2, 1.
                    if (paxCollection.Value != null && paxCollection.Value.Any() && paxCollection.Value.FirstOrDefault().Any() && previousPaxType != paxCollection.Value.FirstOrDefault().FirstOrDefault().PaxType)
                    {
                        addNumPassenger = 1;
                        previousPaxType = paxCollection.Value.FirstOrDefault().FirstOrDefault().PaxType;
                    }
                    else
                    {
                        addNumPassenger += 1;
                    }
                    pdm.Add(pax);
                }
                // The OTHERS group has no passenger icon, starts collapsed and has an empty
                // NotGroupedControls list. A seat map is attached only when OthersSeatMap is set.
                // Extras come only from the first dictionary value.
                if (OthersCollection != null && OthersCollection.Any())
                {
                    PassengerDataModel pax = new PassengerDataModel();
                    pax.PaxIconVisible = false;
                    pax.Key = "OTHERS";
                    pax.ShowExtrasPanel = false;
                    if (pax.NotGroupedControls == null)
                        pax.NotGroupedControls = new List<RequiredControlModel>();
                    if (OthersSeatMap != null)
                    {
                        pax.SeatMaps = new List<RequiredControlModel>();
                        pax.SeatMaps.Add(OthersSeatMap);
                    }

                    FillPassengerDataModelWithExtraServices(OthersCollection.Values.FirstOrDefault(), pax);
                    pax.IsExpandedPassengers = false;
                    pdm.Add(pax);
                }
            }
            PassengerDataModel = pdm;
        }


        /// <summary>
        /// Returns an empty dictionary when vendorSpecificDataResponse is null. Otherwise it keeps
        /// RequiredControl nodes whose Data has a non-empty AssocParam that does not start with
        /// "Billing" or "Contact", is not "InternalProcess", and whose PerPax is false. These are
        /// grouped by AssocParam and each is converted with the "ADT" type code.
        /// </summary>
        private Dictionary<string, List<RequiredControlModel>> GetOtherRequiredControls(List<OriginDestinationModel> originDestinations)
        {
            Dictionary<string, List<RequiredControlModel>> othersCollection = new Dictionary<string, List<RequiredControlModel>>();
            if (vendorSpecificDataResponse != null)
            {
                // The && chain short-circuits, so bool.Parse runs only for nodes that pass the
                // earlier checks. Those nodes need a PerPax element holding "true" or "false", or
                // the call throws. Example: AssocParam "Extras" with PerPax "false" lands under
                // key "Extras"; "BillingAddress", or any PerPax "true", is dropped.
                othersCollection = vendorSpecificDataResponse.Descendants("RequiredControl").Select(r => new { r, dataNode = r.Element("Data") })
                    .Select(a => new { a, perPax = a.dataNode?.Element("PerPax") })
                    .Select(a => new { a, assocParamNode = a.a.dataNode?.Element("AssocParam") })
                    .Where(a => a.a.a.dataNode != null && a.assocParamNode != null
                        && !string.IsNullOrEmpty(a.assocParamNode.Value) && !a.assocParamNode.Value.StartsWith("Billing") && !a.assocParamNode.Value.StartsWith("Contact")
                        && !a.assocParamNode.Value.Equals("InternalProcess") && !bool.Parse(a.a.perPax.Value))
                    .GroupBy(c => c.assocParamNode.Value, c => c.a.a.r)
                    .Select(g => new
                    {
                        Key = g.Key,
                        Value = g.Select(c => CreateRequiredControl(c, true, originDestinations, "ADT", false)).ToList()

                    })
                    .ToDictionary(k => k.Key, v => v.Value);
            }
            return othersCollection;

        }
    }
}
