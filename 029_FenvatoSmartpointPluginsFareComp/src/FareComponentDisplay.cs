/*
 * Host plugin whose ShowFareComponents command fetches the fare quote component list through the
 * current terminal connection. It parses each response line with a regex into FareComponent
 * objects and, if any are found, replaces the terminal content with a FareComponentScreen. The
 * result dictionary's Success entry is true only when that screen was shown. Desktop exception
 * types are logged and rethrown to the caller, while other exceptions are shown to the user as a
 * message dialog and leave Success false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FareComponentDisplay
{
    [Fenvato.Smartpoint.Common.SmartPointPluginAttribute(Developer = "Alex Sample", Company = "Fenvato", Description = "Renders a fare component display, which allows viewing rules for fare components", Version = "1.0", Build = "1")]    
    public class FareComponentDisplay : HostPlugin
    {
        /// <summary>
        /// Plugin Class Constructor.
        /// </summary>
        public FareComponentDisplay()
        {
        }


        /// <summary>
        /// Sequential plugins will execute this code.
        /// </summary>
        public override void Execute()
        {
            // Do nothing.
        }

        #region Legal Commands
        /// <summary>
        /// Invoked Plugin method.
        /// </summary>
        /// <param name="parameters">Method paramaters.</param>
        /// <returns>A Dictionary of return values extracted from the response.</returns>
        [Fenvato.Smartpoint.Common.PluginInvokedMethod(Command="ShowFareComponents")]
        public Dictionary<string, object> ShowFareComponents(IPlugin PluginSender, Dictionary<string, object> parameters)
        {            
            Dictionary<string, object> returnValues = new Dictionary<string, object>();

            bool success = false;
            try
            {
                Collection<FareComponent> fareComponents = GetFareComponents();
                // An empty list, such as after the <FQN response, leaves success false and the
                // terminal untouched without any message.
                if (fareComponents.Count > 0)
                {
                    FareComponentScreen screen = new FareComponentScreen(fareComponents);
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
                    success = true;
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // The desktop exception types are logged verbosely and rethrown, so they reach the
                // caller instead of the general handler below.
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in ShowFareComponents method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] in ShowFareComponents method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] in ShowFareComponents method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is shown to the user and not propagated; success stays
                // false.
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
            // Success is added on every path that does not rethrow, so a caller that gets a
            // dictionary can always read this key.
            returnValues.Add("Success", success);
            return returnValues;
        }
        #endregion

        private Collection<FareComponent> GetFareComponents()
        {
            Collection<FareComponent> fareComponents = new Collection<FareComponent>();

            Fenvato.TravelData.Factory.ElsavanFactory factory = (Fenvato.TravelData.Factory.ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            ReadOnlyCollection<string> screenResponse = factory.FareQuoteComponentList();

            // Only the first line is checked for the <FQN prefix; when it matches, no lines are
            // parsed at all.
            if (screenResponse.Count > 0 && screenResponse[0].StartsWith("<FQN"))
            { 
                // Likely wk DK error indicating no pricing. Return an empty collection.
                return fareComponents;
            }

            // Groups: 1 is a one- or two-digit index, 2 and 3 are three-letter codes joined by a
            // hyphen, 4 is a fare basis of up to 20 letters or digits, and 5 is any trailing
            // letters, digits and spaces. The match is unanchored, and IgnoreCase lets the letter
            // classes accept capitals. For example, "1 LON-NYC YLOWUS PEN" yields 1, LON, NYC,
            // YLOWUS and PEN.
            string componentPattern = @"([0-9]{1,2})\s*([a-z]{3})-([a-z]{3})\s*([a-z0-9]{1,20})\s*([a-z0-9 ]{0,})";
            
            foreach (string screenLine in screenResponse)
            {
                Regex componentRegEx = new Regex(componentPattern,RegexOptions.IgnoreCase);
                                
                Match componentMatch = componentRegEx.Match(screenLine);

                // Lines that don't match, such as headers, are skipped without error.
                if (componentMatch.Success)
                {
                    FareComponent component = new FareComponent();

                    // Parse can't fail here because group 1 holds only one or two digits.
                    component.IndexNumber = Int32.Parse(componentMatch.Groups[1].ToString());
                    // Both ends are built as city-type locations.
                    component.StartAirport = new IataLocation(componentMatch.Groups[2].ToString(), LocationType.City);
                    component.EndAirport = new IataLocation(componentMatch.Groups[3].ToString(),LocationType.City);
                    component.FareBasis = componentMatch.Groups[4].ToString();
                    component.AdditionalInfo = componentMatch.Groups[5].ToString();

                    fareComponents.Add(component);
                }

            }
            return fareComponents;
        }


    }
}
