/*
 * Sells air segments when another plugin asks, and at startup hooks the terminal pre-send event
 * that the sell-entry parser in the other part of this class handles. SellAirSegments reads its
 * inputs from the parameter dictionary and picks one of two sell paths by carrier lookup. It can
 * show the reply on the terminal, and it reports the outcome back in a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;

namespace _0150._00.AirSell
{
    [SmartPointPlugin(Developer = "Alex Morgan",
                        Company = "Contoso Software",
                        Description = "Handles booking of air segments and display of host response",
                        Version = "1.0",
                        Build = "1")]
    public partial class AirSell : HostPlugin
    {
        #region -Execute-
        public override void Execute()
        {
            // Each call adds one more subscription, so the pre-send handler runs once for every
            // call of Execute made so far.
            Fenvato.Smartpoint.App.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
        }

        #endregion

        [PluginInvokedMethod(Command = "SellAirSegments")]
        public Dictionary<string, object> SellAirSegments(IPlugin PluginSender, Dictionary<string, object> parameters)
        {
            Dictionary<string, object> returnParameters = new Dictionary<string, object>();

            // These four reads sit outside the try block, so a missing key or a value of the wrong
            // type is thrown to the caller and not turned into ExceptionMessage.
            TEControl terminal = (TEControl)parameters["Terminal"];
            Collection<Fenvato.TravelData.AirSegment> segments = (Collection<Fenvato.TravelData.AirSegment>)parameters["Segments"];
            int numberOfSeats = (int)parameters["NumberOfSeats"];
            bool displayResults = (bool)parameters["DisplayResults"];
            string exceptionMessage = String.Empty;

            bool sellSuccess = false;
            SmartParagraph sellResponse = null;

            try
            {
                // When LowcostHelper reports interceptor segments they go to the low-cost plugin;
                // all others go through the host booking with no insert position and an empty
                // cancel list, including universal-API segments after the two helper calls below.
                if (LowcostHelper.IsLowCostCarrierInterceptorSegments(segments))
                {
                    sellSuccess = SellLccSegments(terminal.Connection.CommunicationFactory, segments, numberOfSeats, out sellResponse);
                }
                else
                {
                    if (LowcostHelper.IsLowCostCarrierUniversalApiSegments(segments))
                    {
                        LowcostHelper.StoreLowCostCarrierUniversalApiSegments(segments);
                        LowcostHelper.SetPassiveLowCostCarrierUniversalApiSegments(segments);
                    }

                    sellSuccess = SellSegments(terminal.Connection.CommunicationFactory, segments, numberOfSeats, null, new Collection<int>(), out sellResponse);
                }

                if (displayResults)
                {
                    DisplayResults(sellSuccess, sellResponse, terminal, false, null, null);
                }
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
            {
                // Each of the five desktop exception types is logged and rethrown unchanged, so
                // the caller gets no return dictionary for them.
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not signed-on in SellAirSegments method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopGeneralException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + ToString() + "] executing SellAirSegments method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopKeyboardLockedException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + ToString() + "] executing SellAirSegments method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + ToString() + "] executing SellAirSegments method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopResponseNullException)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + ToString() + "] executing SellAirSegments method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is swallowed, including one thrown by DisplayResults, and
                // only its message is returned; sellSuccess keeps the value it had when the
                // exception was thrown.
                exceptionMessage = ex.Message;
            }

            // The reply object is returned only when the caller chose not to display it.
            // SellSuccess and ExceptionMessage are always present, and ExceptionMessage is empty
            // unless a non-desktop exception was caught.
            if (!displayResults)
            {
                returnParameters.Add("SellResponse", sellResponse);
            }
            returnParameters.Add("SellSuccess", sellSuccess);
            returnParameters.Add("ExceptionMessage", exceptionMessage);

            return returnParameters;
        }

        #region -Private Methods-

        /// <summary>
        /// The communication factory is not used. This returns the SellSuccess the low-cost plugin
        /// reports, false when it reports none, and sellResponse stays null when no reply comes back.
        /// </summary>
        private bool SellLccSegments(Fenvato.TravelData.Factory.CommunicationFactory communicationFactory, Collection<Fenvato.TravelData.AirSegment> segments, int numberOfSeats, out SmartParagraph sellResponse)
        {
            // Set first so every path leaves it assigned: null if the plugin omits SellResponse or
            // supplies a value the as cast rejects.
            sellResponse = null;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Segments", segments);
            parameters.Add("NumberOfSeats", numberOfSeats);

            // Called with no sender; the insert position and cancel list are not passed on this
            // path.
            Dictionary<string, object> returnParameters = Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("SellLowCostCarrierSegments", parameters, null);
            if (returnParameters.ContainsKey("SellResponse"))
            {
                sellResponse = returnParameters["SellResponse"] as SmartParagraph;
            }
            // The current booking file is refreshed whatever the outcome, before the success flag
            // is read.
            RefreshCurrentPNR();

            // A SellSuccess value that is not a bool makes this cast throw.
            return returnParameters.ContainsKey("SellSuccess") && (bool)returnParameters["SellSuccess"];
        }
        #endregion
    }
}
