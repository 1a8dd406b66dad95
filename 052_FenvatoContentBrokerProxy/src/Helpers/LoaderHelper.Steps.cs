/*
 * Builds the flat component tree and the numbered step list that a booking front end renders, and
 * derives city names and itinerary strings for headings. ConvertToReact and
 * ConvertToReactTicketOnHold take ids from a local counter passed by ref to every helper, so each
 * component gets a unique id. They store components in a dictionary keyed by that id and link
 * parents to children only by id. Each step container registers a StepModel in the shared Steps
 * dictionary through AddStep or AddStepTicketOnHold, so the order of those calls fixes step
 * numbering. The credit card row helpers pick billing controls by name and place them into fixed
 * rows under one container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.ContentBrokerProxy.Models;
namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {
        /// <summary>
        /// Gets the Origin and the destination segments from the string of Origin Destination list
        /// </summary>
        /// <param name="originDestination">Origin Destination List</param>
        /// <param name="control">XElement</param>
        /// <param name="origin">Origin to fill</param>
        /// <param name="destination">Destination to fill</param>
        public void GetOriginDestinationFromSegments(List<OriginDestinationModel> originDestination, XElement control, out string origin, out string destination)
        {
            // If the control holds no JourneyGroup element, these stay as initialised, and they
            // are what the out parameters return when no segment matches below.
            string journeyOrigin = "";
            string journeyDestination = "";
            if (control.Descendants("JourneyGroup").Any())
            {
                // Only the first Origin and the first Destination found under any JourneyGroup are
                // used, even when several groups exist.
                journeyOrigin = control.Descendants("JourneyGroup").Descendants("Origin").First().Value;
                journeyDestination = control.Descendants("JourneyGroup").Descendants("Destination").First().Value;
            }

            // Flattens the segments of every origin-destination entry in list order and takes the
            // first whose origin city code matches the journey origin, ignoring case; the
            // anonymous pair carries the parent entry, but only the segment is kept.
            SegmentModel originSegment = originDestination
                                         .SelectMany(o => o.Segments, (o, s) => new { o, s })
                                         .Where(a => a.s.OriginCityCode.Equals(journeyOrigin, StringComparison.InvariantCultureIgnoreCase))
                                         .Select(a => a.s).FirstOrDefault();

            // Same search on the destination side: the first segment in flattened order whose
            // destination city code matches wins, so a later segment ending in the same city is
            // ignored.
            SegmentModel destinationSegment = originDestination
                                          .SelectMany(o => o.Segments, (o, s) => new { o, s })
                                          .Where(a => a.s.DestinationCityCode.Equals(journeyDestination, StringComparison.InvariantCultureIgnoreCase))
                                          .Select(a => a.s).FirstOrDefault();

            // Falls back to the raw journey value when no segment matched, so callers get either a
            // city name or the original code.
            origin = originSegment == null ? journeyOrigin : originSegment.OriginCityName;
            destination = destinationSegment == null ? journeyDestination : destinationSegment.DestinationCityName;
        }


        /// <summary>
        /// Gets the formatted origin destination string from Origin Destination model object
        /// </summary>
        /// <param name="originDestions">Origin destination Info</param>
        /// <returns>Formatted origin destination string</returns>
        private string GetFormattedOriginDestination(List<OriginDestinationModel> originDestions)
        {
            string formatedString = string.Empty;
            // The first city is the origin of the first segment of the first entry, and the last
            // city is the destination of the last segment of the last entry; equal names are
            // treated as a round trip.
            string firstCity = originDestions.FirstOrDefault().Segments.FirstOrDefault().OriginCityName;
            string lastCity = originDestions.LastOrDefault().Segments.LastOrDefault().DestinationCityName;
            //round trip
            if (firstCity == lastCity)
            {
                string temp = string.Empty;
                // Walks every segment in order, building a chain of names that each end in " - ";
                // the trailing separator is cut off after the loop. Example: direct legs A→B then
                // B→A give "A - B - ", then the second leg sees the text ending in "B - " and adds
                // only "A - ", giving "A - B - A" after trimming.
                foreach (var seg in originDestions.SelectMany(o => o.Segments, (o, s) => s).ToList())
                {
                    // A leg that neither connects from nor connects to another segment stands
                    // alone, so both its ends are written, unless its origin is already the last
                    // city in the text.
                    if (!seg.ConnectingFromSegment && !seg.ConnectingToSegment)
                    {
                        if (temp.EndsWith(seg.OriginCityName + " - "))
                        {
                            temp = temp + seg.DestinationCityName + " - ";
                        }
                        else
                        {
                            temp = temp + seg.OriginCityName + " - " + seg.DestinationCityName + " - ";
                        }
                    }
                    else if (!seg.ConnectingFromSegment)
                    {
                        // This leg starts a connection, so only its origin is written and the
                        // connection city is skipped. Example: A→B marked as connecting to the
                        // next leg, then B→C marked as connecting from it, gives "A - C - ", so B
                        // never appears. A leg flagged both ways adds nothing.
                        temp = temp + seg.OriginCityName + " - ";
                    }
                    else if (!seg.ConnectingToSegment)
                    {
                        // This leg ends a connection, so only its final destination is written.
                        temp = temp + seg.DestinationCityName + " - ";
                    }
                }

                // Cuts the last three characters, the trailing " - "; when nothing was written,
                // the result stays empty.
                if (temp != string.Empty && temp != " - ")
                {
                    temp = temp.Substring(0, temp.Length - 3);
                    formatedString = temp;
                }
            }
            else
            {
                // Non-round trips show only the end points, for example "A To C", with no
                // intermediate cities.
                formatedString = string.Format("{0} To {1}", firstCity, lastCity);
            }

            return formatedString;
        }

        /// <summary>
        /// Adds a new step for ticket on hold
        /// </summary>
        /// <param name="id">Id of the container </param>
        private void AddStepTicketOnHold(int id)
        {
            // Registers a single CONTACT step offering only Confirmation and Cancel; all other
            // button flags keep the defaults of a new ButtonsModel.
            StepModel step = new StepModel();
            // Steps is created on first use, so either step method may be the first call.
            if (Steps == null)
            {
                Steps = new Dictionary<int, StepModel>();
            }

            // Step ids start at 1 and follow insertion order, since each id is the current count
            // plus one; Dictionary.Add throws if that id is already present.
            step.Id = Steps.Count + 1;
            step.ComponentId = id;
            step.Type = "CONTACT";
            ButtonsModel buttons = new ButtonsModel();
            buttons.Confirmation = true;
            buttons.Cancel = true;

            step.Buttons = buttons;
            Steps.Add(step.Id, step);
        }
        /// <summary>
        /// Adds a new Step to the steps collection
        /// </summary>
        /// <param name="id">Id of the container that represents the step</param>
        /// <param name="typeStep">Type of the step</param>
        /// <param name="bookingStatus">Status of the booking</param>
        /// <param name="bookReqType">Type of the booking request</param>
        private void AddStep(int id, string typeStep, string bookingStatus = "", string bookReqType = "")
        {
            // Derives the button set for one step from its type, the booking status, the request
            // type and the VSDSettings flags, then appends it to Steps with the next sequential
            // id.
            StepModel step = new StepModel();
            if (Steps == null)
            {
                Steps = new Dictionary<int, StepModel>();
            }

            step.Id = Steps.Count + 1;
            step.ComponentId = id;
            step.Type = typeStep;
            ButtonsModel buttons = new ButtonsModel();
            // PASSENGER steps get Continue and no Back; CONFIRMATION steps get Finish and no
            // Cancel; every other type gets Back and Cancel.
            buttons.Back = typeStep != "PASSENGER";
            buttons.Cancel = typeStep != "CONFIRMATION";
            buttons.Continue = typeStep == "PASSENGER";
            buttons.Finish = typeStep == "CONFIRMATION";
            // For a MODIFY_BOOK request (case-sensitive match) with a known status, price lock and
            // confirmation appear only on the CONTACT step. The status is lower-cased first, so
            // "Final" or "TICKETED" also match.
            if (bookReqType.Equals("MODIFY_BOOK") && !string.IsNullOrEmpty(bookingStatus))
            {
                buttons.PriceLock = bookingStatus.ToLower().Equals("final") && typeStep == "CONTACT";
                buttons.Confirmation = bookingStatus.ToLower().Equals("ticketed") && typeStep == "CONTACT";
            }
            else
            {
                // Otherwise price lock needs provider hold on and pricing off, is never on the
                // passenger step, and is hidden when the status is exactly "Ticketed".
                buttons.PriceLock = VSDSettings.ProviderHoldEnabled && !VSDSettings.PricingEnabled && typeStep != "PASSENGER" && bookingStatus != "Ticketed";
                // With pricing off, confirmation shows on every non-passenger step; with pricing
                // on, only on PRICE_VALIDATION. Example: pricing on and type CONTACT gives
                // Confirmation false and ValidatePrice true. It is always hidden for the
                // UpdatePassengers service.
                buttons.Confirmation = typeStep != "PASSENGER" && (!VSDSettings.PricingEnabled || typeStep == "PRICE_VALIDATION") && VSDSettings.Service != "UpdatePassengers";
            }

            // For status exactly "Ticketed", Store and ValidatePrice keep their defaults instead
            // of following the settings.
            if (bookingStatus != "Ticketed")
            {
                buttons.Store = VSDSettings.StoreEnabled;
                buttons.ValidatePrice = VSDSettings.PricingEnabled && typeStep == "CONTACT";
            }

            step.Buttons = buttons;
            Steps.Add(step.Id, step);

        }

        /// <summary>
        /// Builds a one-step tree for the hold flow: root gets id 0, Step1 gets 1, the tabs get 2
        /// and the Billing tab gets 3, and the billing controls take ids from 4 on. The "Billing"
        /// key must exist, or the indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Component> ConvertToReactTicketOnHold(Dictionary<string, List<RequiredControlModel>> billingControls)
        {
            int countComponents = 0;
            Dictionary<int, Component> components = new Dictionary<int, Component>();
            Component root = new Component();
            // The postfix increment hands out the current value, so root gets 0 and the counter
            // moves to 1 for the next component.
            root.Id = countComponents++;
            root.Title = "Root";
            root.Visible = true;
            root.Type = "booking-assistant/component-types/CONTAINER";
            components.Add(root.Id, root);


            Component step = new Component();
            step.Id = countComponents++;
            step.Title = "Step1";
            step.Type = "booking-assistant/component-types/CONTAINER";
            step.Visible = true;
            components.Add(step.Id, step);
            root.Children.Add(step.Id);
            //add step
            AddStepTicketOnHold(step.Id);

            Component tabs = new Component();
            tabs.Id = countComponents++;
            tabs.Title = "Tabs Concat and Billing";
            tabs.Type = "booking-assistant/component-types/TABS";
            components.Add(tabs.Id, tabs);
            step.Children.Add(tabs.Id);

            Component billing = new Component();
            billing.Id = countComponents++;
            billing.Title = "Billing";
            billing.Type = "booking-assistant/component-types/TAB_ITEM";
            components.Add(billing.Id, billing);
            tabs.Children.Add(billing.Id);
            AddControlsToContainer(ref countComponents, components, billingControls["Billing"], billing, "BILLING", "");

            return components;

        }



        /// <summary>
        /// Converts the contact, billing and passenger data to React Components
        /// </summary>
        /// <param name="listPassengersControls">list of passenger controls</param>
        /// <param name="contactControls">dictionary of contact controls</param>
        /// <param name="billingControls">dictionary of billing controls</param>
        /// <param name="hasSeatsAssignable">flag where determines if the segment is assignable or not (SELLED)</param>
        private Dictionary<int, Component> ConvertToReact(List<PassengerDataModel> listPassengersControls, Dictionary<string, List<RequiredControlModel>> contactControls, Dictionary<string, List<RequiredControlModel>> billingControls, string bookingStatus, bool hasSeatsAssignable, string bookReqType = "")
        {
            // One counter numbers the whole tree; every helper below gets it by ref, so ids stay
            // unique and match dictionary keys in creation order.
            int countComponents = 0;
            Dictionary<int, Component> components = new Dictionary<int, Component>();
            Component root = new Component();
            root.Id = countComponents++;
            root.Title = "Root";
            root.Visible = true;
            root.Type = "booking-assistant/component-types/CONTAINER";
            components.Add(root.Id, root);

            #region Step Passenger Information
            //Step Passenger, group the panels with passenger information
            Component stepPassenger = new Component();
            stepPassenger.Id = countComponents++;
            stepPassenger.Title = "Step1";
            stepPassenger.Type = "booking-assistant/component-types/CONTAINER";
            stepPassenger.Visible = true;
            components.Add(stepPassenger.Id, stepPassenger);
            root.Children.Add(stepPassenger.Id);
            //add step
            AddStep(stepPassenger.Id, "PASSENGER", bookingStatus);

            Component tabsPassenger = new Component();
            tabsPassenger.Id = countComponents++;
            tabsPassenger.Title = "Tabs Passenger";
            tabsPassenger.Type = "booking-assistant/component-types/TABS";
            components.Add(tabsPassenger.Id, tabsPassenger);
            stepPassenger.Children.Add(tabsPassenger.Id);


            // Each passenger model becomes one tab item titled by its Key, holding an accordion
            // for that passenger's panels.
            foreach (PassengerDataModel passenger in listPassengersControls)
            {
                //header for adult, child and infant
                Component infantType = new Component();
                infantType.Id = countComponents++;
                infantType.Title = passenger.Key;
                infantType.Type = "booking-assistant/component-types/TAB_ITEM";
                components.Add(infantType.Id, infantType);
                tabsPassenger.Children.Add(infantType.Id);

                Component panelAccordion = new Component();
                panelAccordion.Id = countComponents++;
                panelAccordion.Type = "booking-assistant/component-types/ACCORDION";
                components.Add(panelAccordion.Id, panelAccordion);
                infantType.Children.Add(panelAccordion.Id);

                // add panel passenger information 
                if (!string.IsNullOrEmpty(passenger.NumPassenger))
                {
                    CreatePanelPassengerInfo(ref countComponents, components, panelAccordion, passenger.NotGroupedControls, "Passenger Information", string.Format("Passenger {0}", passenger.NumPassenger), passenger.NumPassenger);
                }

                //ancillaries container
                if (passenger.ExtraServicesOriginDestinationTypesList.Where(x => x.ExtraServicesListsPerOriginDestination.Any(y => (y.ExtraServicesGrouped != null && y.ExtraServicesGrouped.Any()) || (y.ExtraServicesNotGrouped != null && y.ExtraServicesNotGrouped.Any()))).Any() && hasSeatsAssignable)
                {
                    // container Ancillaries
                    Component containerAncillaries = new Component();
                    containerAncillaries.Id = countComponents++;
                    containerAncillaries.Title = "Ancillaries";
                    containerAncillaries.Type = "booking-assistant/component-types/ANCILLARIES_CONTENT";
                    components.Add(containerAncillaries.Id, containerAncillaries);
                    panelAccordion.Children.Add(containerAncillaries.Id);

                    Component panelAccordion2 = new Component();
                    panelAccordion2.Id = countComponents++;
                    panelAccordion2.Type = "booking-assistant/component-types/ACCORDION";
                    components.Add(panelAccordion2.Id, panelAccordion2);
                    containerAncillaries.Children.Add(panelAccordion2.Id);

                    //ancillaries for each segment
                    foreach (ExtraServicesOriginDestinationTypes af in passenger.ExtraServicesOriginDestinationTypesList)
                    {
                        Component containerSegment = new Component();
                        containerSegment.Id = countComponents++;
                        containerSegment.Title = af.ExtraOriginDestination;
                        containerSegment.Type = "booking-assistant/component-types/PANEL_CONTENT";
                        components.Add(containerSegment.Id, containerSegment);
                        panelAccordion2.Children.Add(containerSegment.Id);


                        foreach (ExtraServicesListPerOriginDestination extraServ in af.ExtraServicesListsPerOriginDestination)
                        {
                            //this is for Ancillaries like CarryOn
                            if (extraServ.ExpanderVisibility)
                            {
                                Component panelES = new Component();
                                panelES.Id = countComponents++;
                                panelES.Type = "booking-assistant/component-types/ACCORDION";
                                components.Add(panelES.Id, panelES);
                                containerSegment.Children.Add(panelES.Id);

                                CreatePanelPassengerInfo(ref countComponents, components, panelES, extraServ.ExtraServicesGrouped, extraServ.ExpanderHeader, string.Format("Passenger {0}", passenger.NumPassenger), passenger.NumPassenger);
                            }
                            //this is for Special Services
                            else
                            {
                                Component controlsContainer = new Component();
                                controlsContainer.Id = countComponents++;
                                controlsContainer.Type = "booking-assistant/component-types/CONTAINER";
                                controlsContainer.Visible = true;
                                components.Add(controlsContainer.Id, controlsContainer);
                                containerSegment.Children.Add(controlsContainer.Id);

                                AddControlsToContainer(ref countComponents, components, extraServ.ExtraServicesNotGrouped, controlsContainer, string.Format("Passenger {0}", passenger.NumPassenger), passenger.NumPassenger);
                            }
                        }
                    }
                }
            }

            #endregion Step Passenger Information

            #region Step 2: Contact and Billing Information
            //step 2, booking process, contact and billing information
            Component stepContact = new Component();
            stepContact.Id = countComponents++;
            stepContact.Title = "Step2";
            stepContact.Type = "booking-assistant/component-types/CONTAINER";
            // Step2 starts hidden, while Step1 was built visible.
            stepContact.Visible = false;
            components.Add(stepContact.Id, stepContact);
            root.Children.Add(stepContact.Id);

            #region Contact Step
            // Only the contact step receives bookReqType, so only it can follow the MODIFY_BOOK
            // button rules; the other steps use the empty default.
            AddStep(stepContact.Id, "CONTACT", bookingStatus, bookReqType);
            //tabs contact/billing
            Component tabs = new Component();
            tabs.Id = countComponents++;
            tabs.Title = "Tabs Concat and Billing";
            tabs.Type = "booking-assistant/component-types/TABS";
            components.Add(tabs.Id, tabs);
            stepContact.Children.Add(tabs.Id);

            Component contact = new Component();
            contact.Id = countComponents++;
            contact.Title = "Contact";
            contact.Type = "booking-assistant/component-types/TAB_ITEM";
            components.Add(contact.Id, contact);
            tabs.Children.Add(contact.Id);
            // The "Contact" key must exist in contactControls, or the indexer throws.
            AddControlsToContainer(ref countComponents, components, contactControls["Contact"], contact, "CONTACT", "");

            #endregion Contact Step

            #region Billing Step
            Component billing = new Component();
            billing.Id = countComponents++;
            billing.Title = "Billing";
            billing.Type = "booking-assistant/component-types/TAB_ITEM";
            components.Add(billing.Id, billing);
            tabs.Children.Add(billing.Id);
            // The Billing tab gets only controls whose AssocParam is exactly "Billing"; credit
            // card controls are placed in their own container below.
            List<RequiredControlModel> billingTarget = billingControls["Billing"].Where(x => x.AssocParam.Equals("Billing")).ToList();

            if (bookReqType == "MODIFY_BOOK")
            {
                // Where and ToList copy references, so disabling this control also changes the
                // object held in billingControls.
                RequiredControlModel rcm = billingTarget.FirstOrDefault(x => x.Name.Equals("PaymentType"));
                rcm.IsEnabled = false; //we don't want the user changes the billing option for modify book requests
            }

            AddControlsToContainer(ref countComponents, components, billingTarget, billing, "BILLING", "");
            //Container for credit card
            Component creditCardBilling = new Component()
            {
                Id = countComponents++,
                Title = "Billing.CreditCard",
                Type = "booking-assistant/component-types/CONTAINER",
                Visible = false,
                DisplayRow = true,
                AssociationGroup = "BILLING",
                Name = "ccContainer",
                AssocParam = "Billing.CreditCard"
            };
            // The credit card container starts hidden and lays out its children as rows; it is
            // added after the billing controls, so it follows them in the tab's Children order.
            components.Add(creditCardBilling.Id, creditCardBilling);
            billing.Children.Add(creditCardBilling.Id);


            // Only controls tagged "Billing.CreditCard" are laid out here; when none exist, the
            // container stays empty.
            List<RequiredControlModel> creditCardBillingControls = billingControls["Billing"].Where(x => x.AssocParam.Equals("Billing.CreditCard")).ToList();
            if (creditCardBillingControls != null && creditCardBillingControls.Any())
            {
                // Every credit card control is enabled before layout, and the row helpers run in
                // order so ids and row order follow first to fourth.
                creditCardBillingControls.ForEach(x => { x.IsEnabled = true; });
                PrepareCreditCardFirstRow(ref countComponents, components, creditCardBilling, creditCardBillingControls);
                PrepareCreditCardSecondRow(ref countComponents, components, creditCardBilling, creditCardBillingControls);
                PrepareCreditCardThirdRow(ref countComponents, components, creditCardBilling, creditCardBillingControls);
                PrepareCreditCardFourthRow(ref countComponents, components, creditCardBilling, creditCardBillingControls);
            }

            #endregion Billing Step
            #endregion Step Contact

            #region Step 3: Price Validation

            // The price validation step exists only when pricing is enabled, so the step count
            // depends on that setting.
            if (VSDSettings.PricingEnabled)
            {
                Component stepPriceValidation = new Component();
                stepPriceValidation.Id = countComponents++;
                stepPriceValidation.Title = "Step3";
                stepPriceValidation.Type = "booking-assistant/component-types/CONTAINER";
                stepPriceValidation.Visible = false;
                components.Add(stepPriceValidation.Id, stepPriceValidation);
                root.Children.Add(stepPriceValidation.Id);
                AddStep(stepPriceValidation.Id, "PRICE_VALIDATION", bookingStatus);

                Component priceValidation = new Component();
                priceValidation.Id = countComponents++;
                priceValidation.Title = "Price validation";
                priceValidation.Type = "booking-assistant/component-types/PRICE_VALIDATION";
                components.Add(priceValidation.Id, priceValidation);
                stepPriceValidation.Children.Add(priceValidation.Id);
            }

            #endregion Step 3

            #region Trigger references

            //Add the trigger references
            if (triggersList.Count > 0)
            {
                // Runs after every component exists, so trigger references are set against the
                // finished dictionary.
                setTriggersReferences(triggersList, components);
            }

            #endregion Trigger references


            return components;
        }

        private void PrepareCreditCardFirstRow(ref int countComponents, Dictionary<int, Component> components, Component creditCardBilling, List<RequiredControlModel> creditCardBillingControls)
        {
            // First row of the credit card container; it takes the next id before its controls, so
            // it comes before them in numbering.
            Component creditCardFirstRowPanel = new Component()
            {
                Id = countComponents++,
                Type = "booking-assistant/component-types/PANEL_CONTENT",
                Visible = true,
                DisplayRow = true,
                AssociationGroup = "BILLING",
                Name = "ccFirstRowPanel",
                AssocParam = "Billing.CreditCard"
            };
            components.Add(creditCardFirstRowPanel.Id, creditCardFirstRowPanel);
            creditCardBilling.Children.Add(creditCardFirstRowPanel.Id);

            // The row holds CCName then CCNumber, each found by exact, case-sensitive name;
            // FirstOrDefault returns null when a name is absent.
            List<RequiredControlModel> controlList = new List<RequiredControlModel>() { creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCName")), creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCNumber")) };

            AddControlsToContainer(ref countComponents, components, controlList, creditCardFirstRowPanel, "BILLING", "");
        }

        private void PrepareCreditCardSecondRow(ref int countComponents, Dictionary<int, Component> components, Component creditCardBilling, List<RequiredControlModel> creditCardBillingControls)
        {
            // Second row, built the same way as the first, for expiry date and verification code.
            Component creditCardSecondRowPanel = new Component()
            {
                Id = countComponents++,
                Type = "booking-assistant/component-types/PANEL_CONTENT",
                Visible = true,
                DisplayRow = true,
                AssociationGroup = "BILLING",
                Name = "ccSecondRowPanel",
                AssocParam = "Billing.CreditCard"
            };
            components.Add(creditCardSecondRowPanel.Id, creditCardSecondRowPanel);
            creditCardBilling.Children.Add(creditCardSecondRowPanel.Id);

            //Credit Card Expiry date
            RequiredControlModel creditCardExpDate = creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCExp"));
            // The pattern accepts a month 01 to 12 followed by two digits, so "0927" matches and
            // "1327" does not; the placeholder shows the same MMYY order.
            creditCardExpDate.Pattern = "(0[1-9]{1}|1[0-2]{1})\\d{2}";
            creditCardExpDate.PlaceHolder = "MMYY";
            //CCVV
            RequiredControlModel ddlCcVerification = creditCardBillingControls.FirstOrDefault(x => x.Name.Equals("CCVerification"));
            // This changes the shared control object, so the placeholder also shows wherever this
            // model is used later.
            ddlCcVerification.PlaceHolder = "CVC/CVV";

            // The row shows expiry first, then verification, in list order.
            List<RequiredControlModel> controlList = new List<RequiredControlModel> { creditCardExpDate, ddlCcVerification };

            AddControlsToContainer(ref countComponents, components, controlList, creditCardSecondRowPanel, "BILLING", "");
        }
    }
}
