/*
 * Adapts a terminal-specific ConversionFactory, chosen from the current terminal connection's GDS,
 * to IConversionFactory for parsing hotel terminal commands. HOC entries are first offered to a
 * CheckHOCcommand method found by reflection. When that yields no HotelSearch, they are rewritten
 * as HOA entries and parsed as availability searches. ValidateTerminalCommand reuses that parsing
 * and then judges HOC entries by the property identifier found. Local time for a search is
 * requested from the connection's communication factory for the search city or the user's default
 * origin city, falling back to the machine clock.
 */
using System;
using System.Reflection;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.CrypticConverter;
using Fenvato.CrypticConverter.Apollo;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Factories
{
    public class SmartpointConversionFactory : IConversionFactory
    {
        private readonly ILoggingService loggingService;
        /// <summary>
        /// Backing field for the ConversionFactory property; it is created on first access and kept
        /// for the life of this instance.
        /// </summary>
        private ConversionFactory convFactory;
        /// <summary>
        /// Caches the reflective lookup. hasProperCheckHocCommandMethod records whether the method
        /// returns HotelSearch and is cleared when the invoked method throws
        /// NotImplementedException.
        /// </summary>
        private MethodInfo checkHoCcommandMethod;
        private bool hasProperCheckHocCommandMethod = false;

        public SmartpointConversionFactory(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        #region Implementation of IConversionFactory

        public HotelSearch GetHotelAvailabilitySearch(string command)
        {
            loggingService.LogInfo(null);
            if (command.StartsWith("HOC"))
            {
                loggingService.LogInfo("Starts With HOC");
                // Slashes in the property-id section are doubled before either parse path sees the
                // command.
                command = TerminalEntryHelper.ReplaceSlashWithDoubleSlashInPropertyIdSection(command);
                try
                {
                    if (checkHoCcommandMethod == null)
                    {
                        // The lookup runs on the runtime type, so it finds CheckHOCcommand(string,
                        // out string) on whichever subclass was created. The overload taking out
                        // int, used in ValidateTerminalCommand, does not match this signature.
                        checkHoCcommandMethod = ConversionFactory.GetType().GetMethod("CheckHOCcommand", new[] { typeof(string), typeof(string).MakeByRefType() });
                        hasProperCheckHocCommandMethod = checkHoCcommandMethod?.ReturnType == typeof(HotelSearch);
                    }

                    if (hasProperCheckHocCommandMethod)
                    {
                        // Invoke passes null for the out argument. Any result that is not a
                        // HotelSearch, including null, falls through to the HOA rewrite.
                        if (checkHoCcommandMethod?.Invoke(ConversionFactory, new object[] { command, null }) is HotelSearch search)
                        {
                            return search;
                        }
                    }
                }
                catch (TargetInvocationException e)
                {
                    // Only failures thrown inside CheckHOCcommand arrive here, wrapped by
                    // reflection. A NotImplementedException switches the reflective path off for
                    // later calls, but the current call still rethrows the wrapper below; any
                    // other inner exception is thrown directly.
                    loggingService.LogError(e);
                    var inner = e.InnerException;
                    if (inner != null)
                    {
                        if (inner is NotImplementedException)
                        {
                            hasProperCheckHocCommandMethod = false;
                        }
                        else
                        {
                            throw inner;
                        }
                    }

                    throw;
                }
                
                // Keeps everything after the three-letter prefix, so "HOCXYZ" becomes "HOAXYZ" and
                // is parsed as a plain availability search.
                command = $"HOA{command.Substring(3)}";
            }

            return ConversionFactory.GetHotelAvailabilitySearch(command);
        }

        public void PopulateHotelObjectsForSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            loggingService.LogInfo(null);
            ConversionFactory.PopulateHotelObjectsForSell(command, hotelBookingParameters, hotelRoom);
        }

        public bool ValidateTerminalCommand(string terminalEntry)
        {
            loggingService.LogInfo(null);
            // Parsing runs first even for non-HOC entries, so parse errors surface from here;
            // apart from that, non-HOC entries are always valid.
            var search = GetHotelAvailabilitySearch(terminalEntry);
            
            if (terminalEntry.StartsWith("HOC"))
            {
                // With no property identifier, entries of six characters or fewer ("HOC" plus
                // three), such as "HOCABC", are invalid, and longer ones are valid when
                // CheckHOCcommand returns false. With an identifier, the entry is valid if the
                // trimmed identifier is longer than three characters or the entry is longer than
                // six.
                var propId = PropertyIdentifierHelper.GetPropertyIdentifier(search);

                if (propId == null)
                {
                    if (terminalEntry.Length <= "HOC".Length + 3)
                    {
                        return false;
                    }

                    return !ConversionFactory.CheckHOCcommand(terminalEntry, out int _);
                }

                return propId.Trim().Length > 3 || terminalEntry.Length > "HOC".Length + 3;
            }

            return true;
        }

        public DateTime GetLocalDateTime(HotelSearch hotelSearch)
        {
            // DateTime.MinValue marks "no answer yet". DateTime.Now is used instead when no origin
            // city is found, when any link in the UIHelper chain is null, or when the
            // communication factory itself returns MinValue.
            var rightTimeOrigin = DateTime.MinValue;
            IataLocation originCity = null;
            // The search's own location is used only when it has a non-empty city code; otherwise
            // the user's default availability origin city is used.
            if (hotelSearch is { Location: { CityCode: { } } } && 
                !string.IsNullOrEmpty(hotelSearch.Location.CityCode))
            {
                originCity = hotelSearch.Location;
            }
            else
            {
                originCity = UIHelper.Instance?.CurrentTEControl?.Connection?.HostUserSettings?.DefaultAvailabilityOriginCity;
            }

            if (originCity != null)
            {
                rightTimeOrigin = UIHelper.Instance?.CurrentTEControl?.Connection?.CommunicationFactory?.GetLocalDateTime(originCity) ?? DateTime.Now;
            }

            if (rightTimeOrigin == DateTime.MinValue) rightTimeOrigin = DateTime.Now;
            return rightTimeOrigin;
        }

        private ConversionFactory ConversionFactory
        {
            get
            {
                // Created on first use from the current terminal connection and reused afterwards.
                // For systems other than Elsavan or Apollo it stays null, and callers then throw a
                // NullReferenceException.
                if (convFactory == null)
                {
                    // Unlike GetLocalDateTime, this chain uses plain member access, so the first
                    // call needs a current terminal control with a connection.
                    var gds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;
                    if (gds == Gds.Elsavan)
                    {
                        convFactory = new ElsavanFactory();
                    }
                    else if (gds == Gds.Apollo)
                    {
                        convFactory = new ApolloFactory();
                    }
                }

                return convFactory;
            }
        }
        #endregion
    }
}
