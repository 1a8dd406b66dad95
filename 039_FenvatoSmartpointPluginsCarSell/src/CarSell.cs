/*
 * Books a rental car segment through the terminal connection's booking factory and shows the
 * result in the terminal, or opens a reusable options window for a more detailed sell. Both plugin
 * commands read their inputs from the caller's parameter dictionary, clear the segment's currency,
 * and build their result from the same segment, search and screen objects. `Execute` must run
 * before `ShowAdvancedSell`, because it creates the static window that the command fills and
 * shows. Closing that window only hides it, so the same instance is reused on every later call.
 * Named desktop exceptions are logged and rethrown, and any other failure is shown as a message in
 * the terminal.
 */
namespace Fenvato.Smartpoint.Plugins.CarSell
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;

    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// CarSell Component
    /// </summary>
    [SmartPointPlugin(Developer = "Alex Morgan", Company = "Fenvato", Description = "Car Sell", Version = "1.0", Build = "1")]
    public class CarSell : HostPlugin
    {
        #region Public Properties

        /// <summary>
        /// The advanced sell window.
        /// </summary>
        public static SmartpointWindow AdvancedSell;

        #endregion

        #region Protected methods

        /// <summary>
        /// Runs this instance.
        /// </summary>
        public override void Execute()
        {
            // The window is held in a static field, so it is shared by every instance and outlives
            // this call; `ShowAdvancedSell` and the back link of the sell response both depend on
            // it being set here.
            AdvancedSell = SmartpointWindow.CreateControl("CarSell");
            AdvancedSell.ResizeMode = ResizeMode.NoResize;
            AdvancedSell.Title = "Car Sell Options";

            // The width follows the active terminal control when there is one, and otherwise spans
            // the primary screen.
            if (App.UIHelper.CurrentTEControl != null)
            {
                AdvancedSell.Width = App.UIHelper.CurrentTEControl.Width;
            }
            else
            {
                AdvancedSell.Width = SystemParameters.PrimaryScreenWidth;
            }

            // This handler turns closing into hiding, so the static window stays usable for later
            // calls.
            AdvancedSell.Closing += this.BrowserWindow_Closing;

            App.UIHelper.RegisterUIElement(AdvancedSell);
            App.UIHelper.EmbedInDesktop(AdvancedSell);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sells the car segment.
        /// </summary>
        /// <param name="pluginSender">The plugin sender.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Dictionary</returns>
        [PluginInvokedMethod(Command = "SellCarSegment")]
        public Dictionary<string, object> SellCarSegment(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // Nothing is ever added to this dictionary, so callers get an empty result on success
            // and on a handled failure alike.
            Dictionary<string, object> results = new Dictionary<string, object>();
            try
            {
                // The cast assumes the current terminal connection uses a ElsavanFactory; any
                // other factory throws and lands in the general catch below.
                ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                // These keys are required. A missing key or a value of the wrong type throws,
                // which the general catch turns into a terminal message.
                CarRentalSegment car = (CarRentalSegment)parameters["CarSegment"];
                string dropOffLocation = (string)parameters["DropOffLocation"];
                CarAvailabilitySearch originalSearchParameters 
                    = (CarAvailabilitySearch)parameters["SearchParameters"];
                SmartParagraph parent = (SmartParagraph)parameters["Parent"];
                PositionedFlowDocument previousScreen = (PositionedFlowDocument)parameters["PreviousScreen"];
                // `InsertAfter` is optional. When it is absent or null, the value stays null and
                // the booking overload without a position is used.
                int? insertAfterNumber = null;
                if (parameters.ContainsKey("InsertAfter") && parameters["InsertAfter"] != null)
                {
                    insertAfterNumber = (int)parameters["InsertAfter"];
                }

                // This clears the currency on the caller's own segment object, not on a copy,
                // before it is booked.
                car.Currency = null;

                CarBookingParameters carBookingParameters = new CarBookingParameters();
                carBookingParameters.ArrivalAirSegment = originalSearchParameters.ArrivalSegment;

                if (!string.IsNullOrEmpty(dropOffLocation))
                {
                    // The drop location is the car's drop location code with the given text
                    // appended; for example, code "ABC" and text "1" give "ABC1". With an empty
                    // text the property is left unset.
                    carBookingParameters.DropLocation = car.DropLocation.Code + dropOffLocation;
                }

                Collection<FrequentCarRenterOrCorporateDiscount> frequentCarRenterOrCorporateDiscount 
                    = originalSearchParameters.FrequentRenterOrCorporateDiscountIdentifiers;

                if (frequentCarRenterOrCorporateDiscount.Count > 0)
                {
                    // Only the first entry whose vendor code matches the car's vendor, ignoring
                    // case, and whose corporate discount number is non-empty is used. Later
                    // matches are ignored, and with no match the number stays unset.
                    foreach (FrequentCarRenterOrCorporateDiscount ffcc in frequentCarRenterOrCorporateDiscount)
                    {
                        if (ffcc.Vendor.Code
                            .Equals(car.Vendor.Code, StringComparison.OrdinalIgnoreCase) 
                            && !string.IsNullOrEmpty(ffcc.CorporateDiscountNumber))
                        {
                            carBookingParameters.CorporateDiscountNumber = ffcc.CorporateDiscountNumber;
                            break;
                        }
                    }
                }

                BookingFileResponse response = null;
                // The insert position picks between the two booking overloads.
                if (!insertAfterNumber.HasValue)
                {
                    response = factory.BookCarSegment(car, carBookingParameters);
                }
                else
                {
                    response = factory.BookCarSegment(car, carBookingParameters, insertAfterNumber.Value);
                }

                // The response paragraph replaces the terminal content and keeps `previousScreen`,
                // so its back link can restore the screen that was shown before the sell.
                SegmentSellResponse sellResponse = new SegmentSellResponse(response, parent, car, previousScreen);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, sellResponse, true);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this + "] executing SellCarSegment method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this + "] executing SellCarSegment method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this + "] executing SellCarSegment method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // This catch swallows the exception: the user sees its message in the terminal and
                // the method still returns the empty dictionary.
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }

            return results;
        }

        /// <summary>
        /// Shows the advanced sell.
        /// </summary>
        /// <param name="pluginSender">The plugin sender.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Dictionary</returns>
        [PluginInvokedMethod(Command = "ShowCarAdvancedSell")]
        public Dictionary<string, object> ShowAdvancedSell(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            // Like `SellCarSegment`, this always returns an empty dictionary.
            Dictionary<string, object> results = new Dictionary<string, object>();

            try
            {
                // The same required keys as `SellCarSegment` are read here, without
                // `DropOffLocation`; a missing key is handled by the general catch.
                SmartParagraph parent = (SmartParagraph)parameters["Parent"];
                CarRentalSegment car = (CarRentalSegment)parameters["CarSegment"];
                CarAvailabilitySearch originalSearchParameters 
                    = (CarAvailabilitySearch)parameters["SearchParameters"];
                PositionedFlowDocument previousScreen = (PositionedFlowDocument)parameters["PreviousScreen"];
                int? insertAfterNumber = null;
                if (parameters.ContainsKey("InsertAfter") && parameters["InsertAfter"] != null)
                {
                    insertAfterNumber = (int)parameters["InsertAfter"];
                }

                // This clears the currency on the caller's segment object before the options
                // control receives it.
                car.Currency = null;

                CarSellOptionsControl control 
                    = new CarSellOptionsControl(parent, car, originalSearchParameters, previousScreen, insertAfterNumber);

                // `AdvancedSell` is only assigned in `Execute`; if that has not run, this line
                // throws and the general catch shows the message.
                AdvancedSell.Content = control;

                // The window takes its width from the control and fits its height to the content.
                AdvancedSell.Width = control.Width;
                AdvancedSell.SizeToContent = SizeToContent.Height;
                AdvancedSell.Owner = App.UIHelper.CurrentTEControl.GetParentWindow();
                AdvancedSell.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Setting `Topmost` to true for the first `Show` and back to false before the
                // second brings the window in front of the others without leaving it pinned above
                // them.
                AdvancedSell.Topmost = true;
                AdvancedSell.Show();
                AdvancedSell.Topmost = false;
                AdvancedSell.Show();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this + "] executing ShowAdvancedSell method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this + "] executing RenderResults method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this + "] executing RenderResults method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }

            return results;
        }
        #endregion

        #region Event Methods

        /// <summary>
        /// Handles the Closing event of the BrowserWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void BrowserWindow_Closing(object sender, CancelEventArgs e)
        {
            // The close is always cancelled and a `SmartpointWindow` sender is only hidden, so the
            // window object survives for the next `ShowAdvancedSell`. `Topmost` is set to true
            // before hiding.
            SmartpointWindow window = sender as SmartpointWindow;
            if (window != null)
            {
                window.Topmost = true;
                window.Hide();
            }

            e.Cancel = true;
        }
        #endregion
    }
}
