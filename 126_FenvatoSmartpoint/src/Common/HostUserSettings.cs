namespace Fenvato.Smartpoint.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Serialization;
    using Fenvato.DesktopHelper;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.AreaSwitcher;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Properties;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.SharedServices;
    using Fenvato.TravelData.SharedServices.Common;

    /// <summary>
    /// Used to control initial settings and varibles.
    /// </summary>
    public class HostUserSettings
    {
        /// <summary>
        /// Used by the host factory.
        /// </summary>
        private readonly CommunicationFactory hostFactory;

        /// <summary>
        /// HomeCityInformation data that stores from hmct command.
        /// </summary>
        private HomeCityInformation homeCityInformation;

        /// <summary>
        /// This field will contain Agency Information.
        /// </summary>
        private AgencyInformation currentAgencyInformation;

        /// <summary>
        /// True if CurrentPcc has already been loaded.
        /// </summary>
        private bool currentPccLoaded;

        /// <summary>
        /// The current session.
        /// </summary>
        private SessionInformation currentSession;

        /// <summary>
        /// True if hmct has already been loaded.
        /// </summary>
        private bool hmctLoaded;

        /// <summary>
        /// True if local city has already been loaded.
        /// </summary>
        private bool localCityLoaded;

        /// <summary>
        /// True if private fares PCCs have been loaded.
        /// </summary>
        private bool privateFaresDataLoaded;

        /// <summary>
        /// The current TE connection object dependency
        /// </summary>
        private Connection connection;

        /// <summary>
        /// This serves as cache that will contain host information mapped to pcc
        /// </summary>
        private Dictionary<string, HomeCityInformation> hmctCache = new Dictionary<string, HomeCityInformation>();

        /// <summary>
        /// Back up for DirectConnect connection
        /// </summary>
        private DirectConnectCarrierSource directConnectSource = DirectConnectCarrierSource.None;

        private List<SessionWorkflowId> workflowIds;

        /// <summary>
        /// Initializes a new instance of the <see cref="HostUserSettings" /> class.        
        /// </summary>
        /// <param name="factory">The communication factory.</param>
        /// <param name="connection">TE session connection object.</param>
        /// <remarks><note type="note">This really sucks, but there are so many dependencies on this not being null it has been created in the connection, changing it now would require major changes.</note></remarks>
        internal HostUserSettings(CommunicationFactory factory, Connection connection)
        {
            this.hostFactory = factory;
            this.connection = connection;

            // It seems like there are so many dependencies on this not to be null it is being created.
            CurrentHomeCityInformation = new HomeCityInformation();
        }

        /// <summary>
        /// Gets the first city code of an itinerary availability result.
        /// </summary>
        /// <value>The availability assumed city.</value>
        public IataLocation AvailabilityAssumedCity
        {
            get
            {
                if (!this.hmctLoaded)
                {
                    this.DoHmctQuery();
                }

                return this.CurrentHomeCityInformation.AvailabilityAssumedCity;
            }
        }

        /// <summary>
        /// Gets the current sign-on city.
        /// </summary>
        /// <value>The sign on city.</value>
        public string SignOnCity
        {
            get
            {
                return this.CurrentSession.ActiveArea.SignOnCity;
            }
        }

        /// <summary>
        /// Gets the current agent information.
        /// </summary>
        /// <value>The current agent information.</value>
        public AgencyInformation CurrentAgencyInformation
        {
            get
            {
                if (this.currentAgencyInformation == null)
                {
                    // On first use, nothing is queried while no PCC can be resolved, and null is
                    // returned.
                    if (this.CurrentPcc != null)
                    {
                        this.DoCurrentAgencyInformationQuery();
                    }
                }
                else
                {
                    // Agency data is fetched again whenever the active PCC differs from the one it
                    // was loaded for, so switching areas never returns another PCC's agency. A
                    // blank PCC keeps the old data.
                    if (this.currentAgencyInformation.Identifier != this.CurrentPcc
                        && !string.IsNullOrWhiteSpace(this.CurrentPcc))
                    {
                        this.DoCurrentAgencyInformationQuery();
                    }
                }

                return this.currentAgencyInformation;
            }

            private set
            {
                this.currentAgencyInformation = value;
            }
        }

        /// <summary>
        /// Gets whether the agency information is not loaded yet or was loaded for another PCC, so
        /// that reading <see cref="CurrentAgencyInformation"/> would query the host.
        /// </summary>
        public bool IsAgencyInformationStale
        {
            get
            {
                return this.currentAgencyInformation == null
                    || (this.currentAgencyInformation.Identifier != this.CurrentPcc && !string.IsNullOrWhiteSpace(this.CurrentPcc));
            }
        }

        /// <summary>
        /// Gets the current pcc.
        /// </summary>
        /// <value>The current pcc.</value>
        public string CurrentPcc
        {
            get
            {
                // MSAL Check, If the AgentPCC is there then that PCC has to be returned, not the SignOnCity
                if (!string.IsNullOrEmpty(this.CurrentSession.ActiveArea.AgentPcc))
                {
                    return this.CurrentSession.ActiveArea.AgentPcc;
                }

                return this.CurrentSession.ActiveArea.SignOnCity ?? string.Empty;
            }

            set
            {
                // The office emulated in the active area becomes its agent pcc; an empty value
                // falls back to the sign-on city.
                this.CurrentSession.ActiveArea.AgentPcc = value;
            }
        }

        /// <summary>
        /// Gets or sets the current session.
        /// </summary>
        /// <value>The current session.</value>
        public SessionInformation CurrentSession
        {
            get
            {
                if (this.currentSession == null)
                {
                    this.RefreshSessionInformation();
                }

                return this.currentSession;
            }

            internal set
            {
                this.currentSession = value;
            }
        }

        /// <summary>
        /// Refreshes the session information.
        /// </summary>
        public void RefreshSessionInformation()
        {
            // Besides reloading the session, this updates the PCC display and the area switcher
            // panel. RefreshCurrentPcc updates only the PCC display.
            this.currentSession = this.hostFactory.GetSessionInformation();
            CoreHelper.Instance.UpdateDisplayCurrentPCC(this.connection, this);
            AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(this.connection, true);
        }

        /// <summary>
        /// Gets the current work area.
        /// </summary>
        /// <value>The current work area.</value>
        public string CurrentWorkArea
        {
            get
            {
                return this.CurrentSession.ActiveArea.Name;
            }
        }

        /// <summary>
        /// Gets the default availability search origin city.
        /// </summary>
        /// <value>The default availability origin city.</value>
        public IataLocation DefaultAvailabilityOriginCity
        {
            get
            {
                if (!this.hmctLoaded)
                {
                    this.DoHmctQuery();
                }

                // The availability origin falls back to the local city when the HMCT result
                // carries no assumed city.
                if (this.AvailabilityAssumedCity != null)
                {
                    return this.AvailabilityAssumedCity;
                }

                return this.LocalCity;
            }
        }

        /// <summary>
        /// Gets the default fare display origin city.
        /// </summary>
        /// <value>The default fare display origin city.</value>
        public IataLocation DefaultFareDisplayOriginCity
        {
            get
            {
                if (!this.hmctLoaded)
                {
                    this.DoHmctQuery();
                }

                // The fare display origin falls back to the local city when no fare origin city is
                // assumed.
                if (this.FareOriginAssumedCity != null)
                {
                    return this.FareOriginAssumedCity;
                }

                return this.LocalCity;
            }
        }

        /// <summary>
        /// Gets the direct connect source.
        /// Only gets called once, then if it is set to None it is not re-queried.
        /// </summary>
        /// <value>The direct connect source.</value>
        public DirectConnectCarrierSource DirectConnectSource
        {
            get
            {
                // None means "not yet asked". An unrecognised or empty host reply maps to
                // NoDirectCarriers, not None, so the host is asked at most once per instance.
                if (this.directConnectSource == DirectConnectCarrierSource.None)
                {
                    this.directConnectSource = this.GetDirectConnectCarrierSource();
                }

                return this.directConnectSource;
            }
        }

        /// <summary>
        /// Gets the findFare default origin city.
        /// </summary>
        /// <value>The signIn assumed city.</value>
        public IataLocation FareOriginAssumedCity
        {
            get
            {
                if (!this.hmctLoaded)
                {
                    this.DoHmctQuery();
                }

                return this.CurrentHomeCityInformation.FareOriginAssumedCity;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the default setting specify 12-hour format.
        /// </summary>
        /// <value>Nullable<see cref="bool"/> is true if it is 12 hours time setting.</value>
        public virtual bool? IsTwelveHoursTimeSetting
        {
            get
            {
                if (!this.privateFaresDataLoaded)
                {
                    this.DoHmctQuery();
                }

                return this.CurrentHomeCityInformation.IsTwelveHoursTimeSetting;
            }
        }

        /// <summary>
        /// Gets the default city.
        /// </summary>
        /// <returns>The local city.</returns>
        public IataLocation LocalCity
        {
            get
            {
                if (!this.localCityLoaded)
                {
                    this.DoLocalCityQuery();
                }

                return this.CurrentHomeCityInformation.LocalCity;
            }
        }

        /// <summary>
        /// Gets the primary private fares PCC.
        /// </summary>
        /// <value>The private fares PCC.</value>
        public string PrivateFaresPcc
        {
            get
            {
                if (!this.privateFaresDataLoaded)
                {
                    this.DoHmctQuery();
                }

                return this.CurrentHomeCityInformation.PrivateFaresPcc;
            }
        }

        /// <summary>
        /// Gets the secondary private fares PCC.
        /// </summary>
        /// <value>The private fares PCC2.</value>
        public string PrivateFaresPcc2
        {
            get
            {
                if (!this.privateFaresDataLoaded)
                {
                    this.DoHmctQuery();
                }

                return this.CurrentHomeCityInformation.PrivateFaresPcc2;
            }
        }

        /// <summary>
        /// Gets the tertiary private fares PCC.
        /// </summary>
        /// <value>The private fares PCC3.</value>
        public string PrivateFaresPcc3
        {
            get
            {
                if (!this.privateFaresDataLoaded)
                {
                    this.DoHmctQuery();
                }

                return this.CurrentHomeCityInformation.PrivateFaresPcc3;
            }
        }

        /// <summary>
        /// Gets the private fares PCCs list.
        /// </summary>
        /// <value>The private fares PCC list.</value>
        public List<string> PrivateFaresPccList
        {
            get
            {
                // The list runs from tertiary to primary (PCC3, PCC2, PCC). Empty or null entries
                // are skipped, so the list can be empty.
                List<string> tempList = new List<string>();
                if (!string.IsNullOrEmpty(this.PrivateFaresPcc3))
                {
                    tempList.Add(this.PrivateFaresPcc3);
                }

                if (!string.IsNullOrEmpty(this.PrivateFaresPcc2))
                {
                    tempList.Add(this.PrivateFaresPcc2);
                }

                if (!string.IsNullOrEmpty(this.PrivateFaresPcc))
                {
                    tempList.Add(this.PrivateFaresPcc);
                }

                return tempList;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [current session is null].
        /// </summary>
        /// <value><c>true</c> if [current session is null]; otherwise, <c>false</c>.</value>
        public bool IsCurrentSessionNull
        {
            get
            {
                // This reads the field directly so the check does not trigger a session load.
                return this.currentSession == null;
            }
        }

        /// <summary>
        /// Gets the current home city information.
        /// </summary>
        /// <value>The user HomeCityInformation.</value>
        public HomeCityInformation CurrentHomeCityInformation
        {
            get
            {
                // This lazy load depends on the constructor having set a value. DoHmctQuery itself
                // reads this property.
                if (this.homeCityInformation == null)
                {
                    this.RefreshHmct();
                }

                return this.homeCityInformation;
            }

            private set
            {
                this.homeCityInformation = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is sixth work area visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is sixth work area visible]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSixthWorkAreaVisible
        {
            get
            {
                // The CurrentSession getter loads the session on demand, so this check only fails
                // if the host factory returns null.
                if (CurrentSession != null)
                {
                    return CurrentSession.IsSixthWorkAreaVisible;
                }

                return false;
            }
        }

        /// <summary>
        /// Refreshes the current PCC.
        /// </summary>
        public void RefreshCurrentPcc()
        {
            // Assigning through the setter replaces the session without refreshing the area
            // switcher panel.
            this.CurrentSession = this.hostFactory.GetSessionInformation();
            CoreHelper.Instance.UpdateDisplayCurrentPCC(this.connection, this);
        }

        /// <summary>
        /// Refreshes HMCT based on the data on the local cache.
        /// </summary>
        /// <param name="format">command</param>
        public void RefreshHmct(string format)
        {
            if (format != null)
            {
                // This matches command text starting with "hmct", with or without a leading
                // apostrophe, in any case. Both "HMCT" and "'hmct/x" match. Only such a command
                // drops the current PCC's cache entry and forces a new host call. Any other text,
                // or null, reuses the cache.
                string patternHmct = "^'?hmct";
                Regex regexConvert = new Regex(patternHmct, RegexOptions.IgnoreCase);
                Match match = regexConvert.Match(format);
                if (match.Success)
                {
                    this.hmctCache.Remove(this.CurrentPcc);
                    this.hmctLoaded = false;
                }
            }

            this.DoHmctQuery();
        }

        /// <summary>
        /// Refreshes the hmct.
        /// </summary>
        public void RefreshHmct()
        {
            this.DoHmctQuery();
        }

        /// <summary>
        /// Resets the settings.
        /// </summary>
        public void ResetSettings()
        {
            // Clearing the session makes the next CurrentSession read fetch it again from the
            // host. HMCT and agency data are not cleared here; they are reloaded per PCC when next
            // read.
            this.CurrentSession = null;
            this.localCityLoaded = false;
        }

        /// <summary>
        /// Checks if it is an Agency Pseudo City code in 4E!\6User regex.
        /// </summary>
        /// <returns><c>true</c> if [is agency PCC]; otherwise, <c>false</c>.</returns>
        public bool IsAgencyPseudoCityCode()
        {
            // should be in format BP44
            string pcc = this.CurrentPcc;

            if (!string.IsNullOrEmpty(pcc))
            {
                // Four or more characters always count as an agency PCC, for example "BP44". Three
                // characters count unless they match ApplicationConstants.AZ, so "AA7" qualifies.
                // Null, empty, one- or two-character values do not.
                if (pcc.Length >= 4)
                {
                    return true;
                }

                if (pcc.Length == 3)
                {
                    //// AA7                    
                    if (this.IsOnlyAlpha(pcc))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the additional parameters required to perform requests.
        /// </summary>
        /// <returns>Token info with all required values.</returns>
        public TokenInfo GetAgencyRelatedTokenInfoParameters()
        {
            // The workflow list is reloaded from disk on every token request. This lets it reflect
            // the current connection's file.
            this.LoadWorkflowIdList(UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Id);

            string timeCity = string.Empty;
            // The time city comes from the AAA/AAT data when it is set. Otherwise it falls back to
            // the local city code. With no agency or AAA/AAT data it stays empty.
            if (this.CurrentAgencyInformation != null && this.CurrentAgencyInformation.AAAandAATInformation != null)
            {
                timeCity = !string.IsNullOrEmpty(this.CurrentAgencyInformation.AAAandAATInformation.TimeCity) ? this.CurrentAgencyInformation.AAAandAATInformation.TimeCity : (this.LocalCity != null ? this.LocalCity.CityCode : string.Empty);
            }

            AgencyInformation agencyInformation = this.CurrentAgencyInformation;
            if (agencyInformation != null)
            {
                string currencyCode = string.Empty;
                // For currency, the AAT currency code takes precedence over the agency country's
                // currency. If neither is available, the code is empty.
                if (agencyInformation.AAAandAATInformation != null && agencyInformation.AAAandAATInformation.AatCurrency != null)
                {
                    currencyCode = agencyInformation.AAAandAATInformation.AatCurrency.Code;
                }
                else if (agencyInformation.Country != null && agencyInformation.Country.Currency != null && agencyInformation.Country.Currency.Code != null)
                {
                    currencyCode = agencyInformation.Country.Currency.Code;
                }

                string subState = string.Empty;
                // The workflow id is looked up by the active work area together with the
                // connection type id. With no match the sub-state stays empty.
                SessionWorkflowId currentWorkflowId = this.FindWorkflow(UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea, UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Id);
                if (currentWorkflowId != null)
                    subState = currentWorkflowId.WorkflowId;

                return new TokenInfo(
                    agencyInformation.AgencyAccountNumber ?? string.Empty,
                    agencyInformation.IsoCountryCode ?? string.Empty,
                    currencyCode,
                    timeCity ?? string.Empty,
                    Settings.Default.OriginApplicationID,
                    subState);
            }

            // With no agency information, only the time city is passed on. All other token values
            // are empty.
            return new TokenInfo(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    timeCity,
                    string.Empty,
                    string.Empty);
        }

        /// <summary>
        /// Pools information about the AAA or AAT area.
        /// Then Pools information about a PCC home/area.
        /// So if it's an AAA it is getting info about an PCC in an AAA.
        /// First as AAA then it gets info based on the PCC in the AAA.
        /// Both get applied to the AgencyInformation object.
        /// </summary>
        private void DoCurrentAgencyInformationQuery()
        {
            if (this.hostFactory == null)
            {
                // Both agency lookups require the host factory, and there is no fallback without
                // it.
                throw new Exception(Messages.DoCurrentAgencyInformationQuery_OnPropertyChanged_Property_not_set__hostFactory__must_have_a_value__ + ApplicationConstants.NullHostFactoryMessage);
            }

            if (!string.IsNullOrWhiteSpace(this.CurrentPcc))
            {
                // The assignment goes through the private setter. The Identifier of the result is
                // later compared with CurrentPcc to decide whether to query again.
                this.CurrentAgencyInformation = this.hostFactory.GetAgencyInformation(this.CurrentPcc);
            }
            else
            {
                this.CurrentAgencyInformation = null;
            }
        }

        /// <summary>
        /// Does the HMCT query.
        /// </summary>
        private void DoHmctQuery()
        {
            if (this.hostFactory == null)
            {
                throw new Exception(Messages.Msg_PropertyMustHaveAValue__ + ApplicationConstants.NullHostFactoryMessage);
            }

            string index = string.Empty;
            // The cache key is the current PCC. When no PCC is known, the empty string is used, so
            // every PCC-less lookup shares one cache entry.
            if (!string.IsNullOrEmpty(this.CurrentPcc))
            {
                index = this.CurrentPcc;
            }

            // A fresh object is created here, but whichever branch runs below replaces it, so it
            // is never read as is.
            HomeCityInformation hci = new HomeCityInformation();
            // Each PCC gets at most one host query. Later calls reuse the cached result until
            // RefreshHmct(string) removes that PCC's entry.
            if (!this.hmctCache.ContainsKey(index))
            {
                Tracing.LogInformation(Messages.Msg_MakingAndNewHMCTCommandCall);
                hci = this.hostFactory.GetHomeCityInformation();
                this.hmctCache.Add(index, hci);
            }
            else
            {
                hci = this.hmctCache[index];
                Tracing.LogInformation(Messages.Msg_UsingCachedHMCTCommandResults);
            }

            // The fields are copied onto the existing CurrentHomeCityInformation instead of
            // replacing that object. Any LocalCity already set by DoLocalCityQuery is therefore
            // kept.
            this.CurrentHomeCityInformation.AvailabilityAssumedCity = hci.AvailabilityAssumedCity;
            this.CurrentHomeCityInformation.FareOriginAssumedCity = hci.FareOriginAssumedCity;
            this.CurrentHomeCityInformation.IsTwelveHoursTimeSetting = hci.IsTwelveHoursTimeSetting;
            this.CurrentHomeCityInformation.PrivateFaresPcc = hci.PrivateFaresPcc;
            this.CurrentHomeCityInformation.PrivateFaresPcc2 = hci.PrivateFaresPcc2;
            this.CurrentHomeCityInformation.PrivateFaresPcc3 = hci.PrivateFaresPcc3;
            // LocalCity is overwritten only when the host returned one. A null result keeps the
            // value loaded earlier.
            if (hci.LocalCity != null)
            {
                this.CurrentHomeCityInformation.LocalCity = hci.LocalCity;
            }

            // Both flags are set together because one query fills the assumed cities, the time
            // setting and the private fares PCCs.
            this.hmctLoaded = true;
            this.privateFaresDataLoaded = true;
        }

        /// <summary>
        /// Does the local city query.
        /// </summary>
        private void DoLocalCityQuery()
        {
            if (this.hostFactory == null)
            {
                throw new Exception(Messages.Msg_PropertyMustHaveAValue__ + ApplicationConstants.NullHostFactoryMessage);
            }

            // This replaces LocalCity unconditionally, even with null. Because the flag is then
            // set, it is not queried again until ResetSettings clears it.
            CurrentHomeCityInformation.LocalCity = this.hostFactory.GetLocalCity();
            localCityLoaded = true;
        }

        /// <summary>
        /// Gets the direct connect carrier source.
        /// </summary>
        /// <returns>Direct Connect Carrier Source.</returns>
        private DirectConnectCarrierSource GetDirectConnectCarrierSource()
        {
            if (this.hostFactory == null)
            {
                throw new Exception(Messages.Msg_PropertyMustHaveAValue__ + ApplicationConstants.NullHostFactoryMessage);
            }

            ReadOnlyCollection<string> response = this.hostFactory.GetDirectConnectCarrierSource();
            // Only the first response line is inspected, by its "HOST" or "USER" prefix. The check
            // is case-sensitive.
            if (response != null && response.Count > 0)
            {
                if (response[0].StartsWith("HOST"))
                {
                    return DirectConnectCarrierSource.Host;
                }

                if (response[0].StartsWith("USER"))
                {
                    return DirectConnectCarrierSource.User;
                }
            }

            return DirectConnectCarrierSource.NoDirectCarriers;
        }

        /// <summary>
        /// Determines whether the input string contains only letters.
        /// </summary>
        /// <param name="inputString">Input string.</param>
        /// <returns><c>true</c> if [is only alpha] [the specified input string]; otherwise, <c>false</c>.</returns>
        private bool IsOnlyAlpha(string inputString)
        {
            Regex patternRegex = new Regex(ApplicationConstants.AZ);

            // Check if the input string contains only letters
            if (patternRegex.IsMatch(inputString))
            {
                return true;
            }

            return false;
        }

        private void LoadWorkflowIdList(string connectionId)
        {
            FileStream stream = null;
            string path = UIHelper.Instance.LocalAppDataFolder.FullName
                                 + ApplicationConstants.ConnectionBindingConfigurationFileName;
            // The configured file name contains a format placeholder that is filled with the
            // connection id, so each connection type has its own file.
            string filePath = string.Format(path, connectionId);

            try
            {
                // OpenOrCreate leaves an empty file on first use. The length check then skips
                // deserialisation and keeps the previously loaded list, which may be null.
                stream = new FileStream(filePath, FileMode.OpenOrCreate);

                if (stream.Length > 0)
                {
                    XmlReader reader = XmlReader.Create(stream);
                    var serializer = new XmlSerializer(typeof(List<SessionWorkflowId>));
                    workflowIds = (List<SessionWorkflowId>)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, Messages.Msg_ExceptionDetails, e.InnerException));
                // A read or parse failure leaves an empty list, so FindWorkflow then finds nothing
                // and returns null.
                workflowIds = new List<SessionWorkflowId>();
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }
        /// <summary>
        /// Returns null when no list has been loaded or when no entry matches both the work area
        /// and the connection. When several entries match, the first one wins.
        /// </summary>
        internal SessionWorkflowId FindWorkflow(string workArea, string currentConnectionId)
        {
            if (workflowIds != null)
                return workflowIds.Find(x => x.WorkArea == workArea && x.Connection == currentConnectionId);

            return null;
        }
    }
}
