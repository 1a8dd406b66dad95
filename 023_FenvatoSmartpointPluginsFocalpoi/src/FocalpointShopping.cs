/*
 * Intercepts terminal entries that begin with FS before they are sent, stops them, and routes each
 * one to a regular, low-cost or combined fare shopping flow. The route depends on whether the LCC
 * plugin is present and on the carrier codes and modifiers in the entry. Every flow parses the
 * command against the current booking file through the cryptic-language parser to build a
 * LowCostFareSearch. It then creates a results screen, records it per terminal control in the
 * static screens dictionary, and shows it if the screen allows. After a flow returns, subscribers
 * to ShoppingCommandHandled are notified. Execute must run first, since it attaches the pre-send
 * handler that starts all of this.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Fenvato.CrypticConverter;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using BothShoppingScreen = Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost.BothShoppingScreen;
using ElsavanFactory = Fenvato.TravelData.Factory.ElsavanFactory;
using HostUserSettings = Fenvato.Smartpoint.Common.HostUserSettings;
using ShoppingScreen = Fenvato.Smartpoint.Plugins.FocalpointShopping.ShoppingScreen;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    [SmartPointPlugin(
         Developer = "Alex Sample",
         Company = "Fenvato",
         Description = "Focalpoint Shopping plugin",
         Version = "1.0",
         Build = "1"
         )]
    public class FocalpointShopping : HostPlugin
    {
        /// <summary>
        /// Static, so every subscriber hears every handled FS entry.
        /// SendShoppingCommandHandledEvent raises it only after the chosen flow returns. A flow
        /// that rethrows skips it.
        /// </summary>
        public  static event EventHandler<TerminalEventArgs> ShoppingCommandHandled;

        /// <summary>
        /// Collection of low fare search results display screens.
        /// </summary>
        private static readonly Dictionary<TEControl, ShoppingScreen> screens = new Dictionary<TEControl, ShoppingScreen>();

        /// <summary>
        /// Executes when the host container calls the plugin to start.
        /// </summary>
        public override void Execute()
        {
            // Every outgoing entry passes through TerminalCommunication_TerminalPreSend, which
            // decides whether this plugin takes it.
            App.HostContainer.TerminalCommunication.TerminalPreSend += TerminalCommunication_TerminalPreSend;
            // The program's flight shopping search commands are enabled once they find this flag.
            App.HostContainer.StoreValueInGeneralStorage(Fenvato.Smartpoint.Controls.Search.Helpers.AFSConstants.FS_SHOPPING_PLUGIN_EXISTS_KEY, true);
        }

        /// <summary>
        /// Determines if low cost carrier is specified in the entry
        /// </summary>
        /// <param name="command">User command</param>
        /// <returns>bool</returns>
        private bool IsLowCostCarrierSpecified(string command)
        {
            // The carrier list is reloaded from the XML file on every check.
            string[] lowestCarrierCommandArray = GetLowCostCarriers();

            // This is a plain substring test, so a configured code "XY" matches whenever "/XY"
            // appears anywhere in the command.
            return lowestCarrierCommandArray.Any(s => command.Contains("/" + s));
        }

        /// <summary>
        /// Returns a list of the supported LowCost Carrier Codes
        /// </summary>
        /// <returns>array of string</returns>
        private string[] GetLowCostCarriers()
        {
            var lowCostCarriers = new List<string>();

            XmlDocument lowCostCarriersConfigDocument = LoadXmlFile();
            XPathNavigator pathNavigator = lowCostCarriersConfigDocument.CreateNavigator();
            // Expects a root LowCostCarriers element whose LowCostCarrier children each hold one
            // code as their text, which Value returns.
            XPathNodeIterator xPathNodeIterator = pathNavigator.Select("LowCostCarriers/LowCostCarrier");

            foreach (XPathNavigator xPathNavigator in xPathNodeIterator)
            {
                lowCostCarriers.Add(xPathNavigator.Value);
            }

            return lowCostCarriers.ToArray();
        }

        /// <summary>
        /// Determines if the Low Cost Carrier Modifier is specified in the entry
        /// </summary>
        /// <param name="command">User Command</param>
        /// <returns>bool</returns>
        private bool IsLowCostCarrierModifierSpecified(string command)
        {
            // Upper-casing makes the "#*L" test case-insensitive. The pre-send handler strips this
            // modifier before the command is parsed.
            return command.ToUpper().Contains("#*L");
        }

        /// <summary>
        /// Determines if the Default Low Cost Carrier Modifier is specified in the entry
        /// </summary>
        /// <param name="command">User Command</param>
        /// <returns>bool</returns>
        private bool IsBothSearchSpecified(string command)
        {
            // "#+L" selects the combined search. It is only checked after the low-cost checks have
            // failed.
            return command.ToUpper().Contains("#+L");
        }
        
        /// <summary>
        /// Process the Focalpoint Shopping call for regular carriers
        /// </summary>
        /// <param name="command"></param>
        /// <param name="currentTe"></param>
        private void FareShoppingCall(string command, TEControl currentTe)
        {
            // The timing logs use "hh", a 12-hour clock, so they carry no AM/PM marker.
            HostContainerClass.Log("*** FS *** - Entry captured - " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            try
            {
                BookingFile pnr;
                bool isUnbookedRequest;
                Collection<AirSegment> selectedSegments;
                LowCostFareSearch search;
                // When the booking file is unusable, this returns search as null after the error
                // has already been written to the terminal.
                GetSearchObject(command, currentTe, out pnr, out isUnbookedRequest, out selectedSegments, out search);

                if (search != null)
                {
                    // The GDS is taken from the UI helper's current terminal control, not from the
                    // currentTe parameter.
                    search.Gds = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
                    HostContainerClass.Log("*** FS *** - Create ShoppingScreen XAML control - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                    ShoppingScreen screen = new ShoppingScreen(search, pnr, selectedSegments, isUnbookedRequest);
                    HostContainerClass.Log("*** FS *** - Create ShoppingScreen XAML control - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                    // A later search on the same terminal replaces the earlier screen entry.
                    screens[currentTe] = screen;

                    // A screen with DisplayScreen false is still stored but never placed in the
                    // terminal.
                    if (screen.DisplayScreen)
                    {
                        HostContainerClass.Log("*** FS *** - Display ShoppingScreen in TE - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                        App.UIHelper.SetTerminalContent(currentTe, screen, true);
                        HostContainerClass.Log("*** FS *** - Display ShoppingScreen in TE - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                    }
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // The Desktop exceptions are logged and rethrown to the host. The finally block
                // still runs, but the handled event is not raised.
                Trace.Write("User not signed-on in [" + ToString() + "] in TerminalPreSend event handler");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch(DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch(DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch(DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (UnsupportedCrypticEntryException ex)
            {
                // Unsupported entries get the dedicated message, which includes the original
                // command.
                App.UIHelper.ShowUnsupportedMessage(currentTe, command, ex.Message);
            }
            catch (InvalidCrypticEntryException ex)
            {
                App.UIHelper.ShowMessageInTerminal(ex.Message, currentTe);
            }
            catch (Exception ex)
            {
                // Any other failure shows a dialog and then clears the terminal so no partial
                // screen remains.
                App.UIHelper.ShowMessageDialog(ex.Message);
                App.UIHelper.ClearContent(currentTe);
            }
            finally
            {
                // Runs after success, after the handled errors and before a rethrow, so the window
                // always returns to ready.
                currentTe.GetParentWindow().ShowReady();
            }
        }

        /// <summary>
        /// This overload gathers everything a flow needs. A true isUnbookedRequest means the
        /// command carries its own itinerary. In that case booking-file errors are ignored, and the
        /// parser builds the search from the command, still receiving whatever pnr was retrieved.
        /// </summary>
        private void GetSearchObject(string command, TEControl currentTe, 
            out BookingFile pnr, out bool isUnbookedRequest, 
            out Collection<AirSegment> selectedSegments, out LowCostFareSearch search)
        {
            pnr = null;
            HostContainerClass.Log("*** FS *** - Check if itinerary specified - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            isUnbookedRequest = IsItinerarySpecified(command);
            HostContainerClass.Log("*** FS *** - Check if itinerary specified - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));

            HostContainerClass.Log("*** FS *** - Get existing PNR - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            string error;
            // The booking file is always retrieved, even for unbooked requests. On a retrieval
            // failure pnr stays null.
            pnr = GetBookingFile(out error);
            HostContainerClass.Log("*** FS *** - Get existing PNR - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            // The error only stops the flow when the command has no itinerary of its own.
            if (isUnbookedRequest == false && !string.IsNullOrEmpty(error))
            {
                HostContainerClass.Log("*** FS *** - Check if itinerary specified - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                bool wrongItinerarySpexified = IsWrongItinerarySpecified(command);
                HostContainerClass.Log("*** FS *** - Check if itinerary specified - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                if (wrongItinerarySpexified)
                    error = "CHECK FORMAT";

                App.UIHelper.ShowMessageInTerminal(error, currentTe);
                selectedSegments = null;
                search = null;
                return;
            }

            HostContainerClass.Log("*** FS *** - Parse cryptic command - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            // Calls the three-argument overload, which does the actual parsing.
            search = GetSearchObject(command, pnr, out selectedSegments);
            HostContainerClass.Log("*** FS *** - Parse cryptic command - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));

            if(search.PrivateOrNetFaresIncluded)
            {
                HostContainerClass.Log("*** FS *** - Get current PCC - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                // The PCC lookup runs only when the parsed search asks for private or net fares.
                LoadPrivateFareSearchData(ref search);
                HostContainerClass.Log("*** FS *** - Get current PCC - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            }
        }

        /// <summary>
        /// Chooses the PCC in this order: one already set by the command, then the first configured
        /// private-fare PCC, then the current PCC. For example, an empty value with the list
        /// ["A1","B2"] gives "A1". An empty value with an empty list gives CurrentPcc.
        /// </summary>
        private void LoadPrivateFareSearchData(ref LowCostFareSearch search)
        {
            HostUserSettings hostSettings = App.UIHelper.CurrentTEControl.Connection.HostUserSettings;

            List<string> privateFarePccs = hostSettings.PrivateFaresPccList;

            if(string.IsNullOrEmpty(search.PrivateFarePcc) && privateFarePccs.Count > 0)
                search.PrivateFarePcc = privateFarePccs[0];

            if(string.IsNullOrEmpty(search.PrivateFarePcc))
                search.PrivateFarePcc = hostSettings.CurrentPcc;
        }

        private bool IsItinerarySpecified(string command)
        {
            var language = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);

            ConversionFactory parser = ConversionFactory.CreateFactory(language);
            // Both itinerary checks use the parser for the terminal's primary cryptic language, so
            // they follow that language's entry syntax.
            return parser.IsLowFareItinerarySpecified(command);
        }

        private bool IsWrongItinerarySpecified(string command)
        {
            var language = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);

            ConversionFactory parser = ConversionFactory.CreateFactory(language);
            return parser.IsWrongItinerarySpecified(command);
        }

        /// <summary>
        /// Returns pnr null with "ERROR RETRIEVING BOOKING FILE" if retrieval throws. Returns the
        /// file with "NO ITINERARY EXISTS" when it has no air segments. Otherwise error is empty.
        /// </summary>
        private BookingFile GetBookingFile(out string error)
        {
            error = string.Empty;
            // The cast sits outside the try, so a connection whose factory is not an
            // ElsavanFactory throws InvalidCastException to the caller.
            ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            BookingFile pnr = null;

            try
            {
                pnr = factory.RetrieveCurrentBookingFile();
            }
            catch (Exception)
            {
                error = "ERROR RETRIEVING BOOKING FILE";
                return pnr;
            }

            if (pnr.AirSegments.Count == 0)
            {
                error = "NO ITINERARY EXISTS";
                return pnr;
            }

            return pnr;
        }

        private LowCostFareSearch GetSearchObject(string command, BookingFile pnr, out Collection<AirSegment> selectedSegments)
        {
            // This initial collection is overwritten by the parser's out argument.
            selectedSegments = new Collection<AirSegment>();

            var language = UIHelper.GetPrimaryCrypticLanguage(UIHelper.CurrentTEControl);

            ConversionFactory parser = ConversionFactory.CreateFactory(language);

            LowCostFareSearch search = parser.GetLowFareSearch(command, pnr, out selectedSegments);

            return search;
        }

        /// <summary>
        /// Runs the low-cost flow. Unlike FareShoppingCall, it has no finally step, and it reports
        /// non-Desktop failures as text in the terminal.
        /// </summary>
        private void LccFareShoppingCall(string command, TEControl teControl)
        {
            HostContainerClass.Log("*** FS LCC *** - Entry captured - " + DateTime.Now.ToString("hh:mm:ss.fff  "));
            try
            {
                BookingFile pnr;
                bool isUnbookedRequest;
                Collection<AirSegment> selectedSegments;
                LowCostFareSearch search;
                GetSearchObject(command, teControl, out pnr, out isUnbookedRequest, out selectedSegments, out search);
                // A null search means the error is already in the terminal.
                if (search == null)
                    return;

                HostContainerClass.Log("*** FS *** - Create ShoppingScreen XAML control - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                // Stored in the same dictionary as regular screens, so LowCost.ShoppingScreen must
                // derive from this namespace's ShoppingScreen.
                LowCost.ShoppingScreen screen = new LowCost.ShoppingScreen(search, pnr, selectedSegments, isUnbookedRequest);
                HostContainerClass.Log("*** FS *** - Create ShoppingScreen XAML control - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                // Keyed and displayed on the UI helper's current terminal control, not on the
                // teControl parameter.
                screens[App.UIHelper.CurrentTEControl] = screen;

                if (screen.DisplayScreen)
                {
                    HostContainerClass.Log("*** FS *** - Display ShoppingScreen in TE - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                    HostContainerClass.Log("*** FS *** - Display ShoppingScreen in TE - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not signed-on in [" + ToString() + "] in TerminalPreSend event handler");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Every non-Desktop exception, including parser errors, ends up as terminal text.
                App.UIHelper.ShowMessageInTerminal(ex.Message, App.UIHelper.CurrentTEControl);
            }
        }


        /// <summary>
        /// Runs the combined regular and low-cost flow. It writes no entry-captured log.
        /// Non-Desktop failures only show a dialog and leave the terminal content as it is.
        /// </summary>
        private void BothFareShoppingCall(string command, TEControl teControl)
        {
            try
            {
                BookingFile pnr;
                bool isUnbookedRequest;
                Collection<AirSegment> selectedSegments;
                LowCostFareSearch search;
                GetSearchObject(command, teControl, out pnr, out isUnbookedRequest, out selectedSegments, out search);
                if (search == null)
                    return;

                HostContainerClass.Log("*** FS *** - Create ShoppingScreen XAML control - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                // The assignment compiles only because BothShoppingScreen derives from this
                // namespace's ShoppingScreen.
                ShoppingScreen screen = new BothShoppingScreen(search, pnr, selectedSegments, isUnbookedRequest);
                HostContainerClass.Log("*** FS *** - Create ShoppingScreen XAML control - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                screens[App.UIHelper.CurrentTEControl] = screen;

                if (screen.DisplayScreen)
                {
                    HostContainerClass.Log("*** FS *** - Display ShoppingScreen in TE - START " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                    HostContainerClass.Log("*** FS *** - Display ShoppingScreen in TE - END " + DateTime.Now.ToString("hh:mm:ss.fff  "));
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not signed-on in [" + ToString() + "] in TerminalPreSend event handler");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing TerminalPreSend method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// The relative file name resolves against the process's current directory. A load failure
        /// is logged, and the document created earlier is returned instead of null.
        /// </summary>
        private XmlDocument LoadXmlFile()
        {
            XmlDocument document = null;
            try
            {
                document = new XmlDocument();
                var filename = "LowCostCarriersConfig.xml";
                HostContainerClass.Log($"Loading Lowcost configuration file: {filename}");
                document.Load(filename);
            }
            catch (Exception ex)
            {
                HostContainerClass.Log($"!! Error Loading Lowcost configuration file: {ex}");
            }
            return document;
        }

        /// <summary>
        /// Command entry handler.
        /// </summary>
        /// <param name="sender">The object invoking this method.</param>
        /// <param name="e">Terminal entry event arguments.</param>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Check if the command is one the plugin handles
            string command = e.TerminalEntry.ToUpper();
            // Matches any entry starting with FS in any case. The upper-cased copy in command is
            // taken before the entry is blanked, so the flows still get the text.
            if (e.TerminalEntry.ToUpper().StartsWith("FS"))
            {
                // Clear the terminal entry preventing the host container from continuing the send 
                e.TerminalEntry = "";             
                // Mark event handled preventing other plugins from receiving the event            
                e.Handled = true;

                // Without the LCC plugin, modifiers are not examined, and the command goes to the
                // regular flow unchanged.
                if (Common.IsLccUapiPluginPresent())
                {
                    var lccModifier = IsLowCostCarrierModifierSpecified(command);
                    // Low-cost takes precedence. A listed carrier code or "#*L" chooses the LCC
                    // flow even when "#+L" is also present, and then "#+L" stays in the command.
                    if (IsLowCostCarrierSpecified(command) || lccModifier)
                    {
                        if (lccModifier)
                        {
                            // The modifier is removed so the parser sees an ordinary shopping
                            // entry.
                            command = command.Replace("#*L", string.Empty);
                        }
                        LccFareShoppingCall(command, e.TEControl);
                    }
                    else if (IsBothSearchSpecified(command))
                    {
                        // The modifier is removed before parsing, as on the low-cost path.
                        command = command.Replace("#+L", string.Empty);
                        // Process command  
                        BothFareShoppingCall(command, e.TEControl);
                    }
                    else
                    {
                        // Process command  
                        FareShoppingCall(command, e.TEControl);
                    }
                }
                else
                {
                    FareShoppingCall(command, e.TEControl);
                }
                // Reached only when the chosen flow returns normally.
                SendShoppingCommandHandledEvent();
            }
           
        }

        /// <summary>
        /// Invokes each subscriber with a null sender and arguments carrying the current terminal
        /// control. An exception from any subscriber ends the loop, so later subscribers are not
        /// called, and the exception is discarded.
        /// </summary>
        internal static void SendShoppingCommandHandledEvent()
        {
            // Raise the shopping command handled event
            if (ShoppingCommandHandled != null)
            {
                try
                {
                    TerminalEventArgs args = new TerminalEventArgs();
                    args.TEControl = App.UIHelper.CurrentTEControl;
                    // Takes a snapshot of the current subscribers, so the loop works over that
                    // fixed list.
                    Delegate[] delegates = ShoppingCommandHandled.GetInvocationList();

                    Tracing.LogVerbose("ShoppingCommandHandled process loop started at " + DateTime.Now.ToLongTimeString());

                    // Call each delegate of the Shopping Command Handled method
                    foreach (Delegate dlgt in delegates)
                    {
                        dlgt.DynamicInvoke(null, args);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
