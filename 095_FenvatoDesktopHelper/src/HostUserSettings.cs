using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

using Fenvato.TravelData;
using Fenvato.TravelData.Factory;


namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// This class represent some user settings which are stored on the mainframe host 
    /// which can be accessed via the HostCommunicator object that implements the IGds interface.
    /// </summary>
    public class HostUserSettings
    {
        //While HostUserSettings accepts the HostCommunicator, it is not 
        //obvious all HostCommunicator methods have been implemented via
        //the IGds interface. In particular, the method SendTerminalCommand
        //has been used to query the host. See method DoHmctQuery.
        //For flexibility purposes, the HMCT query was implemented using a 
        //higher-level terminal interface. If necessary, it could be converted to 
        //a terminal-style interface, as used by the DoLocalCityQuery() method.
        CommunicationFactory hostFactory;

        /// <summary>
        /// Set from the host by DoCurrentPccQuery, or directly through the CurrentPcc setter; a
        /// change of value clears the three private fares PCCs below.
        /// </summary>
        string currentPcc;
        string privateFaresPcc;
        string privateFaresPcc2;
        string privateFaresPcc3;

        /// <summary>
        /// Each flag records that its query has run, so the getters call the host only once. A
        /// query that finds nothing still sets its flag, and the value stays null until an explicit
        /// refresh.
        /// </summary>
        bool currentPccLoaded;
        bool hmctLoaded;
        bool privateFaresDataLoaded;
        bool localCityLoaded;

        IataLocation availabilityAssumedCity;
        IataLocation fareOriginAssumedCity;
        IataLocation localCity;
        /// <summary>
        /// Stays null when no HMCT line carries a TIME-12 or TIME-24 setting.
        /// </summary>
        Nullable<bool> isTwelveHoursTimeSetting = null;

        /// <summary>
        /// User settings on mainframe GDS.
        /// </summary>
        /// <param name="factory">HostCommunciator instance which can be used to
        /// access other settings. It contains an implementation of the IGds interface.</param>
        public HostUserSettings(CommunicationFactory factory)
        {
            // A null factory is accepted here; the failure only comes later, as an exception on
            // the first property that needs a host query.
            hostFactory = factory;
        }

        /// <summary>
        /// This user setting, if populated, is used to specify the city from which travels should start
        /// if a more specific origin has not been given.  This setting should be honored for Availability,
        /// Seat Map, Unassigned Seat, Fare Discovery, and other travel search products.
        /// </summary>
        public IataLocation AvailabilityAssumedCity
        {
            get {
                // This getter and FareOriginAssumedCity share one HMCT query; whichever is read
                // first loads both values.
                if (!hmctLoaded)
                    DoHmctQuery();

                return availabilityAssumedCity;
            }
        }

        /// <summary>
        /// This user setting, if populated, is used to specify the city from which fare prices
        /// should start when they aren't tied to a specific location. This setting should be
        /// honored for Fare Discpvery, Fare Preview, and Flexible Fares.
        /// </summary>
        public IataLocation FareOriginAssumedCity
        {
            get
            {
                if (!hmctLoaded)
                    DoHmctQuery();

                return fareOriginAssumedCity;
            }
        }

        /// <summary>
        /// The current PCC on the mainframe. This value can be initially set
        /// or overridden via this property.
        /// </summary>
        public string CurrentPcc
        {
            get {
                if (!currentPccLoaded)
                    DoCurrentPccQuery();

                return currentPcc;
            }
            set {
                // Compare against the previous value so that assigning the same PCC again keeps
                // the private fares data already loaded.
                string oldPcc = currentPcc;
                currentPcc = value;
                if (currentPcc != oldPcc)
                {
                    // Private fares PCCs belong to one PCC, so a change clears them and the next
                    // read sends HMCT again. hmctLoaded stays set, so the assumed cities are not
                    // queried again.
                    privateFaresDataLoaded = false;
                    privateFaresPcc = null;
                    privateFaresPcc2 = null;
                    privateFaresPcc3 = null;
                }
            }
        }

        /// <summary>
        ///  User's primary value (typically SEL's tie).
        /// </summary>
        public string PrivateFaresPcc
        {
            get 
            {
                // The private fares values and the time setting load together with the assumed
                // cities in DoHmctQuery; this flag can be cleared by the CurrentPcc setter on its
                // own.
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return privateFaresPcc; 
            }
        }

        /// <summary>
        /// User's secondary value (typically GAS/GRU's tie).
        /// </summary>
        public string PrivateFaresPcc2
        {
            get 
            {
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return privateFaresPcc2; 
            }
        }

        /// <summary>
        /// User's primary source (tertiary value).
        /// </summary>
        public string PrivateFaresPcc3
        {
            get
            {
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return privateFaresPcc3;
            }
        }

        /// <summary>
        /// True indicates a time configuration of HH:MM A/P. False indicates HH:MM.
        /// Set to null if the value is unspecified
        /// </summary>
        public Nullable<bool> IsTwelveHoursTimeSetting
        {
            get
            {
                // The time setting is read in the same HMCT pass, so it follows the private fares
                // flag; after a PCC change, reading it also fetches HMCT again.
                if (!privateFaresDataLoaded)
                    DoHmctQuery();

                return isTwelveHoursTimeSetting;
            }
        }

        /// <summary>
        /// Returns a collection of PCCs related to the user's private fares specification.
        /// The first item in the list is the third tier (mandator).
        /// The second item in the list is the second tier (typically SEL's tie).
        /// The third item in the list is the first tier (typically GAS/GRU's tie).
        /// </summary>
        public List<string> PrivateFaresPccList
        {
            get
            {
                // The order is tertiary, secondary, primary. Empty or null values are skipped, so
                // the list holds zero to three items and an index does not always map to a fixed
                // tier.
                List<string> pccs = new List<string>();
                if (!string.IsNullOrEmpty(PrivateFaresPcc3))
                    pccs.Add(PrivateFaresPcc3);

                if (!string.IsNullOrEmpty(PrivateFaresPcc2))
                    pccs.Add(PrivateFaresPcc2);

                if (!string.IsNullOrEmpty(PrivateFaresPcc))
                    pccs.Add(PrivateFaresPcc);

                return pccs;
            }
        }

        /// <summary>
        /// The local city determined by the @LT command.
        /// </summary>
        public IataLocation LocalCity
        {
            get {
                if (!localCityLoaded)
                    DoLocalCityQuery();

                return localCity;
            }
        }

        /// <summary>
        /// Returns the value in AvailabilityAssumedCity, if not null.
        /// Otherwise, returns the LocalCity.
        /// </summary>
        public IataLocation DefaultAvailabilityOriginCity
        {
            get
            {
                if (!hmctLoaded)
                    DoHmctQuery();

                // Falls back to LocalCity, which can send a second host command (@LT) when the
                // HMCT profile gives no availability city.
                return (AvailabilityAssumedCity != null ? AvailabilityAssumedCity : LocalCity);
            }
        }

        /// <summary>
        /// Returns the value in FareOriginAssumedCity, if not null.
        /// Otherwise, returns the LocalCity.
        /// </summary>
        public IataLocation DefaultFareDisplayOriginCity
        {
            get
            {
                if (!hmctLoaded)
                    DoHmctQuery();

                // Same fallback as DefaultAvailabilityOriginCity, but keyed on the fare origin
                // city.
                return (FareOriginAssumedCity != null ? FareOriginAssumedCity : LocalCity);
            }
        }

        /// <summary>
        /// Queries the host for the current PCC and stores it in the CurrentPcc
        /// property. Will overwrite the value if it has already be retrieved.
        /// </summary>
        public void RefreshCurrentPcc()
        {
            DoCurrentPccQuery();
        }

        /// <summary>
        /// Queries the host for the HMCT user profile and populates several properties. Will overwrite
        /// a profile if it has already been retrieved.
        /// </summary>
        public void RefreshHmct()
        {
            DoHmctQuery();
        }

        private void DoCurrentPccQuery()
        {
            if (hostFactory == null)
                throw new Exception("Communication Factory not specified for DoCurrentPccQuery");

            // This goes through the CurrentPcc setter, so a refreshed PCC that differs from the
            // old one also clears the private fares data.
            this.CurrentPcc = hostFactory.GetCurrentPcc();
            currentPccLoaded = true;
        }

        private void DoHmctQuery()
        {
            if (hostFactory == null)
                throw new Exception("Communication Factory not specified for HMCT query");

            // Nothing is cleared before parsing. When a refresh finds no match, each field keeps
            // its earlier value.
            ReadOnlyCollection<string> outputLines = hostFactory.SendTerminalCommand("HMCT");
            // The travel model reads the screen (as the Elsavan factories do) into the values held.
            HomeCityInformation homeCity = new HomeCityInformation
            {
                AvailabilityAssumedCity = availabilityAssumedCity,
                FareOriginAssumedCity = fareOriginAssumedCity,
                PrivateFaresPcc = privateFaresPcc,
                PrivateFaresPcc2 = privateFaresPcc2,
                PrivateFaresPcc3 = privateFaresPcc3,
                IsTwelveHoursTimeSetting = isTwelveHoursTimeSetting
            };
            HomeCityInformation.ReadHmctScreen(outputLines, homeCity);
            availabilityAssumedCity = homeCity.AvailabilityAssumedCity;
            fareOriginAssumedCity = homeCity.FareOriginAssumedCity;
            privateFaresPcc = homeCity.PrivateFaresPcc;
            privateFaresPcc2 = homeCity.PrivateFaresPcc2;
            privateFaresPcc3 = homeCity.PrivateFaresPcc3;
            isTwelveHoursTimeSetting = homeCity.IsTwelveHoursTimeSetting;

            // Both flags are set even when the response had too few lines, so a short or empty
            // reply is not retried automatically.
            hmctLoaded = true;
            privateFaresDataLoaded = true;
        }

        private void DoLocalCityQuery()
        {
            if (hostFactory == null)
                throw new Exception("Communication Factory not specified for @LT query");

            ReadOnlyCollection<string> outputLines = hostFactory.SendTerminalCommand("@LT");
            localCity = HomeCityInformation.ReadLocalTimeScreen(outputLines);
            // Set even when neither pattern matched, which leaves LocalCity null until a new
            // instance is created.
            localCityLoaded = true;
        }
    }
}
